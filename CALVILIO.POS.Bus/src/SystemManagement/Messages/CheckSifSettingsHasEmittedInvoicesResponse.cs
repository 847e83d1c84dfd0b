/*
 * Response message with one HasEmittedInvoices flag; the constructor sets it false, so a reply
 * nobody fills in reports no emitted invoices.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CheckSifSettingsHasEmittedInvoicesResponse : AbstractMessage
    {
        public CheckSifSettingsHasEmittedInvoicesResponse()
        {
            HasEmittedInvoices = false;
        }

        public bool HasEmittedInvoices { get; set; }
    }
}
