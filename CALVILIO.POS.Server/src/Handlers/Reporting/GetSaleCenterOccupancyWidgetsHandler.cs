/*
 * Builds one occupancy widget for each sale center visible from a workplace. The workplace is
 * loaded by id, and a sale center is kept when it is valid for all POS groups or has a valid POS
 * group belonging to that workplace. The widget DAO supplies each kept center's occupancy, which
 * is paired with the center's id and name.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.Reporting.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting
{
    public class GetSaleCenterOccupancyWidgetsHandler : AutoCommitMessageHandler<GetSaleCenterOccupancyWidgetsRequest>
    {
        private readonly IWidgetDAO dao;
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly ISaleCenterRepository saleCenterRepository;

        public GetSaleCenterOccupancyWidgetsHandler(
            IWidgetDAO dao,
            ISaleCenterRepository saleCenterRepository,
            IWorkplaceRepository workplaceRepository)
        {
            this.dao = dao;
            this.saleCenterRepository = saleCenterRepository;
            this.workplaceRepository = workplaceRepository;
        }

        protected override AbstractMessage Process(GetSaleCenterOccupancyWidgetsRequest request)
        {
            var workplace = workplaceRepository.FindById(request.WorkplaceId);
            // The array is materialized before projection, so the repository is read once and the
            // filter is not re-run.
            var saleCenters = saleCenterRepository.FindAll()
                .Where(sc => sc.ValidForAllPosGroups || sc.ValidPosGroups.Any(x => x.Workplace == workplace))
                .ToArray();

            return new GetSaleCenterOccupancyWidgetsResponse
            {
                Occupancies = saleCenters
                    .Select(s => new SaleCenterOccupancyWidgetDTO
                    {
                        SaleCenterId = s.Id,
                        SaleCenterName = s.Name,
                        Occupancy = dao.GetOccupancy(s)
                    })
                    .ToArray()
            };
        }
    }
}
