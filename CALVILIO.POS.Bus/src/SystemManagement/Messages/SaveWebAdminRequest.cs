/*
 * Save request typed on WebAdminForEditionDTO, with IsBlocking set to true. The constructor gives
 * Data a new instance, so it is non-null before the caller fills it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveWebAdminRequest : SaveRequest<WebAdminForEditionDTO>
    {
        public SaveWebAdminRequest() { Data = new WebAdminForEditionDTO(); }

        public override WebAdminForEditionDTO Data { get; set; }
    }
}
