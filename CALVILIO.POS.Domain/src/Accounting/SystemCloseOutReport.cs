/*
 * Holds the data for a business-day close-out report. It carries header values (number, company,
 * business day, open, close and print dates and users), one flag per optional section, and one
 * collection per section. Every total and Has check is worked out again on each read from whatever
 * collection was last assigned. The constructor sets eleven of the collections to empty so those
 * getters work on a fresh report. FamilySales, UserSales, DocumentSummaries, CancellationsByUser,
 * SalesBySaleCenter, ProductReturns, UserPayments and DeliveryPersonsStatus stay null until
 * assigned. The Set methods turn raw rows into grouped and totalled arrays, and
 * SystemReceiptSummary holds one series' numbering range and net amount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Accounting
{
    public class SystemCloseOutReport
    {
        /// <summary>
        /// Seeds empty sequences so that the Sum and Any getters return 0 or false on a new report.
        /// Assigning null to one of these properties later makes the getters that read it throw
        /// ArgumentNullException.
        /// </summary>
        public SystemCloseOutReport()
        {
            Taxes = Enumerable.Empty<TaxEntry>();

            InvoicePayments = Enumerable.Empty<PaymentAccountEntry>();
            CashTransactions = Enumerable.Empty<AccountEntry>();
            SalesOrderPayments = Enumerable.Empty<PaymentAccountEntry>();
            TableCompanionSummaries = Enumerable.Empty<TableCompanionSummaryEntry>();
            InvitationsByUser = Enumerable.Empty<InvitationsByUserEntry>();
            DeliveryNotePayments = Enumerable.Empty<PaymentAccountEntry>();
            TicketPayments = Enumerable.Empty<PaymentAccountEntry>();
            Tips = Enumerable.Empty<TipsByPaymentMethodEntry>();
            PendingOperations = Enumerable.Empty<AccountEntry>();
            // An empty array, not a lazy sequence. It feeds TotalExpectedEndAmount,
            // TotalActualEndAmount and TotalDiscrepancyAmount.
            PaymentMethodBalances = new PaymentMethodBalance[] {};
        }

        public int Number { get; set; }
        public Company Company { get; set; }
        public DateTime BusinessDay { get; set; }
        public DateTime OpenDate { get; set; }
        public string OpenerUser { get; set; }
        public DateTime? CloseDate { get; set; }
        public string CloserUser { get; set; }
        public DateTime PrintDate { get; set; }
        public string PrintUser { get; set; }
        /// <summary>
        /// No member of this class reads these flags. They only travel with the report data.
        /// </summary>
        public bool PrintFamilySales { get; set; }
        public bool PrintProductSales { get; set; }
        public bool PrintProductReturns { get; set; }
        public bool PrintUserSales { get; set; }
        public bool PrintTableCompanionsSummary { get; set; }
        public bool PrintInvitationsByUser { get; set; }
        public bool PrintSalesBySaleCenter { get; set; }
        public bool PrintCancellationsByUser { get; set; }
        public bool PrintUserPayments { get; set; }
        public bool PrintTipPayments { get; set; }
        public bool PrintPendingOperations { get; set; }
        public bool PrintDeliveryPersonsStatus { get; set; }
        public bool PrintPaymentMethodBalance { get; set; }

        public PaymentMethodBalance[] PaymentMethodBalances { get; set; }
        public IEnumerable<FamilySalesEntry> FamilySales { get; set; }
        public IEnumerable<UserSalesEntry> UserSales { get; set; }
        public IEnumerable<TableCompanionSummaryEntry> TableCompanionSummaries { get; set; }
        public IEnumerable<SystemReceiptSummary> DocumentSummaries { get; set; }
        public IEnumerable<AccountEntry> CashTransactions { get; set; }
        /// <summary>
        /// Re-enumerates CashTransactions on every read, so a lazily built sequence runs its query
        /// again each time.
        /// </summary>
        public decimal TotalCashTransactions 
        { 
            get { return CashTransactions.Sum(x => x.Amount); } 
        }

        public IEnumerable<InvitationsByUserEntry> InvitationsByUser { get; set; }
        public IEnumerable<CancellationsByUserEntry> CancellationsByUser { get; set; }
        public IEnumerable<SalesBySaleCenterEntry> SalesBySaleCenter { get; set; }
        public IEnumerable<PaymentAccountEntry> InvoicePayments { get; set; }
        public IEnumerable<PaymentAccountEntry> DeliveryNotePayments { get; set; }
        public IEnumerable<PaymentAccountEntry> TicketPayments { get; set; }
        public IEnumerable<PaymentAccountEntry> SalesOrderPayments { get; set; }
        public IEnumerable<ProductReturnsEntry> ProductReturns { get; set; }
        public IEnumerable<UserPaymentEntry> UserPayments { get; set; }
        public IEnumerable<TipsByPaymentMethodEntry> Tips { get; set; }
        public IEnumerable<AccountEntry> PendingOperations { get; set; }
        /// <summary>
        /// Only SetDeliveryPersonsStatus assigns this property, and it is null until that call.
        /// </summary>
        public IEnumerable<DeliveryPersonAccountEntry> DeliveryPersonsStatus { get; private set; }

        /// <summary>
        /// Sums InvoicePayments only. Ticket, sales order and delivery note payments have their own
        /// totals below and are not included here.
        /// </summary>
        public decimal TotalPayments 
        { 
            get { return InvoicePayments.Sum(x => x.Amount); } 
        }

        public decimal TotalTicketPayments
        {
            get { return TicketPayments.Sum(x => x.Amount); }
        }

        public decimal TotalSalesOrderPayments
        {
            get { return SalesOrderPayments.Sum(x => x.Amount); }
        }

        public decimal TotalDeliveryNotePayments
        {
            get { return DeliveryNotePayments.Sum(x => x.Amount); }
        }

        public decimal TotalExpectedEndAmount
        {
            get { return PaymentMethodBalances.Sum(x => x.ExpectedEndAmount); }
        }

        public decimal TotalActualEndAmount
        {
            get { return PaymentMethodBalances.Sum(x => x.ActualEndAmount); }
        }

        /// <summary>
        /// Adds up each balance's own DiscrepancyAmount. It is not recomputed here as actual minus
        /// expected.
        /// </summary>
        public decimal TotalDiscrepancyAmount
        {
            get { return PaymentMethodBalances.Sum(x => x.DiscrepancyAmount); }
        }

        public IEnumerable<TaxEntry> Taxes { get; set; }

        /// <summary>
        /// These four totals add up the per-rate TaxEntry rows. Gross, Net, Tax and Surcharge each
        /// come straight from the rows, with no cross-check between them.
        /// </summary>
        public decimal TotalGrossAmount
        {
            get { return Taxes.Sum(x => x.Gross); }
        }

        public decimal TotalNetAmount
        {
            get { return Taxes.Sum(x => x.Net); }
        }
        
        public decimal TotalTaxAmount
        {
            get { return Taxes.Sum(x => x.Tax); }
        }

        public decimal TotalSurchargeAmount
        {
            get { return Taxes.Sum(x => x.Surcharge); }
        }

        /// <summary>
        /// False for an empty Taxes. Otherwise true as soon as any row has a non-zero surcharge,
        /// and negative values count too.
        /// </summary>
        public bool HasSurcharge
        {
            get { return Taxes.Any(x => x.Surcharge != 0); }
        }
        
        /// <summary>
        /// These checks look at amounts, not row counts. A single payment row with Amount 0 gives
        /// false, the same as no rows at all.
        /// </summary>
        public bool HasDeliveryNotes
        {
            get { return DeliveryNotePayments.Any(x => x.Amount != 0); }
        }

        public bool HasSalesOrders
        {
            get { return SalesOrderPayments.Any(x => x.Amount != 0); }
        }

        public bool HasTickets
        {
            get { return TicketPayments.Any(x => x.Amount != 0); }
        }

        public bool IsClosed
        {
            get { return CloseDate != null; }
        }

        public bool ContainsTrainingActivity { get; set; }

        /// <summary>
        /// Groups entries by FamilyName, orders each group's entries by FormatName and then orders
        /// the families by Name. ToArray fixes the result at once. For example, rows in families
        /// Drinks and Desserts give two FamilySalesEntry objects, with Desserts first.
        /// </summary>
        public void SetProductSales(IEnumerable<ProductSalesEntry> productSales)
        {
            FamilySales = (from x in productSales
                           group x by x.FamilyName
                           into x
                           select new FamilySalesEntry(x.Key, x.OrderBy(z => z.FormatName))).OrderBy(x => x.Name).ToArray();
        }

        /// <summary>
        /// Builds rows for each sale center: first a row with the center's summed operations and
        /// amount, then one row per entry, labelled with its Location indented by two spaces, and
        /// finally one localized grand total row. For example, center A with T1 (2 ops, 10) and T2
        /// (1 op, 5) gives A 3 15, "  T1" 2 10, "  T2" 1 5, then a total of 3 15. `operations` is
        /// enumerated three times. Empty input gives only a zero total row.
        /// </summary>
        public void SetPendingOperations(IEnumerable<PendingOperationsEntry> operations)
        {
            PendingOperations = operations
                .GroupBy(x => x.SaleCenter)
                .SelectMany(group =>
                    new[]
                        {
                            new AccountEntry(group.Key, group.Sum(x => x.Operations), group.Sum(x => x.Amount))
                        }
                        .Concat(group.Select(
                            x => new AccountEntry(string.Format("  {0}", x.Location), x.Operations, x.Amount))))
                .Concat(new[] { new AccountEntry(Localize.Text(Res.Doc.ESCPOS_TOTAL), operations.Sum(x => x.Operations), operations.Sum(x => x.Amount)) })
                .ToArray();
        }

        /// <summary>
        /// Copies the input rows and appends a localized total row that sums DeliveringOrders,
        /// DeliveredOrders and Balance. Empty input yields a single total row of zeros.
        /// </summary>
        public void SetDeliveryPersonsStatus(IEnumerable<DeliveryPersonAccountEntry> deliveryPersons)
        {
            DeliveryPersonsStatus = deliveryPersons
                .Concat(new[] { new DeliveryPersonAccountEntry(Localize.Text(Res.Doc.ESCPOS_TOTAL), deliveryPersons.Sum(x => x.DeliveringOrders), deliveryPersons.Sum(x => x.DeliveredOrders), deliveryPersons.Sum(x => x.Balance)) })
                .ToArray();
        }
    }

    /*************************************************************************************/
    /* Clase para los datos de los albaranes y notas de cargo en los cierres de cuentas. */
    /* Son clases das facturas creadas en el sistema, no las importadas de otros.        */

    public class SystemReceiptSummary
    {
        private string serie;                   // Serie del albarán o la factura
        private int firstNumber;                // Primer número desde el último CCJ
        private int lastNumber;                 // Último número desde el último CCJ
        private int counter;                    // Número de albaranes o facturas creadas

        private decimal netAmount;              // Suma del importe de todos los albaranes o facturas
        /// <summary>
        /// Leaves serie null and every number at zero until the properties are set.
        /// </summary>
        public SystemReceiptSummary()
        {
        }

        /// <summary>
        /// Stores the values as given. Nothing checks that firstNumber is at most lastNumber, or
        /// that counter matches that range.
        /// </summary>
        public SystemReceiptSummary(string serie, int firstNumber, int lastNumber, int counter, decimal netAmount)
        {
            this.serie = serie;
            this.firstNumber = firstNumber;
            this.lastNumber = lastNumber;
            this.counter = counter;
            this.netAmount = netAmount;
        }

        public string Serie
        {
            get { return serie; }
            set { serie = value; }
        }

        public int FirstNumber
        {
            get { return firstNumber; }
            set { firstNumber = value; }
        }

        public int LastNumber
        {
            get { return lastNumber; }
            set { lastNumber = value; }
        }

        public int Counter
        {
            get { return counter; }
            set { counter = value; }
        }

        public decimal NetAmount
        {
            get { return netAmount; }
            set { netAmount = value; }
        }
    }
}
