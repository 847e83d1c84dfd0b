/*
 * Follow-up a presenter's result may ask for, where zero means none.
 */
namespace CALVILIO.POS.ApplicationCore.Presenters
{
    public enum NextAction
    {
        None = 0,
        RestartService = 1
    }
}
