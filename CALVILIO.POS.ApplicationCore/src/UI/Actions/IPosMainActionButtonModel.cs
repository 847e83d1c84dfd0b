namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Model behind the action buttons of the main sale screen: till actions, actions on the
    /// current ticket and custom actions.
    /// </summary>
    public interface IPosMainActionButtonModel : IPosActionButtonModel, ITicketActionButtonModel, ICustomActionButtonModel
    {
    }
}
