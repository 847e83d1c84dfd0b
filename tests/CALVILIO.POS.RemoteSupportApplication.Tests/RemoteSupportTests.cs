/*
 * Two UI tests on the remote support presenter that the program's container builds. In each, a
 * WinForms timer ticks inside the modal loop that Run starts and ends the dialog from there. The
 * first test records which form is open and cancels, expecting an incomplete result. The second
 * clicks the connect button and treats any other box that appears as a failure. It then looks for
 * the started tool among the processes listed under /proc and kills it.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.POS.ApplicationCore.RemoteSupport;
using CALVILIO.Stack.Castle;
using Xunit;

namespace CALVILIO.POS.RemoteSupportApplication.Tests
{
    /// <summary>Needs a display (xvfb-run): the support screen is shown as a modal dialog.</summary>
    public class RemoteSupportTests
    {
        [Fact]
        public void The_program_container_shows_the_support_screen_and_closing_it_connects_nothing()
        {
            new ContainerConfigurator().Configure();
            var presenter = IoC.Resolve<IRemoteSupportPresenter>();
            string shown = null;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                // Only the first open form is taken. While the support screen is modal it is
                // expected to be the only one.
                shown = Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name).FirstOrDefault();
                // Cancel closes the screen, which lets Run return.
                presenter.Cancel();
            };
            timer.Start();

            var result = presenter.Run();

            Assert.Equal(nameof(RemoteSupportView), shown);
            // A cancelled run gives a result that is not completed.
            Assert.False(result.IsCompleted);
        }

        [Fact]
        public void Activar_starts_the_remote_support_tool_beside_the_program_and_closes_the_support_screen()
        {
            new ContainerConfigurator().Configure();
            var presenter = IoC.Resolve<IRemoteSupportPresenter>();
            var clicked = false;
            var errorShown = false;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // The latest open form is taken, so an error box opened over the support screen is
                // found before the screen itself.
                var form = Application.OpenForms.Cast<Form>().LastOrDefault();
                if (!clicked)
                {
                    clicked = true;
                    // Clicked after this tick, which would not come again while a box it opened is shown.
                    form.BeginInvoke(new Action(((Button)form.Controls.Find("btnConnect", true).Single()).PerformClick));
                }
                else if (form != null && !(form is RemoteSupportView))
                {
                    // The error box shown when the tool does not start.
                    errorShown = true;
                    // Closing the box lets the click's handler and then Run finish, so the test
                    // ends with a failed assertion instead of hanging.
                    form.Close();
                }
            };
            timer.Start();

            var result = presenter.Run();
            // Stopped once Run returns, so the timer does not keep ticking on later forms.
            timer.Stop();

            Assert.False(errorShown, "an error box was shown instead of the tool");
            Assert.True(result.IsCompleted);
            // The full path of the tool beside the test assembly, which the process's command line
            // is expected to contain.
            var tool = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InstantSupport.exe");
            // Each all-digit entry of /proc is a process id, and its cmdline file holds that
            // process's arguments. A process that ends between the listing and the read gives an
            // IOException and is skipped.
            var running = Directory.GetDirectories("/proc").Select(Path.GetFileName).Where(d => d.All(char.IsDigit))
                .FirstOrDefault(pid => { try { return File.ReadAllText("/proc/" + pid + "/cmdline").Contains(tool); } catch (IOException) { return false; } });
            Assert.NotNull(running);
            // The tool is killed so that it does not outlive the test.
            Process.GetProcessById(int.Parse(running)).Kill();
        }
    }
}
