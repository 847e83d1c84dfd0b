/*
 * Response message that carries printer names as a string array, which starts as a shared empty
 * array rather than null.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetInstalledPrintersResponse : AbstractMessage
    {
        public GetInstalledPrintersResponse()
        {
            Printers = Array.Empty<string>();
        }

        public string[] Printers { get; set; }
    }
}
