using System.IO;
using CALVILIO.Common.System.Impl;
using CALVILIO.POS.ApplicationCore.Services.Impl;
using CALVILIO.POS.Infrastructure.Configuration;
using Xunit;

namespace CALVILIO.POS.ApplicationCore.Tests
{
    public class ModuleActivationValidatorTests
    {
        [Fact]
        public void Automatic_import_into_a_missing_folder_is_refused_without_automatic_export()
        {
            var settings = new ServerSettings
            {
                EnableIntegrationServicesModule = true,
                EnableIntegrationServicesAutoImport = true,
                IntegrationServicesAutoImportFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())
            };

            var notification = new ModuleActivationValidator(new FileSystem()).Validate(settings);

            Assert.NotEmpty(notification.GetMessagesForProperty("IntegrationServicesAutoImportFolder"));
        }
    }
}
