/*
 * Loads one stored product tag by the id in the request and returns it mapped to the edit-form
 * DTO, so the form starts from the saved values. The repository supplies the domain tag, and the
 * mapper turns it into the response data. Nothing is changed or saved.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductTags
{
    /// <summary>
    /// Loads an existing product tag and maps it to the form used for editing.
    /// </summary>
    public class EditProductTagHandler : AutoCommitMessageHandler<EditProductTagRequest>
    {
        private readonly IProductTagRepository repository;
        /// <summary>
        /// Maps to the edit DTO, the same shape the create and duplicate handlers return.
        /// </summary>
        private readonly IMapper<Domain.Catalogue.ProductTag, ProductTagForEditionDTO> mapper;

        public EditProductTagHandler(IProductTagRepository repository, IMapper<Domain.Catalogue.ProductTag, ProductTagForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(EditProductTagRequest request)
        {
            var productTag = repository.FindById(request.Id);

            return new EditProductTagResponse
            {
                Data = mapper.Map(productTag),
            };
        }

    }
}
