/*
 * Checks a login request and turns it into a session for either a web administration client or a
 * point-of-sale terminal. TryGetSession rebuilds the sender details with the request's default
 * language, then Create resolves the terminal and the user and branches on the machine type. Both
 * branches prefer the user's own language, audit the successful login and hand off to the session
 * factory. Failures return a null session with a localized message, except an unknown terminal id,
 * which throws. No audit entry is written when a previous session is being restored.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Security;
using CALVILIO.POS.Domain.Attendance;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Messaging;
using CALVILIO.POS.Infrastructure.System;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class LoginSesionHelper: ILoginSessionHelper
    {
        private readonly IPosRepository posRepository;
        private readonly ISessionDTOFactory factory;
        private readonly IAuditEventDAO auditory;
        private readonly IWebAdminRepository webAdminRepository;
        private readonly IPushNotificationService notificationService;
        private readonly IWorkingPeriodRepository workingPeriodRepository;
        private readonly IObjectPersister<ServerSettings> settingsStore;

        public LoginSesionHelper(IPosRepository posRepository, 
            ISessionDTOFactory factory, 
            IAuditEventDAO auditory, 
            IWebAdminRepository webAdminRepository,
            IPushNotificationService notificationService,
            IWorkingPeriodRepository workingPeriodRepository,
            IObjectPersister<ServerSettings> settingsStore)
        {
            this.posRepository = posRepository;
            this.factory = factory;
            this.auditory = auditory;
            this.webAdminRepository = webAdminRepository;
            this.notificationService = notificationService;
            this.workingPeriodRepository = workingPeriodRepository;
            this.settingsStore = settingsStore;
        }

        public SessionDTO TryGetSession(LoginParams @params, out string errorMessage)
        {
            // The incoming sender is replaced by a copy that keeps every field except
            // LanguageCode, which comes from DefaultLanguageCode; later steps write user and
            // terminal details into this copy.
            @params.Sender = new SenderDTO
            {
                ApplicationName = @params.Sender.ApplicationName,
                MachineId = @params.Sender.MachineId,
                MachineName = @params.Sender.MachineName,
                LanguageCode = @params.DefaultLanguageCode,
                MachineType = @params.Sender.MachineType,
                UserName = @params.Sender.UserName,
                UserId = @params.Sender.UserId,
                ApplicationVersion = @params.Sender.ApplicationVersion,
                PosId = @params.Sender.PosId,
                PosName = @params.Sender.PosName
            };
            return Create(@params, out errorMessage);
        }

        
        private SessionDTO Create(LoginParams @params, out string errorMessage)
        {
            // A terminal is looked up only when the sender names one, and a named but unknown
            // terminal throws a DomainException instead of returning an error message.
            var pos = @params.Sender.PosId != null ? posRepository.FindById(@params.Sender.PosId.Value) : null;
            
            if (@params.Sender.PosId != null)
            {
                if (pos == null)
                { 
                    throw new DomainException(Localize.Text(Res.Msg.MSG_POS_BY_ID_NOT_FOUND, @params.Sender.PosId.Value));
                }               
            }

            var user = @params.GetUser();
            // An unresolved user is audited as a failed login with the typed user name, unless a
            // session is being restored, and yields a null session.
            if (user == null)
            {
                DoAudit(@params.RestorePreviousSession,
                        Audit.Event(AuditEventType.Login_Failed, @params.Sender)
                                    .Text(Res.Msg.MSG_INVALID_USER_LOGIN, @params.UserName));

                errorMessage = Localize.Text(Res.Msg.MSG_LOGIN_ERROR_INVALID_USER);
                return null;
            }
            // Writing the resolved id and name into the sender makes the success audit entry name
            // the actual user, not the client-supplied values.
            @params.Sender.UserId = user.Id;
            @params.Sender.UserName = user.Name;
			
            // Every machine type other than WebAdmin takes the terminal path, which needs a
            // terminal.
            if(@params.Sender.MachineType != CALVILIO.POS.Bus.Common.DTOs.MachineType.WebAdmin)
            {
                return CreateForPos(@params.Sender, user, pos, @params.Sender.LanguageCode, @params.RestorePreviousSession, @params.NotificationToken, out errorMessage);
            }
            
            return CreateForWebAdmin(@params.Sender, user, @params.RestorePreviousSession, out errorMessage);

        }

        private SessionDTO CreateForWebAdmin(SenderDTO senderDetails, User user, bool restorePreviousSession, out string errorMessage)
        {
            // The web admin language comes from the stored web admin configuration, not from the
            // sender, and a non-empty user language overrides it.
            var languageCode = webAdminRepository.Get().LanguageCode;

            if (!string.IsNullOrEmpty(user.LanguageCode))
            {
                languageCode = user.LanguageCode;
            }

            DoAudit(restorePreviousSession,
                        Audit.Event(AuditEventType.Login_Success, senderDetails)
                                    .Text(Res.Msg.MSG_USER_LOGGED_IN, Audit.String(user)));
            
            errorMessage = string.Empty;
            return factory.CreateForWebAdmin(user, languageCode);
        }

        private SessionDTO CreateForPos(SenderDTO senderDetails, User user, PosBase pos, string defaultLanguageCode, bool restorePreviousSession, string notificationToken, out string errorMessage)
        {
            // A request without a terminal id reaches this point with a null terminal and is
            // rejected like a terminal outside the user's groups.
            if (pos == null || !user.IsValidForPosGroup(pos.Group.Id))
            {
                errorMessage = Localize.Text(Res.Msg.MSG_LOGIN_ERROR_INVALID_POS_GROUP);
                return null;
            }

            // With attendance enabled, a user without the Pos_LoginWithoutClockIn permission needs
            // a current working period at the terminal's workplace. An empty Maybe rejects the
            // login before the sender is changed or a token is registered.
            var settings = settingsStore.Load();
            if (settings.EnableAttendanceModule)
            {
                if (!user.Profile.GetPermissions().Contains(Permission.Pos_LoginWithoutClockIn))
                {
                    if (workingPeriodRepository.GetCurrentBy(user, pos.Workplace) == Maybe<WorkingPeriod>.Empty)
                    {
                        errorMessage = Localize.Text(Res.Msg.MSG_LOGIN_ERROR_MISSING_CLOCK_IN);
                        return null;
                    }
                }
            }

            // The terminal's own id and name overwrite the sender's, so the audit entry records
            // the resolved terminal.
            senderDetails.PosId = pos.Id;
            senderDetails.PosName = pos.Name;
            // The request's default language is used unless the user has a non-empty one; for
            // example, default "es" with user "en" gives "en", and with an empty user language
            // gives "es".
            var languageCode = defaultLanguageCode;
			
                       
            if (!string.IsNullOrEmpty(user.LanguageCode))
            {
                languageCode = user.LanguageCode;
            }
			
			if (!string.IsNullOrEmpty(notificationToken))
            {
                // The push token is registered for the user before the audit entry, and a null or
                // empty token skips registration.
                notificationService.Register(notificationToken, user.Id);
            }

            DoAudit(restorePreviousSession,
                        Audit.Event(AuditEventType.Login_Success, senderDetails)
                                    .Text(Res.Msg.MSG_USER_LOGGED_IN, Audit.String(user)));

            errorMessage = string.Empty;
            return factory.CreateForPos(pos, user, languageCode);
        }

        /// <summary>
        /// When a session is being restored, neither success nor failure events are written to the
        /// audit log.
        /// </summary>
        private void DoAudit(bool restorePreviousSession, AuditEventDTO @event)
        {
            if (!restorePreviousSession)
            {
                auditory.Register(@event);
            }
        }
    }
}
