/*
 * Runs NanoposLicenseValidator.Validate for a lite licence with no owner yet, while an owner data
 * file written next to the test assembly represents the data the installation left. The validator
 * gets test doubles for the URL, machine id, environment, local store and licence factory. It logs
 * to a private log4net repository whose memory appender the tests read. A refusing licence server
 * and an unreachable one must each leave exactly one warning, an empty store, an unchanged licence
 * and the pending owner data.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Licensing;
using CALVILIO.POS.Licensing.Impl;
using LicenceServer;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using Xunit;

namespace CALVILIO.POS.Licensing.Tests
{
    /// <summary>
    /// The lite-licence validation of the server's start, through the real SOAP client and proxy,
    /// against the licence server's stand-in listening on loopback.
    /// </summary>
    public class NanoposLicenseValidatorTests : IDisposable
    {
        private const string Serial = "12345-67890-12345-67890-12345";

        /// <summary>
        /// The file is written in the constructor and deleted in Dispose. Its name comes from
        /// Nanopos.OwnerDataFileName, in the base directory the environment reports as the
        /// application location.
        /// </summary>
        private readonly string ownerDataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Nanopos.OwnerDataFileName);
        private readonly MemoryAppender appender = new MemoryAppender();
        private readonly ILog log;
        private readonly LicenseContainer container;
        private readonly FakeStore store = new FakeStore();

        public NanoposLicenseValidatorTests()
        {
            // A new repository named by a GUID for each test instance keeps log events from other
            // tests out of the appender.
            var repository = LogManager.CreateRepository(Guid.NewGuid().ToString());
            BasicConfigurator.Configure(repository, appender);
            log = LogManager.GetLogger(repository.Name, "licensing");

            // A lite licence installed without owner, and the owner the installation left to
            // register it with.
            container = new LicenseContainer(License.Classic(Serial, "MACHINE-1", new LicenseOwner(), LicenseModules.POSLite, 1, LicensingMode.Perpetual, null));
            File.WriteAllText(ownerDataFile,
                "<owner><fiscalName>Bar Prueba SL</fiscalName><businessName>Bar Prueba</businessName><cif>B12345678</cif>" +
                "<street>Calle Mayor 1</street><city>Valencia</city><region>Valencia</region><zipCode>46001</zipCode></owner>");
        }

        public void Dispose()
        {
            File.Delete(ownerDataFile);
        }

        [Fact]
        public void An_activation_refused_by_the_licence_server_is_logged_and_nothing_is_stored()
        {
            using (var server = new RefusingLicenceServer())
            {
                Validator(server.Url).Validate();

                // Exactly one call reached the server: the activation request carrying the serial.
                Assert.Equal(new[] { "Activate_v6 " + Serial }, server.Received);
            }

            // Assert.Single fails on zero or on several warnings, so the refusal must be logged
            // exactly once, with the server's reason in the message.
            var warning = Assert.Single(appender.GetEvents(), e => e.Level == Level.Warn);
            Assert.Contains("ha fallado el proceso de revalidación", warning.RenderedMessage);
            Assert.Contains("refused", warning.RenderedMessage);
            Assert.Empty(store.Added);
            Assert.True(container.Owner.IsEmpty());
            Assert.Equal(LicenseType.Lite, container.LicenseType);
            // The installation's data stays for the next try.
            Assert.True(Nanopos.ThereIsPendingData());
        }

        [Fact]
        public void An_unreachable_licence_server_is_logged_and_nothing_is_stored()
        {
            string url;
            using (var server = new RefusingLicenceServer())
                url = server.Url;

            Validator(url).Validate();

            var warning = Assert.Single(appender.GetEvents(), e => e.Level == Level.Warn);
            Assert.Contains("No ha sido posible comprobar", warning.RenderedMessage);
            Assert.Empty(store.Added);
            Assert.True(Nanopos.ThereIsPendingData());
        }

        private NanoposLicenseValidator Validator(string url)
        {
            // Each call builds a validator around the shared container, log and store, so the
            // assertions see what Validate changed in them.
            return new NanoposLicenseValidator(new UrlProvider(url), container, log, new FixedMachineId(), new Environment(), store, new NoLicenseFactory());
        }

        private class UrlProvider : IActivationUrlProvider
        {
            public UrlProvider(string url) { Url = url; }
            public string Url { get; }
        }

        private class FixedMachineId : IMachineIdGenerator
        {
            public string Generate() => "MACHINE-1";
            public string[] GetAllValidMachineIDs() => new[] { "MACHINE-1" };
            public string GenerateForTicketBAI() => "MACHINE-1";
        }

        private class Environment : ILicensingEnvironment
        {
            public bool SkipVersionCheck => false;
            public string ProductName => "POS";
            public string ApplicationVersion => "1.0.0";
            public string ApplicationLocation => AppDomain.CurrentDomain.BaseDirectory;
        }

        private class FakeStore : ILocalLicenseStore
        {
            /// <summary>
            /// Records every licence content passed to Add. Both tests expect the list to stay
            /// empty.
            /// </summary>
            public readonly List<LicenseContent> Added = new List<LicenseContent>();
            public LicenseContent[] GetAll() => Added.ToArray();
            public void Add(LicenseContent content) => Added.Add(content);
        }

        private class NoLicenseFactory : ILicenseFactory
        {
            /// <summary>
            /// Always throws, since neither test expects a licence to be created.
            /// </summary>
            public IEnumerable<License> CreateFrom(string xml, IEnumerable<string> validMachineIds, DateTime installationDate, DateTime currentDate)
                => throw new InvalidOperationException("No licence is created from a refusal.");
        }
    }
}
