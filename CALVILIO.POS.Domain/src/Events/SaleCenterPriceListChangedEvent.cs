/*
 * Records a sale center switching price lists, keeping the sale center together with both the
 * previous and the new price list.
 */
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Events
{
    public class SaleCenterPriceListChangedEvent : DomainEvent
    {
        public SaleCenter SaleCenter { get; private set; }
        public PriceList OldPriceList { get; private set; }
        public PriceList NewPriceList { get; private set; }

        public SaleCenterPriceListChangedEvent(SaleCenter saleCenter, PriceList oldPriceList,
            PriceList newPriceList)
        {
            this.SaleCenter = saleCenter;
            this.OldPriceList = oldPriceList;
            this.NewPriceList = newPriceList;
        }
    }
}
