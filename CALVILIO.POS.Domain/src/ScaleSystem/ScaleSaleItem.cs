/*
 * Represents one line read from a scale: a PLU, a quantity, a unit price, a read flag and the
 * scale and ticket it came from. It turns that data into units, weight, an effective price and a
 * looked-up product. MarkAsRead and MarkAsUnread must alternate, because each refuses to repeat
 * the current state.
 */
using System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.ScaleSystem
{
    public class ScaleSaleItem : Entity<ScaleSaleItem>, IProductLookUpInfo
    {
        public string PLU { get; set; }
        public decimal Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public bool HasBeenRead { get; private set; }
        public string Scale { get; set; }
        public string Ticket { get; set; }
        public DateTime CreationDate { get; set; }
        public string User { get; set; }
        public string SaleFormatName { get; set; }
        public Workplace Workplace { get; set; }

        /// <summary>
        /// Truncates the quantity toward zero, so a quantity of 2.7 gives 2 units.
        /// </summary>
        public int GetUnits()
        {
            return (int) GetWeight();
        }

        public decimal GetWeight()
        {
            return Quantity;
        }

        /// <summary>
        /// The scale's own price wins when useScalePrice is true. Otherwise the price-list price is
        /// used only if it exists and is not zero. For example, a price-list price of null or 0
        /// with a scale price of 3.50 returns 3.50.
        /// </summary>
        public decimal? GetUnitPrice(decimal? priceListPrice, bool useScalePrice)
        {
            if(useScalePrice)
            {
                return UnitPrice;
            }
            if (priceListPrice.HasValue && priceListPrice.Value != 0m)
            {
                return priceListPrice;
            }
            return UnitPrice;
        }

        public PricedProduct GetProduct(IProductRepository repository, int ticketId)
        {
            var product = repository.FindByPriceLookUpCode(PLU, ticketId);
            // The lookup may return null. A product that is found must be saleable as a main
            // product.
            Check.Ensure(product == null || product.SaleableAsMain, "El producto debe ser vendible como principal");
            return product;
        }

        public void MarkAsRead()
        {
            Check.Require(!HasBeenRead, "No se puede marcar como leído dos veces");
            HasBeenRead = true;
        }

        public void MarkAsUnread()
        {
            Check.Require(HasBeenRead, "No se puede marcar como no leído dos veces");
            HasBeenRead = false;
        }

        public override string ToString()
        {
            return $"Linea de Balanza/{Id}: {Scale}/{Ticket}";
        }
    }
}
