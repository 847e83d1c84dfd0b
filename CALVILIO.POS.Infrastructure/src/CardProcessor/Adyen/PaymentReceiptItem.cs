/*
 * One label and text pair from the terminal, printed as "Label: Text" on its own line.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen
{
    public class PaymentReceiptItem
    {
        public PaymentReceiptItem()
        {
             Label = "";
             Text = "";
        }

        public string Label { get; set; }
        public string Text { get; set; }
    }
}
