/*
 * Carries the inputs for Cancellation.Create: origin POS, user, business day, creation date,
 * cancellation type and free-text reason. It also holds the callbacks that save the cancellation
 * and submit a cancelled sales order to an external info service. Both callbacks default to
 * no-ops, and Create reads them through the SaveCancellation and
 * SubmitSalesOrderToDocumentExternalInfoService properties.
 */
using System;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Documents
{
    public class CreateCancellationParams
    {
        private readonly string reason;
        private readonly DateTime creationDate;
        private readonly CancellationType type;
        private readonly User user;
        private readonly PosBase originPos;
        private readonly DateTime businessDay;
        private Action<Cancellation> saveCancellation;
        private Action<Ordering.SalesOrder> submitSalesOrderToDocumenExternalInfoService;

        public CreateCancellationParams(PosBase originPos, User user, DateTime businessDay, DateTime creationDate, CancellationType type, string reason)
        {
            Check.Require(originPos != null, "El TPV de origen no puede ser nulo");
            Check.Require(user != null, "El usuario no puede ser nulo");
            // An empty reason is allowed; only null is rejected.
            Check.Require(reason != null, "La razón no puede ser nula");

            this.originPos = originPos;
            this.user = user;
            this.creationDate = creationDate;
            this.type = type;
            this.reason = reason;
            this.businessDay = businessDay;

            // The no-op defaults let Create invoke both callbacks even when no setter was called.
            saveCancellation = x => { };
            submitSalesOrderToDocumenExternalInfoService = x => { };
        }

        /// <summary>
        /// Combines the type's description with the free text. For example, with description D and
        /// reason "late" the result is "D: late"; an empty reason yields D alone. Cancellation
        /// stores this combined text, not the raw reason.
        /// </summary>
        public string Reason
        {
            get
            {
                var text = type.GetDescription();

                if (!string.IsNullOrEmpty(reason))
                    text += $": {reason}";

                return text;
            }
        }

        public CreateCancellationParams SaveUsing(Action<Cancellation> save)
        {
            saveCancellation = save;
            return this;
        }

        public CreateCancellationParams SubmitSalesOrderToDocumenExternalInfoServiceUsing(Action<Ordering.SalesOrder> submitSalesOrderToDocumenExternalInfoService)
        {
            Check.Require(submitSalesOrderToDocumenExternalInfoService != null, "El delegado para enviar el pedido a servicios externos no puede ser nulo");

            this.submitSalesOrderToDocumenExternalInfoService = submitSalesOrderToDocumenExternalInfoService;
            return this;
        }

        public Action<Ordering.SalesOrder> SubmitSalesOrderToDocumentExternalInfoService
        {
            get { return submitSalesOrderToDocumenExternalInfoService; }
        }

        public DateTime CreationDate
        {
            get { return creationDate; }
        }

        public User User
        {
            get { return user; }
        }

        public PosBase OriginPos
        {
            get { return originPos; }
        }

        public DateTime BusinessDay
        {
            get { return businessDay; }
        }

        public Action<Cancellation> SaveCancellation
        {
            get { return saveCancellation; }
        }
    }
}
