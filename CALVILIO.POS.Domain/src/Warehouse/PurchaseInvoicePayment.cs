/*
 * Records a single payment against a purchase invoice: its day (time dropped), a required payment
 * method and an amount stored with whatever sign it is given. The fields are fixed at
 * construction. PurchaseInvoice sums these amounts to get its paid and pending totals.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Warehouse
{
    public class PurchaseInvoicePayment : Entity<PurchaseInvoicePayment>
    {
        private readonly DateTime date;
        private readonly PaymentMethod method;        
        private readonly decimal amount;
        
        public PurchaseInvoicePayment() {}
        
        public PurchaseInvoicePayment(DateTime date, PaymentMethod method, decimal amount)
        {
            Check.Require(method != null, "El método no puede ser nulo");
            this.date = date.Date;
            this.method = method;
            this.amount = amount;
        }

        public DateTime Date
        {
            get { return date; }
        }

        public PaymentMethod Method
        {
            get { return method; }
        }

        public decimal Amount
        {
            get { return amount; }
        }

        public override string ToString()
        {          
            return string.Format("Pago de Factura/{0}: {1} {2:c}",
                Id, method.Name, amount);
        }
    }
}
