/*
 * Edit response for the VAT collection. The constructor sets Data to a new VatCollectionDTO, so
 * Data starts out non-null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditVatResponse : EditResponse<VatCollectionDTO>
    {
        public EditVatResponse() { Data = new VatCollectionDTO(); }

        public override VatCollectionDTO Data { get; set; }
    }
}
