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
                shown = Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name).FirstOrDefault();
                presenter.Cancel();
            };
            timer.Start();

            var result = presenter.Run();

            Assert.Equal(nameof(RemoteSupportView), shown);
            Assert.False(result.IsCompleted);
        }
    }
}
