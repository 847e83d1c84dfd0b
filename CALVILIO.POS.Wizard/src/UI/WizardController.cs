/*
 * Runs a page-by-page wizard in which an `IWorkFlow` supplies the page presenters and this
 * controller moves between them on an `IWizardView`. One `WizardState` instance is shared by every
 * presenter. On each page change the controller deactivates the old presenter, sets the navigation
 * buttons and activates the new one. `Start` must run first: it stores the state and registers the
 * controller with the view before the first page is activated.
 */
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Wizard.UI.Pages;
using CALVILIO.POS.Wizard.ViewModel;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Common;

namespace CALVILIO.POS.Wizard.UI {
    public class WizardController : IWizardController {
        private readonly IWorkFlow<IWizardPagePresenter, WizardState> workflow;
        private readonly IWizardView wizardView;
        internal WizardState currentState;

        public WizardController(IWizardView wizardView, IWorkFlow<IWizardPagePresenter, WizardState> workflow) {
            this.wizardView = wizardView;
            this.workflow = workflow;
        }

        public void Start(WizardState state) {
            this.currentState = state;
            wizardView.SetController(this);
            // No page is active yet, so there is no presenter to deactivate; the first presenter
            // comes from `workflow.MoveNext` on the initial state.
            ChangePresenter(null, workflow.MoveNext(state));
            wizardView.Start();
        }

        /// <summary>
        /// The old presenter is deactivated before the new one is activated. On the last page
        /// Cancel and Back are disabled and Next reads as Finish. On the first page only Back is
        /// disabled.
        /// </summary>
        public virtual void ChangePresenter(IWizardPagePresenter oldPresenter, IWizardPagePresenter newPresenter) {
            if (oldPresenter != null) {
                oldPresenter.Deactivate(wizardView);
            }

            wizardView.EnableCancelButton = !workflow.IsLast;
            wizardView.EnableBackButton = !workflow.IsFirst && !workflow.IsLast;
            wizardView.NextButtonText = workflow.IsLast
                ? Localize.Text(Res.Cfg.WIZARD_FINISH_BTN)
                : Localize.Text(Res.Cfg.WIZARD_NEXT_BTN);
            wizardView.EnableNextButton = true;
            newPresenter.Activate(wizardView, currentState);
        }

        public void Next() {
            // The request is ignored while the current page refuses to advance, except on the last
            // page, where `Next` always finishes.
            if (!workflow.Current.CanMoveNext && !workflow.IsLast) {
                return;
            }

            if (workflow.IsLast) {
                Finish();
            } else {
                ChangePresenter(workflow.Current, workflow.MoveNext(currentState));
            }
        }

        public void Back() {
            if (workflow.Current.CanMoveBack) {
                ChangePresenter(workflow.Current, workflow.MoveBack(currentState));
            }
        }

        public void Finish() {
            wizardView.Stop();
        }

        /// <summary>
        /// Returns whether the wizard may close. On the last page this is always true. Otherwise
        /// the current page decides, and if it agrees, the state is marked cancelled and the
        /// workflow jumps to its last page.
        /// </summary>
        public bool Exit() {
            if (workflow.IsLast) {
                return true;
            }

            var canClose = CanClose();
            if (canClose) {
                currentState.IsCancelled = true;
                ChangePresenter(workflow.Current, workflow.Last(currentState));
            }
            return canClose;
        }

        private bool CanClose() {
            return workflow.Current.CanClose();
        }
    }

}
