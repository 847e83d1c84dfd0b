/*
 * Reduces a Lot to the fields shown in a lot list: id, number, both dates and the product name.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class LotToLotInListDTOMapper : IMapper<Lot, LotInListDTO>
    {
        public LotInListDTO Map(Lot source)
        {
            // A lot without a product, or whose product has a null name, gets an empty ProductName
            // instead of null.
            var dto = new LotInListDTO()
            {
                Id = source.Id,
                Number = source.Number,
                ExpirationDate = source.ExpirationDate,
                PackingDate = source.PackingDate,
                ProductName = source.Product?.Name ?? string.Empty,
            };

            return dto;
        }
    }
}
