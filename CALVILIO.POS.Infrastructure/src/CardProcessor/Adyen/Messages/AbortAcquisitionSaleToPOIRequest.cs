/*
 * Holds the body types for aborting a card acquisition. The POIMessage-derived request carries an
 * EnableServiceRequest with a TransactionAction and customer-display content. That content runs
 * from DisplayMessage to DisplayContent, which holds text items and a predefined-content
 * reference. AdyenMessageFactory.AbortAcquisition fills the whole tree. Each constructor sets
 * strings to empty and creates nested objects, except DisplayOutput.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class AbortAcquisitionSaleToPOIRequest : POIMessage
{
    public EnableServiceRequest EnableServiceRequest;

    public AbortAcquisitionSaleToPOIRequest()
    {
        EnableServiceRequest = new EnableServiceRequest();
    }
}

public class EnableServiceRequest
{
    public string TransactionAction;
    public DisplayMessage DisplayOutput;

    public EnableServiceRequest()
    {
        TransactionAction = "";
        // Stays null until a caller assigns a DisplayMessage; the null-forgiving operator only
        // silences the nullable warning.
        DisplayOutput = null!;
    }
}

public class DisplayMessage
{
    public string Device;
    public string InfoQualify;
    public DisplayContent OutputContent;

    public DisplayMessage()
    {
        Device = "";
        InfoQualify = "";
        OutputContent = new DisplayContent();
    }
}

public class DisplayContent
{
    public string OutputFormat;
    public DisplayTextItem[] OutputText;
    public PredefinedContent PredefinedContent;

    public DisplayContent()
    {
        OutputFormat = "";
        OutputText = [];
        PredefinedContent = new PredefinedContent();
    }
}

public class PredefinedContent
{
    public string ReferenceID;

    public PredefinedContent()
    {
        ReferenceID = "";
    }
}

public class DisplayTextItem
{
    public string Text;

    public DisplayTextItem()
    {
        Text = "";
    }
}
