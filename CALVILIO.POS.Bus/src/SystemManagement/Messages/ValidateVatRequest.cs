/*
 * Validation request for the VAT collection, with IsBlocking set to true. Data starts as a new
 * VatCollectionDTO, so the payload is non-null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateVatRequest : ValidateRequest<VatCollectionDTO>
    {
        public ValidateVatRequest() { Data = new VatCollectionDTO(); }

        public override VatCollectionDTO Data { get; set; }
    }
}
