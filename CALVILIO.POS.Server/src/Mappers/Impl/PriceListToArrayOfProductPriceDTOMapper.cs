/*
 * Builds one price row per price list for a single sale format. Each row carries the main, add-in
 * and menu-item prices and the specific VAT, if any. Map loads the full VAT list once, then for
 * each price list asks the price list repository for that format's SaleFormatPrice. It derives the
 * three role prices and the VAT from that optional result through the two private helpers.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PriceListToArrayOfProductPriceDTOMapper: IPriceListMapper
    {
        private readonly IVatRepository vatRepository;
        private readonly IMapper<Vat, VatDTO> vatMapper;
        private readonly IPriceListRepository priceListRepository;

        public PriceListToArrayOfProductPriceDTOMapper(IVatRepository vatRepository, 
                                                IMapper<Vat, VatDTO> vatMapper, IPriceListRepository priceListRepository)
        {
            this.vatRepository = vatRepository;
            this.vatMapper = vatMapper;
            this.priceListRepository = priceListRepository;
        }

        #region Private Methods

        /// <summary>
        /// Reads the role's price from the optional SaleFormatPrice, giving null when no price is
        /// stored or the role has none. For the MenuItem role with saleFormatId 0 only, a missing
        /// price becomes 0m. Example: sale format 0 with no stored price gives Main null, Addin
        /// null, MenuItem 0.
        /// </summary>
        private static decimal? GetPrice(int saleFormatId, Maybe<SaleFormatPrice> price, SaleFormatRole role)
        {
            decimal? saleFormatPrice = price.Convert(x => x[role]).GetValueOr(null); 
            // A stored price always wins over this 0m default, through the ?? below.
            decimal? productPrice = role == SaleFormatRole.MenuItem && 0 == saleFormatId ? 0m : null;

            return saleFormatPrice ?? productPrice;
        }

        /// <summary>
        /// Returns null when there is no SaleFormatPrice or no VAT in the list has its
        /// SpecificVatId; otherwise it returns the mapped VAT. SingleOrDefault throws if two VATs
        /// share that id.
        /// </summary>
        private VatDTO GetVat(Maybe<SaleFormatPrice> price, IList<Vat> vats)
        {
            if (!price.HasValue)
                return null;

            return vats.SingleOrDefault(x => x.Id == price.Value.SpecificVatId)
                                .ToMaybe()
                                .Convert(x => vatMapper.Map(x))
                                .GetValueOr((VatDTO)null);
        }

        #endregion


        #region IPriceListMapper Members

        public ProductPriceDTO[] Map(IEnumerable<PriceList> listOfPrices, int saleFormatId)
        {
            // The VAT list is read once per Map call and shared by every price list, so there is
            // one query here instead of one per row.
            IList<Vat> vats = vatRepository.FindAll();

            return listOfPrices.Select(priceList =>
                                       {
                                           // There is one repository lookup per price list, and
                                           // its result feeds all three GetPrice calls and GetVat.
                                           Maybe<SaleFormatPrice> price = priceListRepository.FindPrice(priceList.Id, saleFormatId);

                                           return new ProductPriceDTO
                                                      {
                                                          PriceListId = priceList.Id,
                                                          PriceListName = priceList.Name,
                                                          PriceListTicketType = priceList.TicketType,
                                                          MainPrice = GetPrice(saleFormatId, price, SaleFormatRole.Main),
                                                          AddinPrice = GetPrice(saleFormatId, price, SaleFormatRole.Addin),
                                                          MenuItemPrice = GetPrice(saleFormatId, price, SaleFormatRole.MenuItem),
                                                          SpecificVat = GetVat(price, vats),
                                                      };
                                       })
                            .ToArray();
        }

        #endregion
    }
}
