/*
 * Response message listing PaymentMethodInListDTO items in All; it has no constructor, so All
 * stays null until a sender assigns it.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetPaymentMethodsForPurchaseResponse : AbstractMessage
{
    public PaymentMethodInListDTO[] All { get; set; }
}
