/*
 * Print request body. It carries its own MessageHeader field instead of inheriting from
 * POIMessage. Its print data holds a PrintOutput with a document qualifier, a response mode and
 * content. The constructors create every nested object and set strings to empty, but OutputContent
 * leaves its text and XHTML null.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class PrintSaleToPOIRequest
{
    public MessageHeader MessageHeader;
    public PrintRequestData PrintRequest;

    public PrintSaleToPOIRequest()
    {
        MessageHeader = new MessageHeader();
        PrintRequest = new PrintRequestData();
    }
}

public class PrintRequestData
{
    public PrintOutput PrintOutput;

    public PrintRequestData()
    {
        PrintOutput = new PrintOutput();
    }
}

public class PrintOutput
{
    public string DocumentQualifier;

    public string
        ResponseMode;

    public OutputContent OutputContent;

    public PrintOutput()
    {
        DocumentQualifier = "";
        ResponseMode = "";
        OutputContent = new OutputContent();
    }
}
