/*
 * Checks CentralizationSettingsValidator: a hub client with a non-HTTP hub URL and an empty token
 * gets a message on each of those properties, while a standalone installation is valid even with
 * an empty URL.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.ServerCfgApplication.Services.Impl;
using Xunit;

namespace ServerCfg.Tests
{
    public class CentralizationSettingsValidatorTests
    {
        [Fact]
        public void AHubClientNeedsAnHttpUrlAndAToken()
        {
            // The ftp scheme and the empty token each fail, so both properties must carry
            // messages.
            var settings = new ServerSettings { InstallationType = InstallationType.HubClient, HubUrl = "ftp://hub.example", HubConnectionToken = "" };

            var notification = new CentralizationSettingsValidator().Validate(settings);

            Assert.NotEmpty(notification.GetMessagesForProperty(nameof(ServerSettings.HubUrl)));
            Assert.NotEmpty(notification.GetMessagesForProperty(nameof(ServerSettings.HubConnectionToken)));
        }

        [Fact]
        public void AStandaloneInstallationNeedsNoHubSettings()
        {
            var settings = new ServerSettings { InstallationType = InstallationType.Standalone, HubUrl = "" };

            Assert.True(new CentralizationSettingsValidator().Validate(settings).IsValid);
        }
    }
}
