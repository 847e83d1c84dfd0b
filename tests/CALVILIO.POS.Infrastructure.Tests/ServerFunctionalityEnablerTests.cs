/*
 * Checks that ServerFunctionalityEnabler keeps its state in a server.disable file in the
 * application folder. Disabling creates the file, enabling deletes it, and the enabled check reads
 * whether it exists.
 */
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System.Impl;
using log4net;
using Xunit;

namespace CALVILIO.POS.Infrastructure.Tests
{
    public class ServerFunctionalityEnablerTests
    {
        [Fact]
        public void The_server_role_is_off_while_the_flag_file_lies_in_the_application_folder()
        {
            var environment = new SystemEnvironment();
            var enabler = new ServerFunctionalityEnabler(environment, new FileSystem(), LogManager.GetLogger(typeof(ServerFunctionalityEnablerTests)));
            var flagFile = Path.Combine(environment.ApplicationLocation, "server.disable");
            try
            {
                enabler.DisableServerFunctionality();
                Assert.True(File.Exists(flagFile));
                Assert.False(enabler.IsServerFunctionalityEnabled());

                enabler.EnableServerFunctionality();
                Assert.False(File.Exists(flagFile));
                Assert.True(enabler.IsServerFunctionalityEnabled());
            }
            finally
            {
                // The file is deleted again in finally, so a failed assertion never leaves the
                // real application folder with server functionality switched off.
                File.Delete(flagFile);
            }
        }
    }
}
