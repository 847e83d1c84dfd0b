/*
 * Converts a catalogue barcode into its DTO by copying the value and passing colour and size to
 * the injected colour and size mappers.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ProductBarcodeToProductBarcodeDTOMapper(IMapper<Color, ColorDTO> colorMapper, IMapper<Size, SizeDTO> sizeMapper) : IMapper<ProductBarcode, ProductBarcodeDTO>
    {
        public ProductBarcodeDTO Map(ProductBarcode source)
        {
            // Color and Size go to their mappers unchecked, so a null colour or size is handled
            // however those mappers handle it.
            return new ProductBarcodeDTO()
            {
                Value = source.Value,
                Color = colorMapper.Map(source.Color),
                Size = sizeMapper.Map(source.Size)
            };
        }
    }
}
