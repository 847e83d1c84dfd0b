/*
 * Wizard modes; the database creator factory maps Custom and Demo to separate creators.
 */
namespace CALVILIO.POS.Wizard.ViewModel
{
    public enum WizardMode
    {
        Custom,
        Demo
    }
}
