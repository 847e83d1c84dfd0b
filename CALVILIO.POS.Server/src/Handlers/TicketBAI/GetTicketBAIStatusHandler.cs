/*
 * Builds a TicketBAI status response from the server settings, a fixed manufacturer and software
 * identity, and one certificate summary for each TicketBAI-enabled workplace. Process loads the
 * settings once and passes that copy to CreateCertInfo for every workplace. CreateCertInfo passes
 * it on to GetMachineId, which uses the installation type to pick where the machine id comes from.
 * The two machine-id generator fields serve different outputs: one supplies the software DeviceId,
 * the other the per-certificate MachineId on HubClient installations.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.TicketBAI.DTOs;
using CALVILIO.POS.Bus.TicketBAI.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Licensing;
using IMachineIdGenerator = CALVILIO.POS.Licensing.IMachineIdGenerator;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Hub;

namespace CALVILIO.POS.Server.Handlers.TicketBAI
{
    /// <summary>
    /// Reports the TicketBAI environment, manufacturer and software identity, plus certificate
    /// details for each workplace that has TicketBAI enabled.
    /// </summary>
    public class GetTicketBAIStatusHandler : AutoCommitMessageHandler<GetTicketBAIStatusRequest>
    {
        private readonly ISystemEnvironment environment;
        /// <summary>
        /// Used only for the software DeviceId, through GenerateForTicketBAI.
        /// </summary>
        private readonly IMachineIdGenerator machineIdGenerator;
        private readonly IWorkplaceRepository workplaceRepository;
        /// <summary>
        /// Read through Load on each call to Process, so a settings change shows up on the next
        /// status request.
        /// </summary>
        private readonly IObjectPersister<ServerSettings> settingsStore;
        /// <summary>
        /// Only consulted for installations that are not HubClient.
        /// </summary>
        private readonly IHubCommsRepository commsRepository;
        /// <summary>
        /// Used only by GetMachineId on HubClient installations, through Generate rather than
        /// GenerateForTicketBAI.
        /// </summary>
        private readonly IMachineIdGenerator machineGenerator;

        public GetTicketBAIStatusHandler(ISystemEnvironment environment,
                                         IMachineIdGenerator machineIdGenerator,
                                         IWorkplaceRepository workplaceRepository,
                                         IObjectPersister<ServerSettings> settingsStore,
                                         IHubCommsRepository commsRepository,
                                         IMachineIdGenerator machineGenerator)
        {
            this.environment = environment;
            this.machineIdGenerator = machineIdGenerator;
            this.workplaceRepository = workplaceRepository;
            this.settingsStore = settingsStore;
            this.commsRepository = commsRepository;
            this.machineGenerator = machineGenerator;
        }

        /// <summary>
        /// Environment and every certificate's MachineId come from the same settings snapshot
        /// loaded at the start of this call.
        /// </summary>
        protected override AbstractMessage Process(GetTicketBAIStatusRequest request)
        {
            // Settings are reloaded on every request, unlike handlers that cache them at
            // construction.
            var serverSettings = settingsStore.Load();
            // Workplaces without EnableTicketBAI are left out. If none qualify, Certificates is an
            // empty array.
            CertificateInfoDTO[] ticketBaiCerts = workplaceRepository.FindAll().Where(x => x.EnableTicketBAI).Select(x => CreateCertInfo(x, serverSettings)).ToArray();

            // The manufacturer and software name are constants. The software version is
            // "Restaurant " followed by the application version, for example "Restaurant 5.2".
            return new GetTicketBAIStatusResponse
            {
                Status = new TicketBAIStatusDTO
                {
                    Environment = serverSettings.TicketBAIEnvironment,
                    Manufacturer = new ManufacturerDTO
                    {
                        Cif = "B00000000",
                        FiscalName = "Example Software Company"
                    },
                    Software = new SoftwareDTO
                    {
                        Name = "Ágora",
                        Version = "Restaurant {0}".F(environment.ApplicationVersion),
                        DeviceId = machineIdGenerator.GenerateForTicketBAI(),
                    },
                    Certificates = ticketBaiCerts
                }
            };
        }

        /// <summary>
        /// Loads the workplace's stored PKCS#12 bytes with its password. A load failure throws and
        /// fails the whole status request.
        /// </summary>
        private CertificateInfoDTO CreateCertInfo(Workplace workplace, ServerSettings serverSettings)
        {
            // Only workplaces with EnableTicketBAI reach this method, so their TicketBAI settings
            // are the ones expected to hold the certificate bytes and password.
            TicketBAISettings ticketBaiSettings = workplace.TicketBAISettings;
            // Mono reads the PKCS#12 only through the certificate's constructor.
            var cert = new System.Security.Cryptography.X509Certificates.X509Certificate2(ticketBaiSettings.CertFileContent, ticketBaiSettings.CertPassword,
                                                                                                     System.Security.Cryptography.X509Certificates.X509KeyStorageFlags.DefaultKeySet);

            // Subject and Issuer both use the simple name, with the flag false for the subject and
            // true for the issuer. Version is the X.509 version number as text, such as "3".
            return new CertificateInfoDTO
            {
                Workplace = workplace.Name,
                Subject = cert.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, false),
                Issuer = cert.GetNameInfo(System.Security.Cryptography.X509Certificates.X509NameType.SimpleName, true),
                NotAfter = cert.NotAfter,
                NotBefore = cert.NotBefore,
                SignatureAlgorithm = cert.SignatureAlgorithm.FriendlyName,
                SerialNumber = cert.SerialNumber,
                Thumbprint = cert.Thumbprint,
                Version = cert.Version.ToString(),
                MachineId = GetMachineId(workplace, serverSettings)
            };
        }

        /// <summary>
        /// A Client installation reports this machine's generated id. Other installation types
        /// report the id linked in the workplace's hub comms record.
        /// </summary>
        private string GetMachineId(Workplace workplace, ServerSettings serverSettings)
        {
            // The same installation type applies to every workplace in a request, so on HubClient
            // every certificate entry gets this machine's id.
            if (serverSettings.InstallationType == InstallationType.HubClient)
            {
                return machineGenerator.Generate();
            }

            HubComms hubComms = commsRepository.FindByWorkplace(workplace);
            // The linked id is returned as stored, without any check or regeneration.
            return hubComms.LinkedMachineId;
        }
    }
}
