namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Model behind the action buttons of the sale-location screen, where no ticket is open: till
    /// actions and custom actions only.
    /// </summary>
    public interface ISelectLocationActionButtonModel : IPosActionButtonModel, ICustomActionButtonModel
    {
    }
}
