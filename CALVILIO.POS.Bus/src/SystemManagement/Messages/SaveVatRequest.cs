/*
 * Save request for the VAT collection, with IsBlocking set to true. Data starts as a new, non-null
 * VatCollectionDTO.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveVatRequest : SaveRequest<VatCollectionDTO>
    {
        public SaveVatRequest() { Data = new VatCollectionDTO(); }

        public override VatCollectionDTO Data { get; set; }
    }
}
