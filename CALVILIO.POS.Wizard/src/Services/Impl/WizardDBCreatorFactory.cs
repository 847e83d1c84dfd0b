/*
 * Chooses the database creator from the state's mode, resolving the Custom or Demo creator from
 * the Castle kernel that is passed in at construction.
 */
using System;
using Castle.MicroKernel;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    public class WizardDBCreatorFactory : IWizardDBCreatorFactory
    {
        private readonly IKernel kernel;

        public WizardDBCreatorFactory(IKernel kernel)
        {
            this.kernel = kernel;
        }

        public IWizardDBCreator Create(WizardState state)
        {
            switch (state.Mode)
            {
                case WizardMode.Custom:
                    return kernel.Resolve<CustomWizardDBCreator>();
                case WizardMode.Demo:
                    return kernel.Resolve<DemoWizardDBCreator>();
            }

            // Any mode other than Custom or Demo ends here.
            throw new ArgumentOutOfRangeException();
        }
    }
}
