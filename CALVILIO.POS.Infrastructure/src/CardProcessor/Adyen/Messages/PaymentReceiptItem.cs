/*
 * Describes one printable receipt from a payment response. A document qualifier is paired with
 * output content that carries either styled text lines, each with a character style, an alignment
 * and an end-of-line flag, or an XHTML body.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages
{
    public class PaymentReceiptItem
    {
        public string DocumentQualifier;
        public OutputContent OutputContent;

        public PaymentReceiptItem()
        {
            DocumentQualifier = "";
            OutputContent = new OutputContent();
        }
    }

    public class OutputContent
    {
        public string OutputFormat;

        public OutputTextItem[] OutputText;

        public string OutputXHTML;

        public OutputContent()
        {
            OutputFormat = "";
            // Unlike the other fields, both content forms default to null, so a reader must check
            // which one is present before using it.
            OutputText = null;
            OutputXHTML = null;
        }
    }

    public class OutputTextItem
    {
        public string CharacterStyle;
        public string Alignment;
        public bool EndOfLineFlag;
        public string Text;

        public OutputTextItem()
        {
            CharacterStyle = "";
            Alignment = "";
            EndOfLineFlag = false;
            Text = "";
        }
    }
}
