/*
 * Accepts one data message uploaded by a workplace client and applies it in its own transaction.
 * Handle resolves the message version and wraps the message as HubData. CanProcessData then
 * authenticates the connection token, checks that communications are enabled, links the sender's
 * machine, checks the license and discards message ids already applied. TryProcess picks the
 * processor for the message type, upgrades the DataSet from the resolved version and applies it.
 * In the same transaction it records success and the last message id. Rejections and processing
 * errors go through RegisterFailure, which records the failure on the comms record in a fresh
 * transaction and calls FailWith with a SyncError.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.DTOs;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Hub;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Hub;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using log4net;
using NHibernate;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class UploadWorkplaceDataHandler : AbstractMessageHandler<UploadWorkplaceDataRequest>
    {
        private readonly ILog log;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IHubCommsRepository hubCommsRepository;
        /// <summary>
        /// All known upload processors. TryProcess uses the single one whose CanProcess accepts the
        /// message type.
        /// </summary>
        private readonly IUploadMessageProcessor[] processors;
        private readonly IWorkplaceLicenseChecker licenseChecker;
        private readonly IUpgradeService upgradeService;
        private readonly ITelemetry telemetry;

        public UploadWorkplaceDataHandler(IWorkplaceRepository workplaceRepository, IHubCommsRepository hubCommsRepository, IUploadMessageProcessor[] processors, ILog log, IWorkplaceLicenseChecker licenseChecker, IUpgradeService upgradeService, ITelemetry telemetry)
        {
            this.workplaceRepository = workplaceRepository;
            this.hubCommsRepository = hubCommsRepository;
            this.processors = processors;
            this.log = log;
            this.licenseChecker = licenseChecker;
            this.upgradeService = upgradeService;
            this.telemetry = telemetry;
        }

        /// <summary>
        /// This class overrides Handle on AbstractMessageHandler directly, so its transactions are
        /// opened and committed in TryProcess and RegisterFailure. The returned response is always
        /// empty. Failures surface through RegisterFailure, while a thrown SyncException propagates
        /// to the caller.
        /// </summary>
        public override AbstractMessage Handle(UploadWorkplaceDataRequest request)
        {
            Workplace workplace;
            HubComms comms;
            // An empty or null message version falls back to the sender's application version.
            var version = string.IsNullOrEmpty(request.Message.Version) ? request.Sender.ApplicationVersion : request.Message.Version;
            // HubData holds the message id as a string, the resolved version and the raw XML. The
            // same object is passed to both the success and failure records.
            var hubData = new HubData(request.Message.Id.ToString(), version, request.Message.XmlContent);
            // A false result means any failure was already registered or a duplicate was
            // discarded, so nothing more is processed.
            if (!CanProcessData(request, hubData, out workplace, out comms))
            {
                return new UploadWorkplaceDataResponse();
            }
            string errorMessage;
            if (!TryProcess(comms, request.Message, hubData, workplace, out errorMessage))
            {
                RegisterFailure(comms, hubData, SyncErrorCode.ProcessUploadedDataError, errorMessage);
            }
            return new UploadWorkplaceDataResponse();
        }

        private bool CanProcessData(UploadWorkplaceDataRequest request, HubData hubData, out Workplace workplace, out HubComms comms)
        {
            // The checks run in a fixed order: token, which throws; communications disabled, which
            // is a registered failure; machine link, which throws; license, which is a registered
            // failure; and duplicate id, which is only logged.
            workplace = workplaceRepository.FindByConnectionToken(request.ConnectionToken);
            if (workplace == null)
            {
                throw new SyncException(SyncErrorCode.InvalidConnectionToken, Localize.Text(Res.Msg.MSG_INVALID_CONNECTION_TOKEN));
            }

            // Comms is fetched before the enabled check because RegisterFailure needs it.
            comms = hubCommsRepository.FindByWorkplace(workplace);
            if (!workplace.EnableCommunications)
            {
                RegisterFailure(comms, hubData, SyncErrorCode.CommunicationsDisabled, Localize.Text(Res.Msg.MSG_WORKPLACE_COMMUNICATIONS_DISABLED));
                return false;
            }

            // This fails when the comms record is already linked to a different machine, and the
            // message names both machine ids.
            if (!comms.TryLinkTo(request.Sender.MachineId))
            {
                throw new SyncException(SyncErrorCode.InvalidMachineId, Localize.Text(Res.Msg.MSG_THERE_IS_OTHER_MACHINE_LINKED_TO_THIS_WORKPLACE, comms.LinkedMachineId, request.Sender.MachineId));
            }

            if (!licenseChecker.CanConnect(workplace, request.LicenseType))
            {
                RegisterFailure(comms, hubData, SyncErrorCode.InvalidLicense, Localize.Text(Res.Msg.MSG_THERE_IS_NOT_ENOUGH_HUB_CLIENT_LICENSE));
                return false;
            }

            // For example, with LastUploadedMessageId 41, messages 41 and lower are discarded and
            // 42 goes ahead. Ids are expected to rise for each workplace.
            if (workplace.LastUploadedMessageId >= request.Message.Id)
            {
                // The data has been duplicated because there were connection problems.
                // Discard the new one.
                log.InfoFormat("Descartando mensaje {1}/{0} del local {2} porque ya ha sido procesado previamente", request.Message.Type, request.Message.Id, comms.Workplace.Name);
                return false;
            }
            return true;
        }

        private bool TryProcess(HubComms comms, UploadMessageDTO message, HubData hubData, Workplace workplace, out string errorMessage)
        {
            errorMessage = string.Empty;
            // Times the processor lookup, upgrade, processing and commit. The total is reported to
            // telemetry only on success.
            var sw = System.Diagnostics.Stopwatch.StartNew();
            using (var tx = UnitOfWork.CurrentSession.BeginTransaction())
            {
                try
                {
                    // If two processors accept the same type, SingleOrDefault throws. The catch
                    // below handles that throw like any other processing error.
                    var processor = processors.SingleOrDefault(x => x.CanProcess(message.Type));
                    // An unknown type is only warned about. The message is still marked successful
                    // and LastUploadedMessageId still advances, so a resend of the same id is
                    // discarded as a duplicate.
                    if (processor == null)
                    {
                        log.WarnFormat("Se descartará el mensaje {0}/{1} del local {2} porque no es conoce forma de procesarlo", message.Id, message.Type, comms.Workplace.Name);
                    }
                    else
                    {
                        log.DebugFormat("Procesando mensaje: {0}/{1} de {2}", message.Id, message.Type, comms.Workplace.Name);
                        // The XML is converted to a DataSet first, then passed through the upgrade
                        // service with the resolved version and message type.
                        var ds = upgradeService.Upgrade(hubData.Version, message.Type, message.XmlContent.ToDataSet());
                        processor.Process(comms.Workplace, ds);
                    }
                    // The success record and the new LastUploadedMessageId share the transaction
                    // of the processed data, so they commit or roll back together.
                    comms.UploadSuccess(hubData);
                    workplace.LastUploadedMessageId = message.Id;
                    tx.Commit();
                    telemetry.HubMessage(message, sw.ElapsedMilliseconds);
                    return true;
                }
                catch (Exception e)
                {
                    // Transient SQL errors are rethrown instead of becoming a recorded failure.
                    // The using block disposes the uncommitted transaction.
                    if (e.IsSqlTransientError())
                    {
                        throw;
                    }
                    log.Error("Error al procesar mensaje {0} de {1}".F(message.Type, comms.Workplace.Name), e);
                    errorMessage = e.Message;
                    // Rolling back undoes the processed data, the success record and the
                    // LastUploadedMessageId change, so the id stays unconsumed. Handle then calls
                    // RegisterFailure with errorMessage.
                    tx.Rollback();
                    telemetry.HubMessageError(message, e);
                    return false;
                }
            }
        }

        private void RegisterFailure(HubComms comms, HubData hubData, SyncErrorCode errorCode, string errorMessage)
        {
            // Clear drops the session's cached entities and pending changes, such as objects left
            // from a rolled-back attempt. Refresh with LockMode.Upgrade then reloads comms from
            // the database under a row lock, so the failure is written onto stored state.
            UnitOfWork.CurrentSession.Clear();
            UnitOfWork.CurrentSession.Refresh(comms, LockMode.Upgrade);
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                comms.UploadFailure(hubData, errorMessage);
                // FailWith is given a SyncError carrying the code and message before the
                // transaction commits.
                FailWith<SyncError>(x =>
                {
                    x.Code = errorCode;
                    x.Message = errorMessage;
                });
                tx.Commit();
            }
        }
    }
}
