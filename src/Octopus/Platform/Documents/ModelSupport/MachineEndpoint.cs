/*
 * Fixes the address, thumbprint, Squid value and communication style of one machine when it is
 * constructed. The private setters give no way to change these afterwards, so a different endpoint
 * means a new instance.
 */
using System;

namespace Octopus.Platform.Documents.ModelSupport
{
    /// <summary>
    /// Where and how the server reaches a machine.
    /// </summary>
    public class MachineEndpoint
    {
        public MachineEndpoint(Uri uri, string thumbprint, string squid, CommunicationStyle communicationStyle)
        {
            Uri = uri;
            Thumbprint = thumbprint;
            Squid = squid;
            CommunicationStyle = communicationStyle;
        }

        public Uri Uri { get; private set; }
        public string Thumbprint { get; private set; }
        public string Squid { get; private set; }
        public CommunicationStyle CommunicationStyle { get; private set; }
    }
}
