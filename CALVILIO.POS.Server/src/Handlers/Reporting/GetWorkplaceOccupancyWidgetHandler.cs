/*
 * Builds the occupancy widget for one workplace. The workplace is loaded by id, its id and name
 * are copied into the DTO, and the widget DAO computes occupancy for it as a collection made by
 * AsArray.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetWorkplaceOccupancyWidgetHandler : AutoCommitMessageHandler<GetWorkplaceOccupancyWidgetRequest>
    {
        private readonly IWidgetDAO dao;
        private readonly IWorkplaceRepository repository;

        public GetWorkplaceOccupancyWidgetHandler(
            IWidgetDAO dao,
            IWorkplaceRepository repository)
        {
            this.dao = dao;
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetWorkplaceOccupancyWidgetRequest request)
        {
            // The loaded workplace is dereferenced without a null check, so the requested id must
            // match an existing workplace.
            var workplace = repository.FindById(request.WorkplaceId);

            return new GetWorkplaceOccupancyWidgetResponse()
            {
                Occupancy = new WorkplaceOccupancyWidgetDTO()
                {
                    WorkplaceId = workplace.Id,
                    WorkplaceName = workplace.Name,
                    Occupancy = dao.GetOccupancy(workplace.AsArray()),
                },
            };
        }
    }
}
