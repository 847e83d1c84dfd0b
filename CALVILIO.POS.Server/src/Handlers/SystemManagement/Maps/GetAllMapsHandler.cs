/*
 * Returns every map in list form from IMapDAO.GetAllInListDTO as the response's All collection. No
 * filtering, paging or sorting happens in this handler.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Maps
{
    public class GetAllMapsHandler : AutoCommitMessageHandler<GetAllMapsRequest>
    {
        private readonly IMapDAO dao;

        public GetAllMapsHandler(IMapDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(GetAllMapsRequest request)
        {
            var maps = dao.GetAllInListDTO();

            return new GetAllMapsResponse() { All = maps };
        }
    }
}
