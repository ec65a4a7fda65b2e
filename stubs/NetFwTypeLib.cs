// Stand-in for the Windows Firewall's COM interop (NetFwTypeLib), which no package serves and whose
// objects only Windows provides. Only the members that SolvaFenSrvc.AuthorizeProgram2 calls.
namespace NetFwTypeLib
{
    public enum NET_FW_ACTION_
    {
        NET_FW_ACTION_BLOCK = 0,
        NET_FW_ACTION_ALLOW = 1
    }

    public interface INetFwRule
    {
        NET_FW_ACTION_ Action { get; set; }
        string Description { get; set; }
        string ApplicationName { get; set; }
        bool Enabled { get; set; }
        string InterfaceTypes { get; set; }
        string Name { get; set; }
    }

    public interface INetFwRules
    {
        void Add(INetFwRule rule);
    }

    public interface INetFwPolicy2
    {
        INetFwRules Rules { get; }
    }
}
