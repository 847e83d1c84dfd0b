/*
 * Header on every POIMessage. AdyenMessageFactory.CreateHeader fills it with the category, the
 * class, "Request", the terminal serial, protocol "3.0", the service ID and the sale ID.
 */
using System.Xml.Serialization;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public class MessageHeader
{
    public string ProtocolVersion;
    public string MessageClass;
    public string MessageCategory;
    public string MessageType;
    public string POIID;
    public string ServiceID;
    public string SaleID;

    public MessageHeader()
    {
        ProtocolVersion = "";
        MessageCategory = "";
        MessageClass = "";
        MessageType = "";
        POIID = "";
        ServiceID = "";
        SaleID = "";
    }
}
