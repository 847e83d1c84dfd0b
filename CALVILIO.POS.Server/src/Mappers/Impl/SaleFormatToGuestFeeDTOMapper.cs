/*
 * Reduces a sale format to the identifiers and names of the format and its product that the
 * guest-fee setting shows.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;


namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SaleFormatToGuestFeeDTOMapper : IMapper<SaleFormat, GuestFeeDTO>
    {
        public GuestFeeDTO Map(SaleFormat source)
        {
            return new GuestFeeDTO()
                       {
                           FormatId = source.Id,
                           FormatName = source.Name,
                           ProductName = source.Product.Name
                       };
        }
    }
}
