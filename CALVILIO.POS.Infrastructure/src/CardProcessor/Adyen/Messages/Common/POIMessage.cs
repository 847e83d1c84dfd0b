/*
 * Base for message bodies with a MessageHeader; its constructor creates an empty header for each
 * derived class.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public abstract class POIMessage
{
    public MessageHeader MessageHeader;

    public POIMessage()
    {
        MessageHeader = new MessageHeader();
    }
}
