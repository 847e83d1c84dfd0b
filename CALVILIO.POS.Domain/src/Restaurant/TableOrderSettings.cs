/*
 * Table-order channel settings: flags for invoicing, preparation and when payment happens, plus a
 * customer id, with Type fixed to TableOrder.
 */
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class TableOrderSettings : SmartMenuOrderSettings
    {
        public virtual bool EmitInvoiceOnPaidOrder { get; set; }
	    public virtual bool PreparePaidOrder { get; set; }
        public virtual bool PrepareUnpaidOrder { get; set; }
        public virtual bool PayOnOrder { get; set; }
        public virtual bool PayOnDelivery { get; set; }
        /// <summary>
        /// Defaults to 0, since neither this class nor its base sets it.
        /// </summary>
        public virtual int CustomerId { get; set; }

        public override SmartMenuOrderSettingsType Type => SmartMenuOrderSettingsType.TableOrder;
    }
}
