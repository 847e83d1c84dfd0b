/*
 * Loads the workplace named by the request's id and returns whatever users the widget DAO gives
 * for it, with no further filtering. How a missing workplace is handled is left to the repository
 * and DAO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Hub.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Hub
{
    public class GetUserWidgetHandler : AutoCommitMessageHandler<GetUsersWidgetRequest>
    {
        private readonly IWorkplaceRepository workplaceRepository;
        private readonly IWidgetDAO widgetDao;

        public GetUserWidgetHandler(IWidgetDAO widgetDao, IWorkplaceRepository workplaceRepository)
        {
            this.widgetDao = widgetDao;
            this.workplaceRepository = workplaceRepository;
        }

        protected override AbstractMessage Process(GetUsersWidgetRequest request)
        {
            var workplace = workplaceRepository.FindById(request.WorkplaceId);
            var dtos = widgetDao.GetUsers(workplace);
            return new GetUsersWidgetResponse {Users = dtos};
        }
    }
}
