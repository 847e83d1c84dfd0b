/*
 * Runs the database build behind the save page. Activate disables every wizard button and queues
 * the work on a thread-pool thread. That thread cleans the database, then creates it inside a unit
 * of work and a transaction, reporting progress to the page. The worker and the UI thread share
 * isCancelled and waitForCancelConfirmation: CanClose holds the event reset while the user's
 * answer is stored, so the creator's cancel check waits for it. Only when not cancelled does the
 * worker export prices to Excel if asked, store the default language, commit and advance the
 * wizard on the UI thread.
 */
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;

using CALVILIO.POS.Domain.Catalogue;

using CALVILIO.POS.Domain.Repositories;

using CALVILIO.POS.Infrastructure;
using CALVILIO.POS.Infrastructure.Localization;

using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Wizard.Services;

using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.Windows.Forms;
using System;
using System.Linq;
using System.Security;
using System.Threading;



namespace CALVILIO.POS.Wizard.UI.Pages.SaveChanges
{
    public class SaveChangesPagePresenter : WizardPagePresenter, ISaveChangesPagePresenter
    {
        private readonly ISaveChangesPage page;
        private readonly IWizardDBCreatorFactory factory;
        private readonly IExcelPriceIntegrationService excelPriceService;
        private readonly CALVILIO.POS.Common.Localization.IDefaultApplicationLanguageStore languageStore;

        private readonly ILocalizerFactory localizerFactory;

        private readonly CALVILIO.Common.System.IFileSystem fileSystem;
        private readonly IObjectPersister<CALVILIO.POS.Infrastructure.Configuration.HibernateSettings> hibernateSettingsStore;
        private readonly IFamilyRepository familyRepository;
        private readonly ICategoryRepository categoryRepository;
        /// <summary>
        /// Written by CanClose on the UI thread and read by the worker thread, both in the cancel
        /// callback and after CreateDB returns.
        /// </summary>
        private bool isCancelled;
        /// <summary>
        /// Created signalled, so the cancel callback passes straight through except while CanClose
        /// has it reset.
        /// </summary>
        private readonly ManualResetEvent waitForCancelConfirmation;

        public SaveChangesPagePresenter(ISaveChangesPage page,
                IMessageBoxProvider messageBox,
                IWizardDBCreatorFactory factory,
                CALVILIO.POS.Common.Localization.IDefaultApplicationLanguageStore languageStore,
                ILocalizerFactory localizerFactory,
                CALVILIO.Common.System.IFileSystem fileSystem,
                IExcelPriceIntegrationService excelPriceService,
                IObjectPersister<CALVILIO.POS.Infrastructure.Configuration.HibernateSettings> hibernateSettingsStore,
                IFamilyRepository familyRepository,
                ICategoryRepository categoryRepository)
            : base(page, messageBox)
        {
            this.page = page;
            this.localizerFactory = localizerFactory;
            this.languageStore = languageStore;
            this.factory = factory;
            this.fileSystem = fileSystem;
            this.excelPriceService = excelPriceService;
            this.hibernateSettingsStore = hibernateSettingsStore;
            this.familyRepository = familyRepository;
            this.categoryRepository = categoryRepository;
            waitForCancelConfirmation = new ManualResetEvent(true);
        }


        public override void Activate(IWizardView view, WizardState state)
        {
            base.Activate(view, state);
            view.EnableBackButton = false;
            view.EnableCancelButton = false;
            view.EnableNextButton = false;

            // Cleared before queuing, so a cancellation left from an earlier activation does not
            // stop this run.
            isCancelled = false;
            ThreadPool.QueueUserWorkItem(e =>
            {
                var wizardDBCreator = factory.Create(state);
                // Loaded once on the worker thread and passed to both CleanDB and CreateDB.
                var hibernateSettings = hibernateSettingsStore.Load();

                // CleanDB runs before the unit of work starts, so it is outside the transaction
                // that is committed below.
                wizardDBCreator.CleanDB(state, msg => page.ShowStatusFromAnyThread(msg), hibernateSettings);

                using (var uow = Stack.Persistence.UnitOfWork.Start())
                {
                    using (var transaction = uow.BeginTransaction())
                    {
                        //Because WhizardPresenter method"Done" is executed in other thread we have to set the culture again to the current presenter thread
                        //Otherwise the culture of the thrreadPool thread is used.
                        localizerFactory.GetCurrentThreadLocalizer().SetLanguageCode(state.LanguageCode);
                        // The cancel callback first waits on the event, so if CanClose is asking
                        // the user at that moment, the check blocks until the answer is in
                        // isCancelled.
                        wizardDBCreator.CreateDB(state,
                                () =>
                                {
                                    //We encapsulate the isCancelled property in to a thread safe method
                                    waitForCancelConfirmation.WaitOne();

                                    return isCancelled;
                                },
                                msg => page.ShowStatusFromAnyThread(msg),
                                hibernateSettings);

                        // When cancelled, Commit, the default language change and view.Next are
                        // all skipped, and the transaction is only disposed.
                        if (!isCancelled)
                        {
                            // The export runs before Commit, and the failures it catches are shown
                            // in a message box instead of stopping the commit.
                            if (state.Mode == WizardMode.Custom && state.CreateExcelFile)
                                ExportToExcel(state);

                            languageStore.SetDefaultLanguageCode(state.LanguageCode);
                            transaction.Commit();

                            // view.Next is invoked through the page control, so navigation happens
                            // on the UI thread and not on this pool thread.
                            page.AsUserControl().Invoke(new Action(view.Next));
                        }
                    }
                }
            }
            );
        }

        /// <summary>
        /// Builds the price workbook for the current catalogue and writes its bytes to
        /// state.ExcelFileFullName. Permission errors and ExcelIntegrationException are shown to
        /// the user with their message, and any other exception leaves this method.
        /// </summary>
        private void ExportToExcel(WizardState state)
        {
            try
            {
                // The ids of every current family and category, and 0 for products without a
                // family or without categories, are passed, so the export covers the whole catalogue.
                var currentFamiliesIds = familyRepository.FindAll().Select(x => x.Id).Concat(new[] { 0 }).ToArray();
                var currentCategoriesIds = categoryRepository.FindAll().Select(x => x.Id).Concat(new[] { 0 }).ToArray();

                var content = excelPriceService.ExportToExcel(state.EnableSaleFormats, currentFamiliesIds, currentCategoriesIds);

                fileSystem.WriteAllBytes(state.ExcelFileFullName, content);
            }
            catch (UnauthorizedAccessException e)
            {
                // UnauthorizedAccessException and SecurityException both produce the same
                // permission message, with the exception text inserted.
                MessageBox.Show(
                    Localize.Text(Res.Msg.MSG_EXCEL_INTEGRATION_PERMISSION_ERROR, e.Message),
                    Localize.Text(Res.Common.WARNING),
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (SecurityException e)
            {
                MessageBox.Show(
                    Localize.Text(Res.Msg.MSG_EXCEL_INTEGRATION_PERMISSION_ERROR, e.Message),
                    Localize.Text(Res.Common.WARNING),
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
            catch (ExcelIntegrationException e)
            {
                MessageBox.Show(
                    Localize.Text(Res.Msg.MSG_EXCEL_INTEGRATION_ERROR, e.Message),
                    Localize.Text(Res.Common.WARNING),
                    System.Windows.Forms.MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Resets the event so a concurrent cancel check waits, stores the base class answer as the
        /// cancel flag, then releases the waiter. A true result both allows closing and makes the
        /// worker skip export and commit.
        /// </summary>
        public override bool CanClose()
        {
            waitForCancelConfirmation.Reset();
            isCancelled = base.CanClose();
            waitForCancelConfirmation.Set();

            return isCancelled;
        }
    }
}
