/*
 * Loads one product by id and returns it mapped to a ProductForEditionDTO for editing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class EditProductHandler : AbstractMessageHandler<EditProductRequest>
    {
        private readonly IProductRepository repository;
        private readonly IMapper<Product, ProductForEditionDTO> mapper;

        public EditProductHandler(IProductRepository repository, IMapper<Product, ProductForEditionDTO> mapper)
        {
            this.repository= repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(EditProductRequest message)
        {
            // The transaction is opened but neither committed nor rolled back here; disposal ends
            // it. Mapping runs inside the block, so everything the mapper reads from the product
            // is loaded while the transaction is open.
            using (UnitOfWork.Current.BeginTransaction())
            {
                var product = repository.FindProductById(message.Id);

                return new EditProductResponse { Data = mapper.Map(product) };
            }
        }
    }
}
