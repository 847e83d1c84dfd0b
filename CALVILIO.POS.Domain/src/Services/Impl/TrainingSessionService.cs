/*
 * Closes and reports training sessions for a POS that is open for the day and not a slave. It
 * gathers payment and document account entries from sales orders, delivery notes and invoices
 * between the POS open date and now. CloseSession saves the session only if any document quantity
 * was recorded, then builds a report preview, may print it and raises a completion event. It
 * always deletes the training activity and undoes its cash effect afterwards. The public
 * BuildReport builds the same summary without saving or deleting anything.
 */
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Accounting;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Domain.Services.Impl
{
    public class TrainingSessionService : ITrainingSessionService
    {
        private readonly ITrainingSessionDAO dao;
        private readonly ICompanyRepository companyRepository;
        private readonly ITrainingSessionRepository repository;
        private readonly IAccountingReportPrintingService printingService;

        public TrainingSessionService(ITrainingSessionDAO dao, ICompanyRepository companyRepository, ITrainingSessionRepository repository, IAccountingReportPrintingService printingService)
        {
            this.dao = dao;
            this.companyRepository = companyRepository;
            this.repository = repository;
            this.printingService = printingService;
        }

        /// <summary>
        /// The session is added to the repository before its preview is made and stored with
        /// SetPreview. Printing happens only when the POS prints the total balance on close day and
        /// the close is not forced.
        /// </summary>
        public void CloseSession(PosBase pos, bool isForced)
        {
            Check.Require(pos.IsDayOpened, "El día del tpv debería estar abierto");
            Check.Require(!pos.IsSlave, "El tpv no puede ser esclavo");

            var session = BuildSummaryWithoutPreview(pos);
            // If the document quantities sum to zero, nothing is saved, printed or raised, but the
            // activity is still deleted below.
            if(session.Documents.Sum(x => x.Quantity) > 0)
            {
                repository.Add(session);
                var report = BuildReport(pos, session);
                var preview = printingService.GetTrainingSessionPreview(report);
                session.SetPreview(preview);
                if (pos.PrintTotalBalanceOnCloseDay && !isForced)
                {
                    printingService.PrintPreview(pos.BasicInvoiceOptions.PrinterName, preview);
                }
                DomainEvents.Raise(new TrainingSessionCompletedEvent(session));
            }

            DeleteActivity(session);
        }

        /// <summary>
        /// Builds a fresh summary up to the current moment. It does not store a session or delete
        /// activity, so repeated calls reflect whatever has been recorded since the open date.
        /// </summary>
        public TrainingSessionReport BuildReport(PosBase pos)
        {
            Check.Require(!pos.IsSlave, "El tpv no puede ser esclavo");
            var trainingSession = BuildSummaryWithoutPreview(pos);
            return BuildReport(pos, trainingSession);
        }
        
        /// <summary>
        /// Deletes the POS training activity through the DAO. If the POS allows cash transactions,
        /// it then applies the negated sum of cash payments: cash payments of 20 and 15.50 give
        /// ApplyCashTransaction(-35.50). Finally it flushes the current unit of work so these
        /// changes are written.
        /// </summary>
        private void DeleteActivity(TrainingSession session)
        {
            dao.DeleteActivity(session.Pos);
            if (session.Pos.AllowCashTransactions)
            {
                session.Pos.ApplyCashTransaction(-session.Payments.Where(x => x.IsCash).Sum(x => x.Amount));
            }
            UnitOfWork.Current.Flush();
        }

        private TrainingSession BuildSummaryWithoutPreview(PosBase pos)
        {
            Check.Require(pos.IsDayOpened, "El día del tpv debería estar abierto");
            Check.Require(!pos.IsSlave, "El tpv no puede ser esclavo");
            // The IsDayOpened check above is what makes reading OpenDate.Value meaningful. The end
            // time is truncated to whole seconds.
            var from = pos.OpenDate.Value;
            var to = SystemTime.NowTruncToSeconds.Invoke();
            var session = new TrainingSession(pos, pos.GetBusinessDay(), from, to);
            session.AddPayments(
                dao.GetSalesOrderPaymentAccountEntries(pos, from, to)
                    .Concat(dao.GetDeliveryNotePaymentAccountEntries(pos, from, to))
                    .Concat(dao.GetInvoicePaymentAccountEntries(pos, from, to))
                    .ToArray()
            );

            // Sales orders and delivery notes each give one entry, turned into a list with AsList,
            // while invoices give several, and all are concatenated in that order.
            session.AddDocuments(
                dao.GetSalesOrderAccountEntry(pos, from, to).AsList()
                    .Concat(dao.GetDeliveryNoteAccountEntry(pos, from, to).AsList())
                    .Concat(dao.GetInvoiceAccountEntries(pos, from, to))
                    .ToArray()
            );
            return session;
        }

        /// <summary>
        /// Reads the company for its fiscal name and CIF, and copies the session's dates, business
        /// day, documents and payments into arrays.
        /// </summary>
        private TrainingSessionReport BuildReport(PosBase pos, TrainingSession trainingSession)
        {
            var company = companyRepository.Get();
            return new TrainingSessionReport
            {
                FiscalName = company.FiscalName,
                Cif = company.Cif,
                PosName = pos.Name,
                BusinessDay = trainingSession.BusinessDay,
                BeginDate = trainingSession.OpenDate,
                EndDate = trainingSession.CloseDate,
                Documents = trainingSession.Documents.ToArray(),
                Payments = trainingSession.Payments.ToArray()
            };
        }
    }
}
