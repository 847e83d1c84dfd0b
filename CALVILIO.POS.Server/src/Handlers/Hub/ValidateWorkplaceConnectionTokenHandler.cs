/*
 * Answers a site's request to validate its connection token. The workplace is looked up by token;
 * with no match an invalid result is returned, otherwise licence, client version and machine link
 * are checked in turn, each failure throwing a SyncException with its own error code. Only when
 * all three pass is a valid result built, carrying the workplace id, its name and its initial
 * data. That data is exported as XML for the workplace and then downgraded to the version the
 * client reported.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    /// <summary>
    /// Validates a site connection token and, when valid, returns the workplace identity and its
    /// initial data.
    /// </summary>
    public class ValidateWorkplaceConnectionTokenHandler : AutoCommitMessageHandler<ValidateWorkplaceConnectionTokenRequest>
    {
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IWorkplaceLicenseChecker licenseChecker;
        private readonly IHubCommsRepository hubCommsRepository;
        /// <summary>
        /// Builds the exporter for a workplace's initial data, keyed by workplace id and database
        /// language code.
        /// </summary>
        private readonly IDBExporterFactory factory;
        /// <summary>
        /// Rewrites exported XML so a client on an older version can read it.
        /// </summary>
        private readonly IDowngradeService downgradeService;

        public ValidateWorkplaceConnectionTokenHandler(IWorkplaceRepository workplaceRepository, IDBExporterFactory factory, IWorkplaceLicenseChecker licenseChecker, IHubCommsRepository hubCommsRepository, IDowngradeService downgradeService)
        {
            this.workplaceRepository = workplaceRepository;
            this.factory = factory;
            this.licenseChecker = licenseChecker;
            this.hubCommsRepository = hubCommsRepository;
            this.downgradeService = downgradeService;
        }

        protected override AbstractMessage Process(ValidateWorkplaceConnectionTokenRequest request)
        {
            // An unknown token returns an invalid result instead of throwing; the later checks
            // throw sync errors.
            var workplace = workplaceRepository.FindByConnectionToken(request.ConnectionToken);
            if (workplace == null)
            {
                return InvalidTokenResponse();
            }
            // The checks run as licence, client version, then machine link, so linking happens
            // only after the other two pass.
            AssertThereAreEnoughLicenses(workplace, request.LicenseType);
            // The version is checked after the licence, so an unlicensed client gets the licence
            // error even if its version is also incompatible.
            AssertVersionIsCompatible(request.Sender.ApplicationVersion);
            AssertWorkplaceCanBeLinkedToMachineId(workplace, request.Sender.MachineId);
            // The sender's version is passed on so that the initial data is downgraded to what
            // that client can read.
            return ValidTokenResponse(workplace, request.Sender.ApplicationVersion);
        }

        private void AssertVersionIsCompatible(string version)
        {
            // The compatibility rule is DownloadWorkplaceDataHandler's, so changing it there also
            // changes which clients pass this check.
            if (!DownloadWorkplaceDataHandler.VersionIsCompatible(version))
            {
                throw new SyncException(SyncErrorCode.IncompatibleVersion,
                                        Localize.Text(Res.Msg.MSG_INCOMPATIBLE_HUB_CLIENT_VERSION, version));
            }
        }

        private void AssertWorkplaceCanBeLinkedToMachineId(Workplace workplace, string machineId)
        {
            var comms = hubCommsRepository.FindByWorkplace(workplace);
            // A false result from TryLinkTo is reported with both the machine id already on the
            // link and the requesting one, so the site can see which machine holds the workplace.
            if (!comms.TryLinkTo(machineId))
            {
                throw new SyncException(SyncErrorCode.InvalidMachineId,
                                        Localize.Text(Res.Msg.MSG_THERE_IS_OTHER_MACHINE_LINKED_TO_THIS_WORKPLACE,
                                                      comms.LinkedMachineId, machineId));
            }
        }

        private void AssertThereAreEnoughLicenses(Workplace workplace, WorkplaceLicenseType licenseType)
        {
            // The licence type comes from the request, so the check judges what the client
            // declares for this workplace.
            if (!licenseChecker.CanConnect(workplace, licenseType))
            {
                throw new SyncException(SyncErrorCode.InvalidLicense,
                                        Localize.Text(Res.Msg.MSG_THERE_IS_NOT_ENOUGH_HUB_CLIENT_LICENSE));
            }
        }

        private ValidateWorkplaceConnectionTokenResponse ValidTokenResponse(Workplace workplace, string clientVersion)
        {
            // This is the only place IsValid is set to true, and it is reached only after all
            // three checks have returned without throwing.
            return new ValidateWorkplaceConnectionTokenResponse
            {
                Result = new ConnectionTokenValidationResultDTO
                {
                    IsValid = true,
                    WorkplaceId = workplace.Id,
                    WorkplaceName = workplace.Name,
                    XmlContent = GetInitialData(workplace, clientVersion)
                }
            };
        }

        /// <summary>
        /// Export and downgrade run on every valid call, so each successful validation produces a
        /// fresh export of the workplace's data.
        /// </summary>
        private string GetInitialData(Workplace workplace, string clientVersion)
        {
            // Initial data is exported in the workplace's database language and then downgraded to
            // the client's version.
            var xml = factory.CreateForInitialData(workplace.Id, workplace.DBLanguageCode).ExportToXml();
            return downgradeService.Downgrade(xml, clientVersion);
        }

        /// <summary>
        /// An invalid result carries id 0 and empty strings rather than nulls.
        /// </summary>
        private static ValidateWorkplaceConnectionTokenResponse InvalidTokenResponse()
        {
            return new ValidateWorkplaceConnectionTokenResponse
            {
                Result = new ConnectionTokenValidationResultDTO
                {
                    IsValid = false,
                    WorkplaceId = 0,
                    WorkplaceName = string.Empty,
                    XmlContent = string.Empty
                }
            };
        }
    }
}
