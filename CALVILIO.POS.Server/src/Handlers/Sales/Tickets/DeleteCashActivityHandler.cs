/*
 * Deletes cash activity recorded before a given business day and records an audit event for the
 * deletion. Unlike the auto-commit handlers, it overrides Handle and opens its own transaction, so
 * the deletion and the audit entry are committed together. Requests under a demo license are
 * refused before any data is touched.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Tickets {

    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Common.Exceptions;
    using CALVILIO.POS.Common.Licensing;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Services;
    using CALVILIO.POS.Licensing;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using CALVILIO.Stack.Persistence;


    public class DeleteCashActivityHandler : AbstractMessageHandler<DeleteCashActivityRequest> {

        private readonly IAuditEventDAO auditory;

        private readonly ICashActivityDAO dao;

        private readonly LicenseContainer container;

        public DeleteCashActivityHandler(IAuditEventDAO auditory, ICashActivityDAO dao, LicenseContainer container) {
            this.auditory = auditory;
            this.dao = dao;
            this.container = container;
        }

        public override AbstractMessage Handle(DeleteCashActivityRequest message) {
            // The license check sits outside the transaction, so a refused request never opens
            // one.
            if (this.container.LicenseType == LicenseType.Demo) {
                throw new LicenseException(Localize.Text(Res.Msg.MSG_OPERATION_CANNOT_BE_EXECUTED_FOR_DEMO_LICENSE), LicenseErrorType.AbortOperation);
            }

            // Commit is the last step, so if the delete or the audit registration throws, neither
            // change is committed.
            using (IGenericTransaction session = UnitOfWork.Current.BeginTransaction()) {
                this.dao.DeleteBefore(message.BeforeBusinessDay);

                // The audit text carries the cutoff business day formatted as day/month/year.
                this.auditory.Register(Audit
                    .Event(AuditEventType.Management_DeleteCashActivity, message)
                    .Text(Res.Msg.MSG_TICKETS_AND_MOVEMENTS_DELETED, message.BeforeBusinessDay.ToString("dd/MM/yyyy")));

                session.Commit();
                return new DeleteCashActivityResponse();
            }
        }
    }
}
