/*
 * Two explicitly numbered values state whether an amount change is registered or ignored.
 */
namespace CALVILIO.POS.NativeBridge.Handlers.CashControl.UI
{
    public enum OnAmountChanged
    {
        Register = 0,
        Ignore = 1
    }
}
