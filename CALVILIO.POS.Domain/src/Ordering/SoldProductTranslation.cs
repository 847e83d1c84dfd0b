/*
 * Re-prices sold products when lines are copied or moved between tickets. Create looks at how the
 * source and target tickets get their prices and picks one of three strategies: apply the target's
 * price list, convert between ticket types, or keep everything. Translate asks the chosen strategy
 * for a new price and price list id, then rebuilds the product through the SoldProduct factory for
 * its type. Complete is the follow-up hook that receives a ticket and translated lines, and only
 * the price-list strategy acts on it, by raising a domain event.
 */
using System.Collections.Generic;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Events;

namespace CALVILIO.POS.Domain.Ordering
{
    public abstract class SoldProductTranslation
    {
        /// <summary>
        /// This shared instance keeps prices and price list ids as they are.
        /// </summary>
        public static readonly SoldProductTranslation Null = new NullTranslation();

        protected abstract int GetNewPriceListIdFor(SoldProduct product);
        protected abstract decimal GetNewPriceFor(SoldProduct product, SaleFormatRole role);
        public abstract void Complete(Ticket ticket,  IEnumerable<TicketLine> translatedLines);

        /// <summary>
        /// For a target that does not price from sale centres: a source that does gets the target's
        /// price list, and otherwise prices are converted by ticket type. For a target that prices
        /// from sale centres: a source that does not gets Null, and a source that does gets the
        /// target's price list unless the flag asks to keep source prices, in which case they are
        /// converted by ticket type.
        /// </summary>
        public static SoldProductTranslation Create(
            Ticket source, Ticket target, bool keepSourcePricesWhenUsingSaleCenterPriceLists)
        {
            if (target.UsePriceList != Common.Ordering.UsePriceList.FromSaleCenter) // Copiando o cambiando a ticket o nota en PriceList
            {
                if (source.UsePriceList == Common.Ordering.UsePriceList.FromSaleCenter) // De SaleCenters a PriceList
                    return UpdatePricesTo(target.PriceList);
                return Between(source.TicketType, target.TicketType);
            }

            // Copiando a otro terminal con SaleCenters
            if (source.UsePriceList != Common.Ordering.UsePriceList.FromSaleCenter) // De PriceList a SaleCenterList
                return Null;

            if (!keepSourcePricesWhenUsingSaleCenterPriceLists)
                return UpdatePricesTo(target.PriceList);
            
            return Between(source.TicketType, target.TicketType);
        }

        public static SoldProductTranslation Between(TicketType sourceType, TicketType targetType)
        {
            return new BetweenTicketTypesTranslation(sourceType, targetType);
        }

        public static SoldProductTranslation UpdatePricesTo(Restaurant.PriceList priceList)
        {
            return new ToPriceListTranslation(priceList);
        }

        /// <summary>
        /// A MenuItem is always priced in the Main role, whatever role the caller passes. Other
        /// types use the given role.
        /// </summary>
        public virtual SoldProduct Translate(SoldProduct product, SaleFormatRole role)
        {
            var formatRole = product.Type == Common.Ordering.SoldProductType.MenuItem ? 
                SaleFormatRole.Main : role;
            decimal newPrice = GetNewPriceFor(product, formatRole);
            int priceListId = GetNewPriceListIdFor(product);

            return CreateTranslatedProductFrom(product, newPrice, priceListId);
        }

        /// <summary>
        /// The product is rebuilt through its type's factory instead of being copied. As a result,
        /// the cost price is dropped (every factory sets none), and a MenuHeader also loses any
        /// lot, size and colour.
        /// </summary>
        private static SoldProduct CreateTranslatedProductFrom(SoldProduct product, decimal newPrice, int priceListId)
        {
            switch (product.Type)
            {
                case Common.Ordering.SoldProductType.Standard:
                    return SoldProduct.Standard(
                        product.SaleFormatId, 
                        product.SaleFormatName,
                        product.SaleFormatRatio,
                        product.ProductName, 
                        newPrice, 
                        product.VatId, 
                        product.VatRate,
                        product.SurchargeRate, 
                        product.PreparationOptions, 
                        priceListId,
                        product.PrintMode,
                        product.Lot,
                        product.Size,
                        product.Color);
                case Common.Ordering.SoldProductType.MenuHeader:
                    return SoldProduct.MenuHeader(
                        product.SaleFormatId, 
                        product.SaleFormatName,
                        product.SaleFormatRatio,
                        product.ProductName,
                        newPrice, 
                        product.VatId, 
                        product.VatRate,
                        product.SurchargeRate, 
                        product.PreparationOptions, 
                        priceListId,
                        product.PrintMode);
                case Common.Ordering.SoldProductType.MenuItem:
                    return SoldProduct.MenuItem(
                        product.SaleFormatId, 
                        product.SaleFormatName,
                        product.SaleFormatRatio,
                        product.ProductName,
                        newPrice, 
                        product.VatId, 
                        product.VatRate,
                        product.SurchargeRate, 
                        product.PreparationOptions, 
                        priceListId, 
                        product.PrintMode,
                        product.GroupName,
                        product.Lot,
                        product.Size,
                        product.Color);
            }
            // Reached only for a type value that none of the cases handle.
            throw new System.ArgumentException("El tipo de producto no está definido", "product.Type");
        }

        #region Implementación de Subclases

        /// <summary>
        /// Moves products onto one price list: every product gets that list's id, and its price
        /// comes from the list when the list has one.
        /// </summary>
        internal class ToPriceListTranslation : SoldProductTranslation
        {
            private readonly Restaurant.PriceList priceList;

            public Restaurant.PriceList PriceList
            {
                get { return priceList; }
            }

            public ToPriceListTranslation(Restaurant.PriceList priceList)
            {
                this.priceList = priceList;
            }

            protected override int GetNewPriceListIdFor(SoldProduct product)
            {
                return priceList.Id;
            }

            protected override decimal GetNewPriceFor(SoldProduct product, SaleFormatRole role)
            {
                // For example, if the list has no price for this sale format in this role, the
                // line keeps its current price instead of becoming zero.
                return priceList.HasPrice(product.SaleFormatId, role) ?
                    priceList.GetPrice(product.SaleFormatId, role) :
                    // Si no tenemos el precio, dejamos el que está
                    // Esto puede pasar si el modo de venta tenía precio y la carta no lo definía
                    product.Price;
            }

            public override void Complete(Ticket ticket, IEnumerable<TicketLine> translatedLines)
            {
                DomainEvents.Raise(
                    new PriceListTranslationAppliedEvent(priceList, ticket, translatedLines));
            }
        }

        /// <summary>
        /// Converts prices between the VAT-included and VAT-not-included ticket types, keeping each
        /// product's price list id.
        /// </summary>
        internal class BetweenTicketTypesTranslation : SoldProductTranslation
        {
            private readonly TicketType source, target;

            public BetweenTicketTypesTranslation(TicketType sourceType, TicketType targetType)
            {
                source = sourceType;
                target = targetType;
            }
            
            /// <summary>
            /// Equal types keep the price. VatIncluded to VatNotIncluded passes the price and 1 +
            /// VatRate to Math.Div. Any other differing pair passes them to Math.Mult. In both
            /// cases 2 is passed as the last argument. With a VatRate of 0.21, the factor is 1.21.
            /// </summary>
            protected override decimal GetNewPriceFor(SoldProduct product, SaleFormatRole role)
            {
                bool equalTypes = source == target;
                bool fromHdToTk = source == TicketType.VatIncluded && target == TicketType.VatNotIncluded;
                
                if (equalTypes) // Copiando entre tickets con precios en diferente vigencia
                    return product.Price;
                if (!fromHdToTk) // Copiando de hd a lf/tk (con precios sin IVA a precios con IVA, lo multiplica)
                    return Common.Ordering.Math.Mult(new[] { product.Price, 1 + product.VatRate }, 2);
                // Copiando de tk/lf a hd (con precios con IVA a precios sin IVA, lo divide)
                return Common.Ordering.Math.Div(product.Price, 1 + product.VatRate, 2);
            }

            protected override int GetNewPriceListIdFor(SoldProduct product)
            {
                return product.PriceListId;
            }
            
            public override void Complete(Ticket ticket, IEnumerable<TicketLine> translatedLines)
            {
            }
        }

        /// <summary>
        /// Changes nothing. Translate still rebuilds each product, so the cost price is lost there
        /// as well.
        /// </summary>
        internal class NullTranslation : SoldProductTranslation
        {
            protected override int GetNewPriceListIdFor(SoldProduct product)
            {
                return product.PriceListId;
            }

            protected override decimal GetNewPriceFor(SoldProduct product, SaleFormatRole role)
            {
                return product.Price;
            }

            public override void Complete(Ticket ticket, IEnumerable<TicketLine> translatedLines)
            {
                // Nothing to do on null object pattern
            }
        }
        #endregion
    }
}
