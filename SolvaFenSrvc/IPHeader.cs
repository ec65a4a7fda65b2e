using System;
using System.Net;

namespace SolvaFenSrvc
{
    /// <summary>
    /// The addresses of an IPv4 header at the start of a captured packet: the source at byte 12,
    /// the destination at byte 16.
    /// </summary>
    public class IPHeader
    {
        public IPAddress SourceAddress { get; }

        public IPAddress DestinationAddress { get; }

        public IPHeader(byte[] byBuffer, int nReceived)
        {
            byte[] source = new byte[4];
            byte[] destination = new byte[4];
            Array.Copy(byBuffer, 12, source, 0, 4);
            Array.Copy(byBuffer, 16, destination, 0, 4);
            SourceAddress = new IPAddress(source);
            DestinationAddress = new IPAddress(destination);
        }
    }
}
