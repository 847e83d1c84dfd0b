/*
 * Builds an edit form for a copy of an existing tag without storing anything. The tag is loaded,
 * mapped to its edition DTO, and then changed so that a later save creates a separate record.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductTags
{
    public class DuplicateProductTagHandler : AutoCommitMessageHandler<DuplicateProductTagRequest>
    {
        private readonly IProductTagRepository repository;
        private readonly IMapper<Domain.Catalogue.ProductTag, ProductTagForEditionDTO> mapper;

        public DuplicateProductTagHandler(IProductTagRepository repository, IMapper<Domain.Catalogue.ProductTag, ProductTagForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(DuplicateProductTagRequest request)
        {
            var productTagToDuplicate = repository.FindById(request.Id);

            var duplicated = mapper.Map(productTagToDuplicate);
            // Resetting Id to 0 is what makes SaveProductTagHandler build a new ProductTag instead
            // of overwriting the source tag.
            duplicated.Id = 0;
            // The name is passed through GetCopyOfText, so the copy's name differs from the
            // source's name.
            duplicated.Name = duplicated.Name.GetCopyOfText();

            return new DuplicateProductTagResponse
                   {
                       Data = duplicated
                   };
        }
    }
}
