/*
 * Eleven display flags that control what a printed ticket shows, compared by value across all of
 * them. The constructor sets the baseline, and template factories and the RDL constructor switch
 * specific flags off afterwards. Equality and hashing cover every flag, so adding a flag means
 * updating the constructor, the typed Equals and GetHashCode together.
 */
namespace CALVILIO.POS.Domain.Printing.Tickets
{
    public class TemplateParameters
    {
        /// <summary>
        /// By default, the unpaid notice, company data in invoices, time, VAT detail, line
        /// consolidation and the QR code are on; everything else is off.
        /// </summary>
        public TemplateParameters()
        {
            ShowTicketNotPaid = true;
            ShowFreeLines = false;
            IncludeCompanyDataInInvoices = true;
            ShowTime = true;
            ShowVatDetail = true;
            ShowMajorGroups = false;
            ConsolidateLines = true;
            ShowTicketId = false;
            ShowBarcode = false;
            ShowReference = false;
            ShowQrCode = true;
        }

        public bool ShowTicketNotPaid { get; set; }
        public bool ShowFreeLines { get; set; }
        public bool IncludeCompanyDataInInvoices { get; set; }
        public bool ShowTime { get; set; }
        public bool ShowVatDetail { get; set; }
        public bool ShowMajorGroups { get; set; }
        public bool ConsolidateLines { get; set; }
        public bool ShowTicketId { get; set; }
        public bool ShowBarcode { get; set; }
        public bool ShowReference { get; set; }
        public bool ShowQrCode { get; set; }

        /// <summary>
        /// Compares flag by flag and stops at the first mismatch; a null argument returns false.
        /// </summary>
        public bool Equals(TemplateParameters other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            return other.ShowTicketNotPaid.Equals(ShowTicketNotPaid)
                   && other.ShowFreeLines.Equals(ShowFreeLines)
                   && other.IncludeCompanyDataInInvoices.Equals(IncludeCompanyDataInInvoices)
                   && other.ShowTime.Equals(ShowTime)
                   && other.ShowVatDetail.Equals(ShowVatDetail)
                   && other.ShowMajorGroups.Equals(ShowMajorGroups)
                   && other.ConsolidateLines.Equals(ConsolidateLines)
                   && other.ShowTicketId.Equals(ShowTicketId)
                   && other.ShowBarcode.Equals(ShowBarcode)
                   && other.ShowReference.Equals(ShowReference)
                   && other.ShowQrCode.Equals(ShowQrCode);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // Requires the exact type, so a derived parameters type never equals a
            // TemplateParameters instance.
            if (obj.GetType() != typeof (TemplateParameters)) return false;
            return Equals((TemplateParameters) obj);
        }

        public override int GetHashCode()
        {
            // Unchecked lets the repeated multiply by 397 wrap on overflow. Each flag's hash is 1
            // for true and 0 for false, mixed in declaration order.
            unchecked
            {
                int result = ShowTicketNotPaid.GetHashCode();
                result = (result*397) ^ ShowFreeLines.GetHashCode();
                result = (result*397) ^ IncludeCompanyDataInInvoices.GetHashCode();
                result = (result*397) ^ ShowTime.GetHashCode();
                result = (result*397) ^ ShowVatDetail.GetHashCode();
                result = (result*397) ^ ShowMajorGroups.GetHashCode();
                result = (result*397) ^ ConsolidateLines.GetHashCode();
                result = (result*397) ^ ShowTicketId.GetHashCode();
                result = (result*397) ^ ShowBarcode.GetHashCode();
                result = (result*397) ^ ShowReference.GetHashCode();
                result = (result*397) ^ ShowQrCode.GetHashCode();
                return result;
            }
        }
    }
}
