/*
 * Lists system close-outs within a date range for the requested POS groups. The repository returns
 * them, and each domain SystemCloseOut is mapped to a DTO for the response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetSystemCloseOutsHandler : AutoCommitMessageHandler<GetSystemCloseOutsRequest>
    {
        private readonly ISystemCloseOutRepository closeOutRepository;
        private readonly IMapper<Domain.Accounting.SystemCloseOut, CALVILIO.POS.Bus.SystemManagement.DTOs.SystemCloseOutDTO> mapper;

        public GetSystemCloseOutsHandler(ISystemCloseOutRepository closeOutRepository, IMapper<Domain.Accounting.SystemCloseOut, CALVILIO.POS.Bus.SystemManagement.DTOs.SystemCloseOutDTO> mapper) : base()
        {
            this.closeOutRepository = closeOutRepository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetSystemCloseOutsRequest request)
        {
            // GetBetween receives From, To and the POS group ids as given. Every result is mapped
            // and collected into an array in the repository's order, and no matches give an empty
            // array.
            var dtos = closeOutRepository.GetBetween(request.From, request.To, request.PosGroupIds)
                .Select(x => mapper.Map(x))
                .ToArray();

            return new GetSystemCloseOutsResponse
            {
                SystemCloseOuts = dtos
            };
        }
    }
}
