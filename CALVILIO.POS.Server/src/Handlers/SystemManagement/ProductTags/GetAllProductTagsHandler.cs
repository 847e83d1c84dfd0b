/*
 * Reads every product tag from the repository and returns them as list-row DTOs, one per tag, in
 * the order FindAll gives them.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ProductTags
{
    /// <summary>
    /// Returns every product tag, mapped to list rows, with no filtering or paging.
    /// </summary>
    public class GetAllProductTagsHandler : AutoCommitMessageHandler<GetAllProductTagsRequest>
    {
        private readonly IProductTagRepository repository;
        private readonly IMapper<Domain.Catalogue.ProductTag, ProductTagInListDTO> mapper;

        public GetAllProductTagsHandler(IProductTagRepository repository, IMapper<Domain.Catalogue.ProductTag, ProductTagInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetAllProductTagsRequest request)
        {
            // ToArray runs the mapping at once, while Process is still running, so the response
            // carries finished rows rather than a deferred query. When there are no tags, the
            // array is empty.
            return new GetAllProductTagsResponse
            {
                All = repository.FindAll().Select(mapper.Map).ToArray()
            };
        }
    }
}
