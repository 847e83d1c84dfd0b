/*
 * Pairs the payment methods available for tips with the tip payments made; both start as empty
 * arrays.
 */
using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;

namespace CALVILIO.POS.Bus.Sales.Tickets.DTOs;

public class TipOperationDTO
{
    public TipOperationDTO()
    {
        AvailableMethods = [];
        Tips = [];
    }

    public PaymentMethodDTO[] AvailableMethods { get; set; }
    public TipPaymentDTO[] Tips { get; set; }
}
