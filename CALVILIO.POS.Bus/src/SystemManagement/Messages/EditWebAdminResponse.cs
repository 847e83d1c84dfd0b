/*
 * Edit response typed on WebAdminForEditionDTO. The constructor assigns a fresh instance to Data,
 * so Data starts out non-null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditWebAdminResponse : EditResponse<WebAdminForEditionDTO>
    {
        public EditWebAdminResponse() { Data = new WebAdminForEditionDTO(); }

        public override WebAdminForEditionDTO Data { get; set; }
    }
}
