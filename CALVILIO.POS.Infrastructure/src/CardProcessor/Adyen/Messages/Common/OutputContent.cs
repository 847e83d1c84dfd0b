/*
 * Print content. PrintText sets OutputFormat "Text" and fills OutputText with items carrying
 * style, alignment and an end-of-line flag. PrintImage sets "XHTML" and fills OutputXHTML with a
 * Base64 document. The unused field stays null.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public class OutputContent
{
    public string OutputFormat;
    public OutputTextItem[] OutputText;
    public string OutputXHTML;

    public OutputContent()
    {
        OutputFormat = "";
        OutputText = null!;
        OutputXHTML = null!;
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
