/*
 * Returns the sale centers that the data service yields for the user who sent the request, mapped
 * to the same in-list DTO as the full listing.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using System.Linq;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SaleCenters
{
    public class GetSaleCentersByUserHandler : AutoCommitMessageHandler<GetSaleCentersByUserRequest>
    {
        readonly IDataByUserService dataService;
        readonly IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterInListDTO> mapper;

        public GetSaleCentersByUserHandler(IDataByUserService dataService, IMapper<SaleCenter, Bus.SystemManagement.DTOs.SaleCenterInListDTO> mapper)
        {
            this.dataService = dataService;
            this.mapper = mapper;
        }

        protected override Bus.Common.Messages.AbstractMessage Process(GetSaleCentersByUserRequest request)
        {
            // The sender must carry a user id, because reading Value on an empty nullable throws
            // InvalidOperationException. The result is materialized with ToArray before it is
            // returned.
            return new GetSaleCentersByUserResponse
                       {
                           All = dataService.GetSaleCentersBy(request.Sender.UserId.Value).Select(mapper.Map).ToArray(),
                       };
        }
    }
}
