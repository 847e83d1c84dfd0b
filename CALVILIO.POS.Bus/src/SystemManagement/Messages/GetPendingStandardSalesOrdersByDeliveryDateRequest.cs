/*
 * Request message naming one DeliveryDate, which the constructor presets to DateTime.MinValue when
 * the sender leaves it unset.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetPendingStandardSalesOrdersByDeliveryDateRequest : AbstractMessage
{
    public GetPendingStandardSalesOrdersByDeliveryDateRequest()
    {
        DeliveryDate = DateTime.MinValue;
    }
    
    public DateTime DeliveryDate { get; set; }
}
