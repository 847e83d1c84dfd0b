/*
 * Returns the data sheets of several products, mapping each domain sheet the repository finds to a
 * DTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetProductDataSheetsHandler : AutoCommitMessageHandler<GetProductDataSheetsRequest>
    {
        private readonly IProductDataSheetRepository repository;
        private readonly IMapper<Domain.Catalogue.ProductDataSheet, Bus.SystemManagement.DTOs.ProductDataSheetDTO> mapper;

        public GetProductDataSheetsHandler(IProductDataSheetRepository repository, IMapper<Domain.Catalogue.ProductDataSheet, Bus.SystemManagement.DTOs.ProductDataSheetDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }
        
        protected override AbstractMessage Process(GetProductDataSheetsRequest request)
        {
            // Only the sheets the repository returns are mapped, in its order. Unlike the
            // single-product handler, no empty placeholder is added for a product without a sheet,
            // so the output can be shorter than ProductIds.
            var productDataSheets = repository.FindByProducts(request.ProductIds);

            return new GetProductDataSheetsResponse
            {
                DataSheets = productDataSheets.Select(mapper.Map).ToArray()
            };
        }
    }
}
