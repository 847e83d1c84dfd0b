/*
 * Loads one product and returns its sizes and colors, each mapped to its DTO through an injected
 * mapper and packed into a SizesAndColorsDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class GetSizeAndColorsHandler
        : AutoCommitMessageHandler<GetSizesAndColorsRequest>
    {
        private readonly IMapper<Size, SizeDTO> sizeMapper;
        private readonly IMapper<Color, ColorDTO> colorMapper;
        private readonly IProductRepository repository;

        public GetSizeAndColorsHandler(IMapper<Size, SizeDTO> sizeMapper,
            IMapper<Color, ColorDTO> colorMapper, IProductRepository repository)
        {
            this.sizeMapper = sizeMapper;
            this.colorMapper = colorMapper;
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetSizesAndColorsRequest request)
        {
            // Sizes and colors are read from the product entity and mapped one by one; each array
            // keeps the order of the entity's collection.
            var product = repository.FindById(request.ProductId);
            return new GetSizesAndColorsResponse
            {
                SizesAndColors = new SizesAndColorsDTO
                {
                    Sizes = product.Sizes.Select(sizeMapper.Map).ToArray(),
                    Colors = product.Colors.Select(colorMapper.Map).ToArray()
                }
            };
        }
    }
}
