using System;
using System.Collections.Generic;
using System.Linq;
using Castle.MicroKernel;
using CALVILIO.POS.Wizard.UI.Pages;
using CALVILIO.POS.Wizard.UI.Pages.Business;
using CALVILIO.POS.Wizard.UI.Pages.Company;
using CALVILIO.POS.Wizard.UI.Pages.DemoDataSet;
using CALVILIO.POS.Wizard.UI.Pages.Emailing;
using CALVILIO.POS.Wizard.UI.Pages.End;
using CALVILIO.POS.Wizard.UI.Pages.Excel;
using CALVILIO.POS.Wizard.UI.Pages.Family;
using CALVILIO.POS.Wizard.UI.Pages.Mode;
using CALVILIO.POS.Wizard.UI.Pages.MyAgora;
using CALVILIO.POS.Wizard.UI.Pages.PreparationPrinters;
using CALVILIO.POS.Wizard.UI.Pages.PriceList;
using CALVILIO.POS.Wizard.UI.Pages.Printer;
using CALVILIO.POS.Wizard.UI.Pages.SaleCenter;
using CALVILIO.POS.Wizard.UI.Pages.SaleFormats;
using CALVILIO.POS.Wizard.UI.Pages.SaveChanges;
using CALVILIO.POS.Wizard.UI.Pages.Skin;
using CALVILIO.POS.Wizard.UI.Pages.Start;
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.UI.WorkFlow
{
    /// <summary>
    /// The wizard's pages in order. Each page has a condition on the state, so the choices made
    /// on earlier pages (sample data or custom setup, restaurant or retail) decide which later
    /// pages are shown. Moving back returns along the pages actually visited.
    /// </summary>
    public class WizardWorkFlow : IWorkFlow<IWizardPagePresenter, WizardState>
    {
        private readonly IKernel kernel;
        private readonly List<KeyValuePair<Type, Func<WizardState, bool>>> steps;
        private readonly Stack<int> visited = new Stack<int>();

        /// <summary>
        /// Each page's presenter is resolved from the container when the wizard first reaches
        /// it, so a page whose services cannot be built only fails if it is shown.
        /// </summary>
        public WizardWorkFlow(IKernel kernel)
        {
            this.kernel = kernel;
            Func<WizardState, bool> always = s => true;
            Func<WizardState, bool> custom = s => s.Mode == WizardMode.Custom;
            Func<WizardState, bool> restaurant = s => s.AgoraProduct == AgoraProductType.Restaurant;

            steps = new List<KeyValuePair<Type, Func<WizardState, bool>>>
            {
                Step<IStartPagePresenter>(always),
                Step<IModePagePresenter>(always),
                Step<IBusinessPagePresenter>(always),
                Step<IDemoDataSetPagePresenter>(s => s.Mode == WizardMode.Demo && s.AgoraProduct == AgoraProductType.Retail),
                Step<ICompanyPagePresenter>(custom),
                Step<ISaleCenterPagePresenter>(s => custom(s) && restaurant(s)),
                Step<IPriceListPagePresenter>(custom),
                Step<IFamilyPagePresenter>(s => custom(s) && restaurant(s)),
                Step<IActivateSaleFormatsPagePresenter>(restaurant),
                Step<IPrinterPagePresenter>(always),
                Step<IPreparationPrintersPagePresenter>(restaurant),
                Step<IActivateEmailingPagePresenter>(always),
                Step<IActivateMyAgoraPagePresenter>(always),
                Step<ISelectSkinPagePresenter>(always),
                Step<IExcelPagePresenter>(custom),
                Step<ISaveChangesPagePresenter>(always),
                Step<IEndPagePresenter>(always)
            };
        }

        private static KeyValuePair<Type, Func<WizardState, bool>> Step<TPresenter>(Func<WizardState, bool> applies) where TPresenter : IWizardPagePresenter
        {
            return new KeyValuePair<Type, Func<WizardState, bool>>(typeof(TPresenter), applies);
        }

        public IWizardPagePresenter Current
        {
            get { return visited.Count == 0 ? null : (IWizardPagePresenter)kernel.Resolve(steps[visited.Peek()].Key); }
        }

        /// <summary>
        /// The next page whose condition holds for the state; the closing page always does.
        /// </summary>
        public IWizardPagePresenter MoveNext(WizardState state)
        {
            var index = visited.Count == 0 ? 0 : visited.Peek() + 1;
            while (index < steps.Count - 1 && !steps[index].Value(state))
            {
                index++;
            }

            visited.Push(Math.Min(index, steps.Count - 1));
            return Current;
        }

        public IWizardPagePresenter MoveBack(WizardState state)
        {
            if (visited.Count > 1)
            {
                visited.Pop();
            }

            return Current;
        }

        public IWizardPagePresenter Last(WizardState state)
        {
            visited.Push(steps.Count - 1);
            return Current;
        }

        public bool IsFirst
        {
            get { return visited.Count <= 1; }
        }

        public bool IsLast
        {
            get { return visited.Count > 0 && visited.Peek() == steps.Count - 1; }
        }
    }
}
