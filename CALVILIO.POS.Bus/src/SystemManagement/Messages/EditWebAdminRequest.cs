/*
 * Edit request typed on WebAdminForEditionDTO. It carries an Id that defaults to zero until the
 * caller sets it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditWebAdminRequest : EditRequest<WebAdminForEditionDTO>
    {
        public EditWebAdminRequest() { Id = 0; }

        public override int Id { get; set; }
    }
}
