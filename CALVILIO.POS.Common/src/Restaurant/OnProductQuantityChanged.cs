/*
 * Decides whether kitchen printers are notified of a quantity change every time or only after
 * asking.
 */
namespace CALVILIO.POS.Common.Restaurant;

public enum OnProductQuantityChanged
{
    AlwaysNotifyKitchenPrinters,

    AskBeforeNotifyKitchenPrinters
}
