/*
 * Validation request typed on WebAdminForEditionDTO, with IsBlocking set to true. The constructor
 * gives Data a new instance, so the payload is non-null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateWebAdminRequest : ValidateRequest<WebAdminForEditionDTO>
    {
        public ValidateWebAdminRequest() { Data = new WebAdminForEditionDTO(); }

        public override WebAdminForEditionDTO Data { get; set; }
    }
}
