/*
 * Request message that sends a whole SifSettingsForEditionDTO in Data rather than an Id; the
 * constructor creates a new DTO, so Data starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class CheckSifSettingsHasEmittedInvoicesRequest : AbstractMessage
    {
        public CheckSifSettingsHasEmittedInvoicesRequest()
        {
            Data = new SifSettingsForEditionDTO();
        }

        public SifSettingsForEditionDTO Data { get; set; }
    }
}
