/*
 * Returns the data sheet of one product as a DTO, mapping the domain sheet found by product id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.Warehouse
{
    public class GetProductDataSheetHandler : AutoCommitMessageHandler<GetProductDataSheetRequest>
    {
        private readonly IProductDataSheetRepository repository;
        private readonly IMapper<Domain.Catalogue.ProductDataSheet, Bus.SystemManagement.DTOs.ProductDataSheetDTO> mapper;

        public GetProductDataSheetHandler(IProductDataSheetRepository repository, IMapper<Domain.Catalogue.ProductDataSheet, Bus.SystemManagement.DTOs.ProductDataSheetDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }
        
        protected override AbstractMessage Process(GetProductDataSheetRequest request)
        {
            var productDataSheet = repository.FindByProduct(request.ProductId);

            // A product without a sheet gets a new empty DTO instead of null, so callers always
            // receive an object. They must tell "no sheet" apart by its contents.
            return new GetProductDataSheetResponse
            {
                DataSheet = productDataSheet != null ? mapper.Map(productDataSheet) : new Bus.SystemManagement.DTOs.ProductDataSheetDTO()
            };
        }
    }
}
