/*
 * Identifies an earlier message by category, sale ID and service ID; Abort and Status put it into
 * their requests.
 */
namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

public class MessageReference
{
    public string MessageCategory;
    public string SaleID;
    public string ServiceID;

    public MessageReference()
    {
        MessageCategory = string.Empty;
        SaleID = string.Empty;
        ServiceID = string.Empty;
    }
}
