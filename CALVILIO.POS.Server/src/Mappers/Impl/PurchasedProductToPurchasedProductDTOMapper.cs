/*
 * Maps a purchased product to its DTO, copying its identity, VAT and supplier fields and handing
 * size, colour and unit to injected mappers.
 */
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PurchasedProductToPurchasedProductDTOMapper: IMapper<PurchasedProduct, PurchasedProductDTO>
    {
        /// <summary>
        /// Converts the product's unit of measurement.
        /// </summary>
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> mapper;
        private readonly IMapper<Size, SizeDTO> sizeMapper;
        private readonly IMapper<Color, ColorDTO> colorMapper;

        public PurchasedProductToPurchasedProductDTOMapper(IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> mapper,
            IMapper<Size, SizeDTO> sizeMapper, IMapper<Color, ColorDTO> colorMapper)
        {
            this.mapper = mapper;
            this.sizeMapper = sizeMapper;
            this.colorMapper = colorMapper;
        }

        /// <summary>
        /// Size, Color and Unit go to their mappers as they are, with no fallback here, so those
        /// mappers decide how a missing value is handled. VatId, VatRate and SurchargeRate are
        /// copied unchanged.
        /// </summary>
        public PurchasedProductDTO Map(PurchasedProduct source)
        {
            return new PurchasedProductDTO()
            {
                Id = source.Id,
                Name = source.Name,
                Size = sizeMapper.Map(source.Size),
                Color = colorMapper.Map(source.Color),
                VatId = source.VatId,
                VatRate = source.VatRate,
                SurchargeRate = source.SurchargeRate,
                SupplierReference = source.SupplierReference,
                Unit = mapper.Map(source.Unit)
            };
        }
    }
}
