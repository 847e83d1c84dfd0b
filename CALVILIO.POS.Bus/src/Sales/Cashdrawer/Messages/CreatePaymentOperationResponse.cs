/*
 * Returns the created payment operation as a PaymentOperationDTO.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
using CALVILIO.POS.Common;

#pragma warning disable // Disable all warnings

[TypeScriptMessage]
public class CreatePaymentOperationResponse : AbstractMessage
{
    public PaymentOperationDTO PaymentOperation { get; set; }

    public CreatePaymentOperationResponse()
    {
        // Pre-filled with an empty DTO so a response that is never populated still holds a
        // non-null object.
        PaymentOperation = new PaymentOperationDTO();
    }

}
