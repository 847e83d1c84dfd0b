/*
 * The two product kinds that the wizard distinguishes: restaurant and retail.
 */
namespace CALVILIO.POS.Wizard.ViewModel
{
    public enum AgoraProductType
    {
        Restaurant,
        Retail
    }
}
