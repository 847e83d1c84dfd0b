/*
 * Shopping cart answer: a print preview, the amount to pay, and whether a tip may be registered
 * and payments split. The flags start false, the amount starts at zero and the preview starts as a
 * new object.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class GetShoppingCartDataResponse : AbstractMessage
{
    public GetShoppingCartDataResponse()
    {
        Preview = new PrintPreviewDTO();
        AmountToPay = decimal.Zero;
        CanRegisterTip = false;
        CanSplitPayments = false;
    }

    public PrintPreviewDTO Preview { get; set; }
    public decimal AmountToPay { get; set; }
    public bool CanRegisterTip { get; set; }
    public bool CanSplitPayments { get; set; }
}
