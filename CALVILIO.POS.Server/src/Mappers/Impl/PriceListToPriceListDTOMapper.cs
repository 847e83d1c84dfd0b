/*
 * Copies a price list's id and stored name into a DTO.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PriceListToPriceListDTOMapper: IMapper<PriceList, PriceListDTO>
    {
        public PriceListDTO Map(PriceList source)
        {
            return new PriceListDTO { Id = source.Id, Name = source.Name };
        }
    }
}
