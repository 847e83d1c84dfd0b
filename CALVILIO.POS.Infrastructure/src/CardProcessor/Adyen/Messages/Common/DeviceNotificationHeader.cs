/*
 * Header of a device notification: the same fields as MessageHeader, with DeviceID in place of
 * ServiceID and every string starting empty.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public class DeviceNotificationHeader
{
    public string ProtocolVersion;
    public string MessageClass;
    public string MessageCategory;
    public string MessageType;
    public string POIID;
    public string SaleID;
    public string DeviceID;

    public DeviceNotificationHeader()
    {
        ProtocolVersion = "";
        MessageCategory = "";
        MessageClass = "";
        MessageType = "";
        POIID = "";
        SaleID = "";
        DeviceID = "";
    }
}
