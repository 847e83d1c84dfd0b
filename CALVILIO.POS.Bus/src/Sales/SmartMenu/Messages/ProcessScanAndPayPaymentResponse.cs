/*
 * Reply to a scan and pay payment; it adds no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class ProcessScanAndPayPaymentResponse : AbstractMessage
{
}
