/*
 * Holds one customer's special prices for one sale format, with a separate optional price for each
 * way the item can be sold: as a main, as a menu item or as an add-in. A null price means no
 * special price is set for that role. None may be negative, though zero is allowed.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Offers
{
    public class CustomerSpecialPrice : Entity<CustomerSpecialPrice>
    {
        private readonly int saleFormatId;
        private readonly int customerId;
        private readonly decimal? main;
        private readonly decimal? menuItem;
        private readonly decimal? addin;

        /// <summary>
        /// Leaves every field at its default: both ids 0 and all three prices null.
        /// </summary>
        public CustomerSpecialPrice()
        {
        }

        public CustomerSpecialPrice(int saleFormatId, int customerId, decimal? main, decimal? menuItem, decimal? addin)
        {
            Check.Require(!main.HasValue || main >= 0, "El precio como principal no puede ser negativo");
            Check.Require(!addin.HasValue || addin >= 0, "El precio como añadido no puede ser negativo");
            Check.Require(!menuItem.HasValue || menuItem >= 0, "El precio como complemento de menú no puede ser negativo");

            this.saleFormatId = saleFormatId;
            this.customerId = customerId;
            this.main = main;
            this.menuItem = menuItem;
            this.addin = addin;
        }

        public virtual int SaleFormatId
        {
            get { return saleFormatId; }
        }

        public virtual int CustomerId
        {
            get { return customerId; }
        }

        public virtual decimal? Main
        {
            get { return main; }
        }

        public virtual decimal? MenuItem
        {
            get { return menuItem; }
        }

        public virtual decimal? Addin
        {
            get { return addin; }
        }

        public override string ToString()
        {
            const string FORMAT = "Precio Especial/{0}: {1} - {2} - {3}";
            // Prices appear in the order main, add-in, menu item, unlike the constructor's main,
            // menu item, add-in order; missing ones print as Sin Valor.
            return string.Format(FORMAT, Id,
                                 Main.HasValue ? Main.Value.ToCurrencyNoSymbolString() : "Sin Valor",
                                 Addin.HasValue ? Addin.Value.ToCurrencyNoSymbolString() : "Sin Valor",
                                 MenuItem.HasValue ? MenuItem.Value.ToCurrencyNoSymbolString() : "Sin Valor"
                                 );
        }
    }
}
