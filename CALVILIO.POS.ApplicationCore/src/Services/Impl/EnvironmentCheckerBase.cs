/*
 * Runs client startup checks and reports each failure as a warning message box instead of
 * throwing. CheckServerState first checks that the configured bus URL parses. It then asks the
 * server for its state and checks liveness and the local POS settings against it, passing the
 * server's UTC time to the subclass only when every check passes. CheckContainerConfiguration
 * resolves each type the subclass lists through the service locator. Subclasses supply device
 * start-up, clock setting and that type list, and may add server-state checks through
 * AssertStateIsValidForCustomApplication.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using log4net;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Windows.Forms;
using CALVILIO.POS.Common;
using CALVILIO.Common.ExceptionHandling;
using CALVILIO.POS.Common.Exceptions;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public abstract class EnvironmentCheckerBase : IEnvironmentChecker
    {
        readonly ILog logger;
        readonly IMessageBoxProvider messageBox;
        readonly IServiceLocator serviceLocator;

        #region Abstract Members

        protected abstract void SetUTCTime(DateTime utcTime);
        public abstract bool InitializeDevices();
        protected abstract IEnumerable<Type> GetTypesToCheckConfiguration();

        #endregion

        #region Protected Properties

        protected ILog Logger
        {
            get { return logger; }
        }

        protected IServiceLocator ServiceLocator
        {
            get { return serviceLocator; }
        }

        #endregion

        #region Constructor

        protected EnvironmentCheckerBase(IMessageBoxProvider messageBox, IServiceLocator serviceLocator)
        {
            // GetType() here gives the concrete subclass, so log entries are named after the
            // derived checker.
            logger = LogManager.GetLogger(GetType());
            this.serviceLocator = serviceLocator;
            this.messageBox = messageBox;
        }

        #endregion

        #region Public Members

        public bool CheckServerState()
        {
            // This stays false whenever an exception is handled, since the handlers only report
            // and log.
            bool ok = false;

            // The && means the server is never contacted when the URL is invalid. Communication
            // failures get their own warning, and any other exception gets the unexpected-error
            // message.
            Try.To(() => { ok = VerifyServerUrl() && VerifyServerState(); },
                And.On<CommunicationException>().Do(HandleCommunicationError)
                   .On<Exception>().Do(HandleUnexpectedError));

            return ok;
        }

        #endregion

        #region Protected Members

        protected void ReportOnUIThread(string message, string caption, MessageBoxIcon icon)
        {
            // The message box is shown through UIThreadChecker, so checks running on a worker
            // thread can still report.
            UIThreadChecker.Invoke(() => messageBox.Show(message, caption, icon));
        }

        #endregion

        #region Private Members

        bool VerifyServerUrl()
        {
            var settings = serviceLocator.Resolve<IObjectPersister<PosSettings>>().Load();
            try
            {
                // The Uri constructor throws on a null, relative or malformed string, and the bare
                // catch turns any of those into a warning and false.
                new Uri(settings.PosBusUrl);
                return true;
            }
            catch
            {
                ReportOnUIThread(
                    Localize.Text(Res.Msg.MSG_INVALID_SERVER_CONNECTION_PARAMETERS),
                    Localize.Text(Res.Common.ERROR),
                    MessageBoxIcon.Warning);
                return false;
            }
        }

        bool VerifyServerState()
        {
            var factory = serviceLocator.Resolve<IMessageFactory>();
            var request = factory.Create<GetServerStateRequest>();
            var response = serviceLocator.Resolve<IBus>().Process(request).As<GetServerStateResponse>();

            // Liveness is checked before the POS checks, and && stops at the first failing Assert,
            // so at most one warning is shown per check.
            var OK = AssertServerStateIsValid(response) && AssertStateIsValidForApplication(response.State);
                
            if (OK)
            {
                // The local clock is set from the server only after every assertion has passed.
                SetUTCTime(response.State.UTCTime);
            }

            return OK;
        }


        void HandleCommunicationError(Exception ex)
        {
            ReportOnUIThread(ex.Message, Localize.Text(Res.Common.ERROR), MessageBoxIcon.Warning);
            logger.Error("Error al conectar con el servidor", ex);
        }

        void HandleUnexpectedError(Exception ex)
        {
            ReportOnUIThread(Localize.Text(Res.Msg.MSG_UNEXPECTED_ENVIRONMENT_ERROR, ex.Message), Localize.Text(Res.Common.ERROR), MessageBoxIcon.Warning);
            logger.Fatal("Error al comprobar el entorno", ex);
        }

        public virtual bool CheckContainerConfiguration()
        {
            try
            {
                // An exception from any resolution, or from producing the type list, lands in the
                // catch. Resolutions already made are not undone.
                foreach (Type typeToResolve in GetTypesToCheckConfiguration())
                {
                    // Each resolution runs on the UI thread and is waited for, so true is returned
                    // only after every resolution has run.
                    UIThreadChecker.Invoke(() => serviceLocator.Resolve(typeToResolve));
                }
                return true;
            }
            catch (Exception e)
            {
                ReportOnUIThread(
                    Localize.Text(Res.Msg.MSG_COULD_NOT_LOAD_REQUIRED_COMPONENTS),
                    Localize.Text(Res.Common.ERROR),
                    MessageBoxIcon.Warning);

                logger.Fatal("Error al comprobar el entorno", e);

                return false;
            }
        }

        bool AssertServerStateIsValid(GetServerStateResponse response)
        {
            return Assert(response.State.IsAlive, Localize.Text(Res.Msg.MSG_INTERNAL_SERVER_ERROR, response.State.ErrorMessage));
        }

        internal protected bool AssertStateIsValidForApplication(ServerStateDTO status)
        {
            // A PosId of -1 is treated as unconfigured. For example, with PosId 3 and server
            // PosIds [1, 2], the second assertion fails with a message naming 3, and the user and
            // company counts are not checked.
            int posId = serviceLocator.Resolve<IObjectPersister<PosSettings>>().Load().PosId;

            return Assert(posId != -1, Localize.Text(Res.Msg.MSG_POS_MUST_BE_CONFIGURED)) &&
                   Assert(status.PosIds.Contains(posId), Localize.Text(Res.Msg.MSG_POS_MUST_EXIST, posId)) &&
                   Assert(status.UserCount > 0, Localize.Text(Res.Msg.MSG_USERS_MUST_EXIST)) &&
                   Assert(status.CompanyCount > 0, Localize.Text(Res.Msg.MSG_COMPANY_MUST_EXIST)) &&
                   AssertStateIsValidForCustomApplication(status);
        }

        /// <summary>
        /// By default there are no extra checks. An override runs last, after all the built-in
        /// assertions have passed.
        /// </summary>
        public virtual bool AssertStateIsValidForCustomApplication(ServerStateDTO status)
        {
            return true;
        }

        protected bool Assert(bool condition, string errorMessage)
        {
            // Returning the condition lets assertions be chained with && so the first failure both
            // reports and stops the chain.
            if (!condition)
            {
                ReportOnUIThread(errorMessage, Localize.Text(Res.Common.ERROR), MessageBoxIcon.Warning);
            }

            return condition;
        }

        #endregion
    }
}
