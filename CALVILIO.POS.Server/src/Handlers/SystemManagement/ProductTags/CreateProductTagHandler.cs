/*
 * Answers a create-product-tag request with a blank edit form and saves nothing. A new domain
 * ProductTag is mapped to the edition DTO, so the client starts from the entity's default values.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductTags
{
    public class CreateProductTagHandler : AutoCommitMessageHandler<CreateProductTagRequest>
    {
        private readonly IMapper<ProductTag, ProductTagForEditionDTO> mapper;

        public CreateProductTagHandler(IMapper<ProductTag, ProductTagForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(CreateProductTagRequest request)
        {
            // The DTO comes from an entity that is never stored. Its Id should stay 0, which later
            // makes SaveProductTagHandler create a new tag rather than load one.
            var productTag = mapper.Map(new ProductTag());

            return new CreateProductTagResponse
            {
                Data = productTag
            };
        }
    }
}
