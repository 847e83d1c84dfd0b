/*
 * Returns a blank product edit form built from a new, unsaved Product. Unlike the auto-commit
 * handlers, it overrides Handle itself and runs the mapping inside a transaction it opens on the
 * current unit of work.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
    public class CreateProductHandler : AbstractMessageHandler<CreateProductRequest>
    {
        private readonly IMapper<Product, ProductForEditionDTO> mapper;

        public CreateProductHandler(IMapper<Product, ProductForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreateProductRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var productDto = mapper.Map(new Product());

                // The commit comes before the response is built; if Map throws, Commit is skipped
                // and the using block still disposes the transaction.
                tx.Commit();

                return new CreateProductResponse
                {
                    Data = productDto
                };
            }
        }
    }
}
