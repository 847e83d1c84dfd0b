/*
 * Serves a hub client's request for its workplace data. The workplace is found by connection token
 * and must have communications enabled. Then, in one transaction, the hub comms record is linked
 * to the sender's machine, the license and client version are checked, the update flag is decided,
 * ticket notifications are gathered, and any pending data is downgraded to the client's version. A
 * rejected license or version records the abort and returns a response with no data. A downgrade
 * failure is recorded and committed before its exception propagates.
 */
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using System;
using System.Linq;
using CALVILIO.POS.Common.Hub;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class DownloadWorkplaceDataHandler : AbstractMessageHandler<DownloadWorkplaceDataRequest>
    {
        private const string MINIMUM_COMPATIBLE_VERSION = "6.8.3";

        /// <summary>
        /// Accepted besides the minimum, so a sender reporting exactly "0.0.0" passes
        /// VersionIsCompatible even though it is below the minimum.
        /// </summary>
        private const string DEVELOP_VERSION = "0.0.0";

        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IDiscardTicketNotifications ticketNotifications;
        private readonly IHubCommsRepository hubCommsRepository;
        private readonly IWorkplaceUpdateRepository updateRepository;
        private readonly ISystemEnvironment systemEnvironment;
        private readonly IWorkplaceLicenseChecker licenseChecker;
        private readonly IDowngradeService downgradeService;
        private readonly ISystemEnvironment environment;

        public DownloadWorkplaceDataHandler(IWorkplaceRepository workplaceRepository,
            IHubCommsRepository hubCommsRepository, ISystemEnvironment systemEnvironment,
            IWorkplaceLicenseChecker licenseChecker, IDiscardTicketNotifications ticketNotifications,
            IDowngradeService downgradeService, IWorkplaceUpdateRepository updateRepository,
            ISystemEnvironment environment)
        {
            this.workplaceRepository = workplaceRepository;
            this.hubCommsRepository = hubCommsRepository;
            this.systemEnvironment = systemEnvironment;
            this.licenseChecker = licenseChecker;
            this.ticketNotifications = ticketNotifications;
            this.downgradeService = downgradeService;
            this.updateRepository = updateRepository;
            this.environment = environment;
        }

        public override AbstractMessage Handle(DownloadWorkplaceDataRequest request)
        {
            // The token lookup and the communications check run before any transaction is opened,
            // so these two failures write nothing to the hub comms record.
            var workplace = workplaceRepository.FindByConnectionToken(request.ConnectionToken);
            if (workplace == null)
            {
                throw new SyncException(SyncErrorCode.InvalidConnectionToken, Localize.Text(Res.Msg.MSG_INVALID_CONNECTION_TOKEN));
            }

            if (!workplace.EnableCommunications)
            {
                throw new SyncException(SyncErrorCode.CommunicationsDisabled, Localize.Text(Res.Msg.MSG_WORKPLACE_COMMUNICATIONS_DISABLED));
            }

            // Evaluated before the transaction but acted on only after the machine link, so a
            // machine mismatch is reported ahead of a license problem.
            bool workplaceIsLicensedOrCanBeLicense = licenseChecker.CanConnect(workplace, request.LicenseType);

            using (var tx = UnitOfWork.CurrentSession.BeginTransaction())
            {
                var hubComms = hubCommsRepository.FindByWorkplace(workplace);
                // False means another machine is already linked to this workplace; the exception
                // leaves the transaction uncommitted, and the message names both machine ids.
                var linked = hubComms.TryLinkTo(request.Sender.MachineId);

                if (!linked)
                {
                    throw new SyncException(SyncErrorCode.InvalidMachineId, Localize.Text(Res.Msg.MSG_THERE_IS_OTHER_MACHINE_LINKED_TO_THIS_WORKPLACE, hubComms.LinkedMachineId, request.Sender.MachineId));
                }

                if (!workplaceIsLicensedOrCanBeLicense)
                {
                    // The abort is stored on the hub comms and passed on as a SyncError; the
                    // returned response carries no Data.
                    this.RegisterFailure(hubComms, SyncErrorCode.InvalidLicense, Localize.Text(Res.Msg.MSG_THERE_IS_NOT_ENOUGH_HUB_CLIENT_LICENSE));
                    return new DownloadWorkplaceDataResponse();
                }

                // Checked only after the license, so an unlicensed client that is also outdated is
                // reported as a license failure.
                if (!VersionIsCompatible(request.Sender.ApplicationVersion))
                {
                    this.RegisterFailure(hubComms, SyncErrorCode.IncompatibleVersion, Localize.Text(Res.Msg.MSG_INCOMPATIBLE_VERSION, request.Sender.ApplicationVersion));
                    return new DownloadWorkplaceDataResponse();
                }

                // ShouldUpdate can call AlreadyUpdated and UpdateSent on the workplace update
                // record, so it runs inside this transaction and before either response branch is
                // built.
                var applyUpdate = this.ShouldUpdate(workplace, request);

                // Notifications are extracted once, after LastDownloadedNotification, and
                // materialized so that both the data branch and the fallback branch share the same
                // array.
                var notifications = ticketNotifications.Extract(workplace.Id, request.LastDownloadedNotification).ToArray();
                // Convert runs only when pending data exists. Otherwise GetValueOr supplies a
                // response with empty Id and XmlContent and the server's own ApplicationVersion.
                var response = hubComms.RetrievePendingData(request.ClientVersion)
                                       .Convert(data =>
                                       {
                                           try
                                           {
                                               // The stored Id and Version are returned unchanged;
                                               // only the XML content passes through
                                               // downgradeService with the client's version.
                                               return new DownloadWorkplaceDataResponse
                                               {
                                                   Data = new HubDataDTO
                                                   {
                                                       Id = data.Id,
                                                       XmlContent = downgradeService.Downgrade(data.XmlContent, request.ClientVersion),
                                                       Version = data.Version,
                                                       Notifications = notifications,
                                                       ApplyUpdate = applyUpdate
                                                   }
                                               };
                                           }
                                           catch (SyncException e)
                                           {
                                               // Records the failure against this data id and
                                               // commits it before rethrowing, because the rethrow
                                               // bypasses the commit below and the record would
                                               // otherwise stay uncommitted.
                                               hubComms.DownloadFailure(data.Id, e.Message);
                                               tx.Commit();
                                               throw;
                                           }
                                       })
                                       .GetValueOr(new DownloadWorkplaceDataResponse
                                       {
                                           Data = new HubDataDTO
                                           {
                                               Id = "",
                                               XmlContent = "",
                                               Version = systemEnvironment.ApplicationVersion,
                                               Notifications = notifications,
                                               ApplyUpdate = applyUpdate
                                           }
                                       });

                // Commits the machine link and any update status changes together with the
                // returned data.
                tx.Commit();
                return response;
            }
        }

        /// <summary>
        /// Compares as System.Version, so components compare numerically. "6.10.0" passes because
        /// 10 &gt; 8. "6.8" fails because its missing build counts as -1, which is below 3. Null or
        /// non-numeric text makes the Version constructor throw instead of returning false.
        /// </summary>
        public static bool VersionIsCompatible(string version)
        {
            var minimumVersion = new Version(MINIMUM_COMPATIBLE_VERSION);
            var currentVersion = new Version(version);
            var developVersion = new Version(DEVELOP_VERSION);
            return currentVersion >= minimumVersion || currentVersion == developVersion;
        }

        private bool ShouldUpdate(Domain.Restaurant.Workplace workplace, DownloadWorkplaceDataRequest request)
        {
            var workplaceUpdate = updateRepository.FindByWorkplace(workplace);

            // The explicit ClientVersion wins. When it is null or empty, the sender's
            // ApplicationVersion is used: ClientVersion "" and sender "7.1.0" give "7.1.0".
            var versionNumber = string.IsNullOrEmpty(request.ClientVersion) ? request.Sender.ApplicationVersion : request.ClientVersion;
            // Plain string equality with the server version, so "7.1" and "7.1.0" do not match.
            if (versionNumber == environment.ApplicationVersion)
            {
                workplaceUpdate.AlreadyUpdated();
            }

            // Each download while Status is not Ok calls UpdateSent and returns true again, so the
            // flag repeats until the status reaches Ok.
            var applyUpdate = workplaceUpdate.Status != WorkplaceUpdateStatus.Ok;
            if (applyUpdate)
            {
                workplaceUpdate.UpdateSent();
            }

            return applyUpdate;
        }

        /// <summary>
        /// Stores the abort message on the hub comms, then hands the same code and message to
        /// FailWith as a SyncError.
        /// </summary>
        private void RegisterFailure(HubComms hubComms, SyncErrorCode errorCode, string errorMessage)
        {
            hubComms.DownloadAbortedByServer(errorMessage);
            this.FailWith<SyncError>(x =>
                                     {
                                         x.Code = errorCode;
                                         x.Message = errorMessage;
                                     });
        }
    }
}
