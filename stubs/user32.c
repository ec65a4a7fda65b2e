/* Stand-in for Windows' user32.dll, which Mono does not have: Windows' desktop is a host that is
 * not here. Only the three functions that Form4 declares; each does nothing and returns success.
 * The build compiles it to libuser32.so beside SolvaFen.exe, where Mono looks for "user32.dll". */

int SendMessage(void *hWnd, int Msg, int wParam, int lParam)
{
    return 0;
}

int ReleaseCapture(void)
{
    return 1;
}

int DestroyIcon(void *hIcon)
{
    return 1;
}
