/*
 * Loads one map's edition DTO by request id and returns it unchanged for editing. The work is pure
 * reading through IMapDAO, with no validation or auditing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Maps
{
    public class EditMapHandler : AutoCommitMessageHandler<EditMapRequest>
    {
        private readonly IMapDAO dao;

        public EditMapHandler(IMapDAO dao)
        {
            this.dao = dao;
        }

        protected override AbstractMessage Process(EditMapRequest request)
        {
            var map = dao.GetForEditionDTO(request.Id);

            return new EditMapResponse { Data = map };
        }
    }
}
