/*
 * Edit request typed on VatCollectionDTO. It carries an Id that starts at zero until the caller
 * sets it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditVatRequest : EditRequest<VatCollectionDTO>
    {
        public EditVatRequest() { Id = 0; }

        public override int Id { get; set; }
    }
}
