using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Castle.MicroKernel;
using CALVILIO.POS.ApplicationCore.Services.Impl;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.System.Impl;
using CALVILIO.Windows.Forms;
using Xunit;

namespace CALVILIO.POS.ApplicationCore.Tests
{
    /// <summary>
    /// Checks the container the way a till does at start, on its UI thread and over a Windsor kernel.
    /// </summary>
    public class EnvironmentCheckerBaseTests
    {
        [Fact]
        public void A_component_the_container_cannot_resolve_fails_the_container_check()
        {
            UIThreadChecker.Initialize(new ControlBasedUIThreadChecker());
            var messageBox = new MessageBoxDouble();
            var checker = new Checker(messageBox, new ServiceLocator(new DefaultKernel()));

            Assert.False(checker.CheckContainerConfiguration());
            Assert.Equal(1, messageBox.Shown);
        }

        private class Checker : EnvironmentCheckerBase
        {
            public Checker(IMessageBoxProvider messageBox, IServiceLocator serviceLocator) : base(messageBox, serviceLocator) { }
            protected override void SetUTCTime(DateTime utcTime) { }
            public override bool InitializeDevices() => true;
            protected override IEnumerable<Type> GetTypesToCheckConfiguration() => new[] { typeof(IBackupService) };
        }

        /// <summary>
        /// Counts the boxes instead of showing them.
        /// </summary>
        private class MessageBoxDouble : IMessageBoxProvider
        {
            public int Shown;
            public DialogResult Show(IView owner, string text, string caption, MessageBoxIcon icon) => Show(text, caption, icon);
            public DialogResult ShowYesNo(IView owner, string text, string caption, MessageBoxIcon icon) => throw new NotSupportedException();
            public DialogResult ShowOKCancel(IView owner, string text, string caption, MessageBoxIcon icon) => throw new NotSupportedException();
            public DialogResult Show(string text, string caption, MessageBoxIcon icon) { Shown++; return DialogResult.OK; }
            public DialogResult ShowYesNo(string text, string caption, MessageBoxIcon icon) => throw new NotSupportedException();
            public DialogResult ShowOKCancel(string text, string caption, MessageBoxIcon icon) => throw new NotSupportedException();
        }
    }
}
