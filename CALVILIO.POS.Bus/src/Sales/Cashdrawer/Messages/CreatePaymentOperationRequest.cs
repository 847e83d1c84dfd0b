/*
 * Request with one flag telling whether the payment operation to create is for a refund; it
 * defaults to false.
 */
namespace CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class CreatePaymentOperationRequest : AbstractMessage
{
    public bool IsForRefund { get; set; }
    public CreatePaymentOperationRequest()
    {
        IsForRefund = false;
    }
}
