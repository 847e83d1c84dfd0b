/*
 * Carries the sales order details printed on kitchen tickets: serial number, customer tax data,
 * phone, dates, notes and delivery address. Instances come from a saved sales order, from a draft
 * plus its customer, or from Empty, which has no serial number and so reports IsEmpty. Text values
 * are trimmed when read, and the address is formatted into up to two lines.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Kitchen.Printers
{
    public class SalesOrderInfo
    {
        private readonly string serialNumber;
        private readonly string cif;
        private readonly string fiscalName;
        private readonly string notes;
        private readonly string phone;
        private readonly System.DateTime date;
        private readonly System.DateTime? deliveryDate;
        private readonly Address deliveryAddress;

        /// <summary>
        /// The phone is passed in separately, not read from the customer.
        /// </summary>
        public static SalesOrderInfo Create( SalesOrder salesOrder, string phone )
        {
            return new SalesOrderInfo(
                salesOrder.SerialNumber.ToString(), salesOrder.Customer.Cif, salesOrder.Customer.FiscalName, phone,
                salesOrder.Date,
                salesOrder.DeliveryDate, salesOrder.Notes, salesOrder.DeliveryAddress );
        }

        public static SalesOrderInfo Create(SalesOrderDraft draft, Customer customer)
        {
            string serialNumber = draft.SerialNumber.ToString();
            string cif = customer.Cif;
            string fiscalName = customer.FiscalName;
            string phone = customer.Telephone;
            // Uses the ticket's creation date when set, otherwise its business day.
            System.DateTime date = draft.Ticket.CreationDate ?? draft.Ticket.BusinessDay;
            System.DateTime? deliveryDate = draft.DeliveryDate;
            string notes = draft.Notes;
            Address deliveryAddress = draft.DeliveryAddress;

            return new SalesOrderInfo(
                serialNumber, cif, fiscalName, phone, date, deliveryDate, notes, deliveryAddress);
        }

        public static SalesOrderInfo Empty()
        {
            // The empty serial number is what IsEmpty checks; the date is the current time
            // truncated to seconds.
            return new SalesOrderInfo( "", "", "", "", SystemTime.NowTruncToSeconds(), null, "", new Address() );
        }

        private SalesOrderInfo( string serialNumber, string cif, string fiscalName, string phone, System.DateTime date, System.DateTime? deliveryDate, string notes, Address deliveryAddress )
        {
            this.serialNumber = serialNumber;
            this.cif = cif;
            this.fiscalName = fiscalName;
            this.notes = notes;
            this.deliveryAddress = deliveryAddress;
            this.phone = phone;
            this.date = date;
            this.deliveryDate = deliveryDate;
        }

        public string SerialNumber
        {
            get
            {
                return serialNumber;
            }
        }

        public string Phone
        {
            get
            {
                return phone;
            }
        }

        public string Cif
        {
            // Trim runs on every read, so the stored value must be non-null; Empty stores empty
            // strings.
            get
            {
                return cif.Trim();
            }
        }

        public string FiscalName
        {
            get
            {
                return fiscalName.Trim();
            }
        }

        public System.DateTime Date
        {
            get
            {
                return date;
            }
        }

        public System.DateTime DeliveryDate
        {
            get
            {
                // Throws when there is no delivery date, so check HasDeliveryDate first.
                return deliveryDate.Value;
            }
        }

        public bool HasDeliveryDate
        {
            get
            {
                return deliveryDate.HasValue;
            }
        }

        public string Notes
        {
            get
            {
                return notes.Trim();
            }
        }

        public string DeliveryAddress
        {
            get
            {
                // Example: street " Main 1 ", empty zip, city Town and region Area give "Main 1"
                // and "Town Area", each ending in a line break; when both parts are empty the
                // result is an empty string.
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                string street = deliveryAddress.Street.Trim();
                if ( !string.IsNullOrEmpty( street ) )
                {
                    sb.AppendLine( street );
                }

                string rest = string.Format( "{0} {1} {2}", deliveryAddress.ZipCode, deliveryAddress.City, deliveryAddress.Region ).Trim();

                if ( !string.IsNullOrEmpty( rest ) )
                {
                    sb.AppendLine( rest );
                }

                return sb.ToString();
            }
        }

        public bool HasDeliveryAddress
        {
            get
            {
                // Formats the full address on each call; true when at least one line was produced.
                return !string.IsNullOrEmpty( this.DeliveryAddress );
            }
        }

        public bool HasNotes
        {
            get
            {
                // Checks the trimmed notes, so whitespace-only notes count as none.
                return !string.IsNullOrEmpty( this.Notes );
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Only the serial number decides emptiness; an order with other data but an empty
                // serial number counts as empty.
                return string.IsNullOrEmpty( this.SerialNumber );
            }
        }
    }
}
