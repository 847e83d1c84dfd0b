/*
 * Request for the smart menu payment settings; it has no fields of its own.
 */
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Bus.Sales.SmartMenu.Messages;

public class GetSmartMenuPaymentSettingsRequest : AbstractMessage;
