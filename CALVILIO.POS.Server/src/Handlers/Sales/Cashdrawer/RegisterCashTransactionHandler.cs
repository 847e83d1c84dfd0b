/*
 * Records a cash movement into or out of a point of sale's drawer, then optionally prints a
 * receipt and opens the drawer. Within one unit-of-work transaction, the handler builds a
 * CashTransaction against the master POS. When the balance rule allows, it saves, flushes,
 * registers and audits the transaction. It then prints and opens the drawer for the sender's own
 * POS.
 */
namespace CALVILIO.POS.Server.Handlers.Sales.Cashdrawer
{
    using System.Linq;
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Cashdrawer.DTOs;
    using CALVILIO.POS.Bus.Sales.Cashdrawer.Messages;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Common.Exceptions;
    using CALVILIO.POS.Common.Localization;
    using CALVILIO.POS.Domain.Accounting;
    using CALVILIO.POS.Domain.Infrastructure;
    using CALVILIO.POS.Domain.Repositories;
    using CALVILIO.POS.Domain.Restaurant;
    using CALVILIO.POS.Domain.Services;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Services;
    using SystemTime = CALVILIO.Common.System.SystemTime;

    public class RegisterCashTransactionHandler : AbstractMessageHandler<RegisterCashTransactionRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly IUserRepository userRepository;
        private readonly ICashTransactionRepository cashTransactionRepository;
        private readonly ICashTransactionPrintingService printingService;
        private readonly ICashdrawerService cashdrawer;
        private readonly IAuditEventDAO auditory;
        private readonly IPaymentMethodRepository paymentMethodRepository;

        public RegisterCashTransactionHandler(
            IPosRepository posRepository,
            IUserRepository userRepository,
            ICashTransactionRepository cashTransactionRepository,
            ICashdrawerService cashdrawer,
            IAuditEventDAO auditory,
            ICashTransactionPrintingService printingService,
            IPaymentMethodRepository paymentMethodRepository)
        {
            this.posRepository = posRepository;
            this.printingService = printingService;
            this.paymentMethodRepository = paymentMethodRepository;
            this.userRepository = userRepository;
            this.cashTransactionRepository = cashTransactionRepository;
            this.cashdrawer = cashdrawer;
            this.auditory = auditory;
        }

        public override AbstractMessage Handle(RegisterCashTransactionRequest message)
        {
            CashTransaction transaction;
            var result = new RegisterCashTransactionResultDTO();

            using (var transactionWrapper = CALVILIO.Stack.Persistence.UnitOfWork.Current.BeginTransaction())
            {
                var pos = posRepository.FindById(message.Sender.PosId.Value);

                // The transaction belongs to pos.Master, while printing and the cash drawer below
                // use the sender's pos.
                transaction = CreateCashTransaction(pos.Master, message);
                // A null transaction means the master POS has no business day open; nothing is
                // saved in that case, yet the result still reports Registered as true.
                if (transaction == null)
                {
                    result.Registered = true;
                }

                // Withdrawals may not drive the POS's current amount below zero unless the request
                // is a cash-control discrepancy. With CurrentAmount 50, an amount of -30 passes
                // (50 - 30 = 20), while -80 gives -30 and is neither saved nor marked registered.
                if (transaction != null && (transaction.Amount >= 0
                                            || transaction.Pos.CurrentAmount + transaction.Amount >= 0
                                            || message.IsCashControlDiscrepancyAmount))
                {
                    cashTransactionRepository.Save(transaction);
                    // The save is flushed to the session before Register is called on the
                    // transaction.
                    Flush();
                    transaction.Register();
                    AuditOutputCashOperationRegistered(pos, message, transaction);
                    result.Registered = true;
                }

                result.Printed = PrintAndOpenCashdrawer(pos, transaction, message, result.Registered);

                transactionWrapper.Commit();
            }

            return new RegisterCashTransactionResponse {Result = result};
        }

        /// <summary>
        /// Prints only registered transactions whose request asks for a receipt, then opens the
        /// drawer when ShouldOpenCashdrawer agrees. It returns false when a PrintException is
        /// caught, and if printing threw, the drawer is not opened. It returns true when nothing
        /// needed printing.
        /// </summary>
        private bool PrintAndOpenCashdrawer(PosBase pos, CashTransaction transaction, RegisterCashTransactionRequest message, bool hasBeenRegistered)
        {
            try
            {
                if (transaction != null && message.PrintReceipt && hasBeenRegistered)
                {
                    printingService.PrintCashTransaction(transaction, pos.BasicInvoiceOptions.PrinterName);
                    AuditCashTransactionPrinted(message, transaction);
                }
                
                if (transaction != null && ShouldOpenCashdrawer(hasBeenRegistered, pos))
                {
                    cashdrawer.Open(pos.CashdrawerPrinter);
                }
                
                return true;
            }
            catch (PrintException)
            {
                return false;
            }
        }

        /// <summary>
        /// The drawer opens only for registered movements on a POS without cash control, and only
        /// when the payment method stored with id 1 has OpenCashDrawer set.
        /// </summary>
        private bool ShouldOpenCashdrawer(bool transactionIsRegistered, PosBase pos)
        {
            var method = paymentMethodRepository.FindById(1);
            return transactionIsRegistered && !pos.CashControl.Enabled && method.OpenCashDrawer;
        }

        protected virtual void Flush()
        {
            CALVILIO.Stack.Persistence.UnitOfWork.CurrentSession.Flush();
        }

        private void AuditCashTransactionPrinted(RegisterCashTransactionRequest message, CashTransaction transaction)
        {
            auditory.Register(Audit.Event(AuditEventType.POS_PrintCashTransaction, message)
                                .On(message.Date ?? SystemTime.Now())
                                .Text(Res.Msg.MSG_CASH_TRANSACTION_PRINTED, Audit.String(transaction))
                                .Details(printingService.GetCashTransactionPrintPreview(transaction)));
        }

        /// <summary>
        /// Negative amounts are audited as output movements and all others, zero included, as input
        /// movements.
        /// </summary>
        private void AuditOutputCashOperationRegistered(PosBase pos, RegisterCashTransactionRequest message, CashTransaction transaction)
        {
            if (transaction.Amount < 0)
            {
                auditory.Register(Audit.Event(AuditEventType.POS_RegisterOutputCashTransaction, message)
                                      .On(message.Date ?? SystemTime.Now())
                                      .Text(Res.Msg.MSG_OUTPUT_TRANSACTION_REGISTERED, Audit.String(pos), Audit.String(transaction)));
                return;
            }

            auditory.Register(Audit.Event(AuditEventType.POS_RegisterInputCashTransaction, message)
                                .On(message.Date ?? SystemTime.Now())
                                .Text(Res.Msg.MSG_INPUT_TRANSACTION_REGISTERED, Audit.String(pos), Audit.String(transaction)));
        }
       
        private CashTransaction CreateCashTransaction(PosBase master, RegisterCashTransactionRequest message)
        {
            // Check.Require rejects slave POS entities, so callers must pass a master.
            CALVILIO.Common.DBC.Check.Require(!master.IsSlave, "No se pueden crear CashTransactions en TPVs esclavos");

            User user;
            // A request without a user is allowed only for cash-control discrepancy amounts;
            // otherwise a localized DomainException is raised.
            if (!message.Sender.UserId.HasValue && !message.IsCashControlDiscrepancyAmount)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_INPUT_TRANSACTION_REGISTERED_WITHOUT_USER));
            }

            // Without a user id, the first user whose profile is admin is charged with the
            // movement; First throws if no such user exists.
            user = message.Sender.UserId.HasValue
                ? userRepository.FindById(message.Sender.UserId.Value)
                : userRepository.FindAll().First(x => x.Profile.IsAdmin);

            // The user is resolved before this check, so a request missing its user still throws
            // even when the day is closed.
            if (!master.IsDayOpened)
            {
                return null;
            }

            return new CashTransaction(
                    master.GetBusinessDay(),
                    message.Date ?? SystemTime.Now(),
                    message.Provider,
                    message.Description,
                    message.Amount,
                    user,
                    master);
        }
    }
}
