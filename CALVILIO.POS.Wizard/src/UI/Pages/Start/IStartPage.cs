/*
 * Start wizard page that exposes a LanguageChanged event.
 */
using System;

namespace CALVILIO.POS.Wizard.UI.Pages.Start
{
    public interface IStartPage : IWizardPage
    {
        event Action LanguageChanged;
    }
}
