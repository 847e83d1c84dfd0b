/*
 * Drives the wizard controller through its page flow with every page presenter replaced by a
 * dynamic proxy. The tests check which pages are activated for each mode and product, that Back
 * returns to a visited page, and how closing midway is handled. One shared interceptor records, in
 * order, the interface name of each activated presenter, answers yes to moving forward and back,
 * and answers closing with a switch the test can flip. The presenters sit in a Castle kernel that
 * the workflow resolves from, and the view is a stub that only remembers whether it was stopped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Castle.DynamicProxy;
using Castle.MicroKernel;
using Castle.MicroKernel.Registration;
using CALVILIO.POS.Common;
using CALVILIO.POS.Wizard.Services.Impl;
using CALVILIO.POS.Wizard.UI;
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
using CALVILIO.POS.Wizard.UI.WorkFlow;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.UI.SkinnableControls;
using Xunit;

namespace CALVILIO.POS.Wizard.Tests
{
    public class WizardControllerTests
    {
        /// <summary>Each page presenter records its activation under its interface name and lets the user move on.</summary>
        private class PagePresenters : IInterceptor
        {
            /// <summary>
            /// Shared by all the proxies, so it holds the order of activation across every page.
            /// </summary>
            public readonly List<string> Activated = new List<string>();
            /// <summary>
            /// Returned by CanClose; a test sets it to false to make the current page refuse to
            /// close.
            /// </summary>
            public bool AllowClose = true;
            private readonly ProxyGenerator generator = new ProxyGenerator();

            /// <summary>
            /// The proxies have no target, so every call reaches only Intercept. Calls it does not
            /// handle are left without a return value set.
            /// </summary>
            public object Create(Type page) => generator.CreateInterfaceProxyWithoutTarget(page, this);

            public void Intercept(IInvocation invocation)
            {
                switch (invocation.Method.Name)
                {
                    case nameof(IWizardPagePresenter.Activate):
                        // The proxy implements the page's own interface and the interfaces that
                        // one inherits. The first whose name ends in PagePresenter, other than
                        // IWizardPagePresenter, names the page, for example IPrinterPagePresenter.
                        Activated.Add(invocation.Proxy.GetType().GetInterfaces().First(x => x.Name.EndsWith("PagePresenter") && x != typeof(IWizardPagePresenter)).Name);
                        break;
                    // Property getters reach the interceptor as methods named get_ followed by the
                    // property name, so these cases match the getters of CanMoveNext and
                    // CanMoveBack.
                    case "get_" + nameof(IWizardPagePresenter.CanMoveNext):
                    case "get_" + nameof(IWizardPagePresenter.CanMoveBack):
                        invocation.ReturnValue = true;
                        break;
                    case nameof(IWizardPagePresenter.CanClose):
                        invocation.ReturnValue = AllowClose;
                        break;
                }
            }
        }

        /// <summary>
        /// Stub view: button and text setters are ignored, and Stop only sets Stopped so a test can
        /// see that the wizard ended.
        /// </summary>
        private class View : IWizardView
        {
            public bool EnableBackButton { set { } }
            public bool EnableNextButton { set { } }
            public bool EnableCancelButton { set { } }
            public string NextButtonText { set { } }
            public bool Stopped;
            public void Start() { }
            public void Next() { }
            public void Show(IWizardPage view) { }
            public void Hide(IWizardPage view) { }
            public void Stop() { Stopped = true; }
            public void SetController(IWizardController controller) { }
        }

        /// <summary>
        /// Registers one proxy instance per page presenter interface in a fresh kernel, all sharing
        /// the interceptor p, and hands the kernel to the workflow, which takes its pages from it.
        /// </summary>
        private static WizardWorkFlow WorkFlow(PagePresenters p)
        {
            var kernel = new DefaultKernel();
            foreach (var page in new[] { typeof(IStartPagePresenter), typeof(IModePagePresenter), typeof(IBusinessPagePresenter),
                typeof(IDemoDataSetPagePresenter), typeof(ICompanyPagePresenter), typeof(ISaleCenterPagePresenter),
                typeof(IPriceListPagePresenter), typeof(IFamilyPagePresenter), typeof(IActivateSaleFormatsPagePresenter),
                typeof(IPrinterPagePresenter), typeof(IPreparationPrintersPagePresenter), typeof(IActivateEmailingPagePresenter),
                typeof(IActivateMyAgoraPagePresenter), typeof(ISelectSkinPagePresenter), typeof(IExcelPagePresenter),
                typeof(ISaveChangesPagePresenter), typeof(IEndPagePresenter) })
            {
                kernel.Register(Component.For(page).Instance(p.Create(page)));
            }

            return new WizardWorkFlow(kernel);
        }

        /// <summary>
        /// Builds a minimal state: a single-element string array, one family with one product, one
        /// skin, one language, one demo data set and a standalone installation. Only the mode and
        /// the product type vary. It is internal so the price workbook tests can reuse it.
        /// </summary>
        internal static WizardState State(WizardMode mode, AgoraProductType product)
        {
            var families = new List<FamilyInfo> { new FamilyInfo("Bebidas", "Refrescos", "", System.Drawing.Color.White, new ProductInfo("Agua", "", true, false, System.Drawing.Color.White, 3)) };
            return new WizardState(new[] { "PR80" }, families, new List<SkinInfo> { new SkinInfo("Default", null) }, "es", new[] { "es" },
                new[] { new DemoDataSet("FruitShop", "Frutería") }, InstallationType.Standalone)
            {
                Mode = mode,
                AgoraProduct = product
            };
        }

        [Fact]
        public void ARetailShopWithSampleDataIsAskedOnlyForTheSampleSetBeforeTheCommonPages()
        {
            var presenters = new PagePresenters();
            var view = new View();
            var controller = new WizardController(view, WorkFlow(presenters));

            controller.Start(State(WizardMode.Demo, AgoraProductType.Retail));
            // From the start page, nine Next calls reach the tenth and last page expected here.
            // Twelve calls are more than that, and the view is expected to end up stopped.
            for (var i = 0; i < 12; i++) controller.Next();

            // Demo mode on retail skips the company, sale centre, price list, family, sale format,
            // preparation printer and Excel pages, so the demo data set page is the only one shown
            // before the common ones.
            Assert.Equal(new[] { "IStartPagePresenter", "IModePagePresenter", "IBusinessPagePresenter", "IDemoDataSetPagePresenter",
                "IPrinterPagePresenter", "IActivateEmailingPagePresenter", "IActivateMyAgoraPagePresenter", "ISelectSkinPagePresenter",
                "ISaveChangesPagePresenter", "IEndPagePresenter" }, presenters.Activated);
            Assert.True(view.Stopped);
        }

        [Fact]
        public void ACustomRestaurantIsAskedForItsDataAndBackReturnsToTheVisitedPage()
        {
            var presenters = new PagePresenters();
            var controller = new WizardController(new View(), WorkFlow(presenters));

            controller.Start(State(WizardMode.Custom, AgoraProductType.Restaurant));
            // From the start page, nine Next calls reach the tenth page,
            // IPreparationPrintersPagePresenter. Back then activates IPrinterPagePresenter again,
            // which gives the eleven entries expected.
            for (var i = 0; i < 9; i++) controller.Next();
            controller.Back();

            Assert.Equal(new[] { "IStartPagePresenter", "IModePagePresenter", "IBusinessPagePresenter", "ICompanyPagePresenter",
                "ISaleCenterPagePresenter", "IPriceListPagePresenter", "IFamilyPagePresenter", "IActivateSaleFormatsPagePresenter",
                "IPrinterPagePresenter", "IPreparationPrintersPagePresenter", "IPrinterPagePresenter" }, presenters.Activated);
        }

        [Fact]
        public void ClosingMidwayCancelsAndJumpsToTheEndUnlessThePageRefuses()
        {
            // Every page refuses to close at first.
            var presenters = new PagePresenters { AllowClose = false };
            var controller = new WizardController(new View(), WorkFlow(presenters));
            var state = State(WizardMode.Demo, AgoraProductType.Restaurant);
            controller.Start(state);
            // One Next leaves the wizard on the second page, so Exit happens midway.
            controller.Next();

            // A refused close makes Exit return false and leaves the state not cancelled.
            Assert.False(controller.Exit());
            Assert.False(state.IsCancelled);

            presenters.AllowClose = true;
            // Once the page allows it, Exit returns true, marks the state cancelled and jumps to
            // the end page, the last activation recorded.
            Assert.True(controller.Exit());
            Assert.True(state.IsCancelled);
            Assert.Equal("IEndPagePresenter", presenters.Activated.Last());
        }
    }
}
