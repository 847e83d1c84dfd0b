/*
 * Opens the restaurant manual by launching a web address through the operating system shell.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using System.Diagnostics;

namespace CALVILIO.POS.ApplicationCore.ShowHelp
{
    public class ShowHelpPresenter : Presenter, IShowHelpPresenter
    {
        public override void Execute()
        {
            // UseShellExecute must be true; otherwise the address would be treated as an
            // executable path and Process.Start would fail.
            var startInfo = new ProcessStartInfo
            {
                FileName = "https://manuals.example/manual/restaurant/manual-restaurant.pdf",
                UseShellExecute = true
            };

            Process.Start(startInfo);
        }
    }
}
