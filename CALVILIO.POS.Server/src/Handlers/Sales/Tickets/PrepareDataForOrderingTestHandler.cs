/*
 * Wipes the sales document, ticket, cash and close-out tables in one serializable transaction and
 * replies with an empty response. It first refuses to run when the Invoice table holds more than
 * 20 rows.
 */
using System;
using System.Data;
using CALVILIO.POS.Bus;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Tickets
{
    public partial class PrepareDataForOrderingTestHandler : AbstractMessageHandler<PrepareDataForOrderingTestRequest>
    {
        public override AbstractMessage Handle(PrepareDataForOrderingTestRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction(IsolationLevel.Serializable))
            {
                CheckIfDataCanBeDeleted();

                DeleteAll<DeliveryNote>();
                DeleteAll<Cancellation>();
                DeleteAll<DeliveryNote>();
                DeleteAll<Invoice>();
                DeleteAll<Ticket>();
                DeleteAll<CashTransaction>();
                DeleteAll<PosCloseOut>();

                tx.Commit();
            }
            
            return new PrepareDataForOrderingTestResponse();
        }

        private static void DeleteAll<T>()
        {
            // Issues an HQL delete over the entity named by the type's short class name, so every
            // row of that entity is removed.
            UnitOfWork.CurrentSession.Delete("from " + typeof(T).Name);
        }

        private void CheckIfDataCanBeDeleted()
        {
            // Counts invoices through raw SQL. With 21 or more rows the exception below aborts
            // before any delete runs; with 20 or fewer the wipe continues.
            var invoices = (int)UnitOfWork.CurrentSession.CreateSQLQuery("select count(Id) from Invoice").UniqueResult();
            if (invoices>20)
            {
                throw new ApplicationException("No se puede borrar una base de datos real");
            }
        }
    }
}
