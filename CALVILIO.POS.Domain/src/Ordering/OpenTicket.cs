/*
 * A read-only snapshot of an open ticket. It holds the ticket's identifiers, where it sits (sale
 * center, location, friendly name, companions), who opened it, who holds it and which POS blocks
 * it, and its print count, amounts, customer and preparation state. All values are set in the
 * constructor, and the private setters keep them fixed afterwards.
 */
using System;

namespace CALVILIO.POS.Domain.Ordering {
    public class OpenTicket {
        public OpenTicket(int id, int saleCenterId, string saleCenterName, string saleLocationName, string friendlyName, int? tableCompanions, DateTime? creationDate, string openerUser, string currentUser, string blockerPos, int printCount, decimal netAmount, decimal pendingAmount, string customerFiscalName, bool preparationsReady, bool hasPrepayments, Guid globalId) {
            Id = id;
            SaleCenterId = saleCenterId;
            SaleCenterName = saleCenterName;
            SaleLocationName = saleLocationName;
            TableCompanions = tableCompanions;
            CreationDate = creationDate;
            OpenerUser = openerUser;
            // CurrentUser, BlockerPos and CustomerFiscalName turn null into an empty string, so
            // callers can compare them without null checks. OpenerUser, the center and location
            // names and FriendlyName are stored as given and may be null.
            CurrentUser = currentUser ?? string.Empty;
            BlockerPos = blockerPos ?? string.Empty;
            PrintCount = printCount;
            NetAmount = netAmount;
            PendingAmount = pendingAmount;
            CustomerFiscalName = customerFiscalName ?? string.Empty;
            PreparationsReady = preparationsReady;
            FriendlyName = friendlyName;
            HasPrepayments = hasPrepayments;
            GlobalId = globalId;
        }

        public int Id { get; private set; }
        public int SaleCenterId { get; private set; }
        public string SaleCenterName { get; private set; }
        public string SaleLocationName { get; private set; }
        public int? TableCompanions { get; private set; }
        public DateTime? CreationDate { get; private set; }
        public string OpenerUser { get; private set; }
        public string CurrentUser { get; private set; }
        public string BlockerPos { get; private set; }
        public string FriendlyName { get; private set; }
        public int PrintCount { get; private set; }
        public decimal NetAmount { get; private set; }
        public decimal PendingAmount { get; private set; }
        public string CustomerFiscalName { get; private set; }
        public bool PreparationsReady { get; private set; }
        public bool HasPrepayments {get; private set; }
        public Guid GlobalId { get; private set; }
    }
}
