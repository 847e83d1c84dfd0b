/*
 * Sets the number of diners on a ticket and, where the sale centre charges a guest fee, builds the
 * sold-product line for that fee. The public instance method loads the ticket for modification,
 * the sale centre, the POS and the user through repositories. It gets the optional supplement from
 * the static GetSupplement and looks up a warehouse id through that supplement. Everything is then
 * handed to the ticket's own SetTableCompanions along with the sale centre's minimum diner amount.
 * GetSupplement receives a VAT lookup function instead of a repository, so it can be called
 * without the service instance.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using System;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class TableCompanionsService : ITableCompanionsService
    {
        private readonly ITicketRepository ticketRepository;
        private readonly ISaleCenterRepository saleCenterRepository;
        private readonly IWarehouseRepository warehouseRepository;
        private readonly IUserRepository userRepository;
        private readonly IPosRepository posRepository;
        private readonly IVatRepository vatRepository;

        public TableCompanionsService(ITicketRepository ticketRepository, ISaleCenterRepository saleCenterRepository, IWarehouseRepository warehouseRepository,
                                        IUserRepository userRepository, IPosRepository posRepository, IVatRepository vatRepository)
        {
            this.ticketRepository = ticketRepository;
            this.saleCenterRepository = saleCenterRepository;
            this.warehouseRepository = warehouseRepository;
            this.userRepository = userRepository;
            this.posRepository = posRepository;
            this.vatRepository = vatRepository;
        }

        /// <summary>
        /// Sets the diners of the ticket, charging the sale centre's guest fee (when it has one)
        /// from the warehouse of the POS and sale centre.
        /// </summary>
        public void SetTableCompanions(int ticketId, int? tableCompanions, int posId, int userId)
        {
            var ticket = ticketRepository.GetForModification(ticketId, posId);
            var saleCenter = saleCenterRepository.FindById(ticket.Location.SaleCenterId);
            var pos = posRepository.FindById(posId);
            var supplement = GetSupplement(saleCenter, ticket, vatRepository.FindById);
            // The warehouse lookup runs inside the supplement's Convert, and null is the
            // GetValueOr fallback. This means the warehouse id comes only from the supplement.
            var warehouseId = supplement.Convert(_ => (int?)warehouseRepository.FindByPosAndSaleCenter(pos.Id, saleCenter.Id).Id).GetValueOr(null);

            SetTableCompanions(ticket, tableCompanions, supplement, userRepository.FindById(userId), pos, warehouseId, saleCenter);
        }

        private static void SetTableCompanions(
            Ticket ticket,
            int? tableCompanions,
            Maybe<SoldProduct> supplement,
            User user,
            PosBase pos,
            int? warehouseId,
            SaleCenter saleCenter)
        {
            ticket.SetTableCompanions(
                companions: tableCompanions,
                supplementProduct: supplement,
                user: user,
                pos: pos,
                warehouseId: warehouseId,
                minTableCompanionAmount: saleCenter.MinTableCompanionAmount);
        }

        /// <summary>
        /// Checks run in order. First come the rules for whether a fee applies at all, which return
        /// an empty result. Next, a deleted fee product throws a localised DomainException naming
        /// the fee. Last, the VAT and price are resolved. GuestFee is known to be non-null past the
        /// first check.
        /// </summary>
        public static Maybe<SoldProduct> GetSupplement(SaleCenter saleCenter, Ticket ticket, Func<int, Vat> getVat)
        {
            if (!SupplementMustBeAdded(saleCenter, ticket))
            {
                return Maybe<SoldProduct>.Empty;
            }

            if (saleCenter.GuestFee.IsDeleted)
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_GUEST_FEE_PRODUCT_HAS_BEEN_DELETED_OR_NOT_LINKED_TO_SALE_CENTER, saleCenter.GuestFee.Name));
            }

            Vat vat = GetSupplementVat(saleCenter, getVat);

            return GetSoldProduct(saleCenter.GuestFee, vat, saleCenter.PriceList);
        }

        private static Vat GetSupplementVat(SaleCenter saleCenter, Func<int, Vat> getVat)
        {
            // The price list's VAT for the fee's sale format takes precedence. When it returns
            // null, the product's own VAT id is used instead.
            int vatId = saleCenter.PriceList.GetVatId(saleCenter.GuestFee.Id) ?? saleCenter.GuestFee.Product.Vat.Id;
            // If the lookup finds nothing, Vat.Null is used, and its id and rates are then copied
            // into the sold product.
            return (getVat(vatId) ?? Vat.Null);
        }

        private static SoldProduct GetSoldProduct(SaleFormat format, Vat vat, PriceList priceList)
        {
            // The fee is priced from the sale centre's price list for the main sale-format role.
            decimal price = priceList.GetPrice(format.Id, SaleFormatRole.Main);

            return SoldProduct.Standard(
                    saleFormatId: format.Id,
                    saleFormatName: format.Name,
                    saleFormatRatio: format.Ratio,
                    productName: format.Product.Name,
                    price: price,
                    vatId: vat.Id,
                    vatRate: vat.VatRate,
                    surchargeRate: vat.SurchargeRate,
                    preparationOptions: format.Product.PreparationOptions,
                    priceListId: priceList.Id,
                    printMode: format.Product.PrintMode,
                    //stocks
                    lot: SoldLot.Null,
                    size: Size.Null,
                    color: Color.Null
                    );
        }

        /// <summary>
        /// A fee applies only when the sale centre asks for diners at some point, has a guest-fee
        /// format configured and the ticket is not frozen.
        /// </summary>
        private static bool SupplementMustBeAdded(SaleCenter saleCenter, Ticket ticket)
        {
            return saleCenter.AskForTableCompanions != WhenAskForTableCompanions.Never
                    && saleCenter.GuestFee != null
                    && !ticket.IsFrozen;
        }
    }
}
