/*
 * Presenter that starts OskLauncher.exe with no arguments through the process manager; it never
 * changes Result, so Run reports completion.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ApplicationCore.Keyboard {
    public class ShowKeyboardPresenter : Presenter, IShowKeyboardPresenter {
        private readonly IProcessManager manager;

        public ShowKeyboardPresenter(IProcessManager manager) {
            this.manager = manager;
        }

        public override void Execute() {
            manager.Run("OskLauncher.exe", "");
        }
    }
}
