/*
 * Contract to create or clean the database from wizard state, reporting progress through notify;
 * creation also polls a cancellation check.
 */
using System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services
{
    public interface IWizardDBCreator
    {
        void CleanDB(WizardState state, Action<string> notify, HibernateSettings settings);

        void CreateDB(WizardState state, Func<bool> isCancelled, Action<string> notify, HibernateSettings settings);
    }
}
