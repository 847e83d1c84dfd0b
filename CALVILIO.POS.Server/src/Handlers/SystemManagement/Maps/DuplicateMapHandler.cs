/*
 * Hands the client an editable copy of an existing map without saving anything.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Maps
{
    public class DuplicateMapHandler : AbstractMessageHandler<DuplicateMapRequest>
    {
        private readonly IMapDAO dao;

        public DuplicateMapHandler(IMapDAO dao)
        {
            this.dao = dao;
        }

        public override AbstractMessage Handle(DuplicateMapRequest message)
        {
            var map = dao.GetForEditionDTO(message.Id);
            // Setting Id to 0 drops the source map's identifier from the copy. The name gets a
            // copy-of marker through GetCopyOfText.
            map.Id = 0;
            map.Name = map.Name.GetCopyOfText();

            return new DuplicateMapResponse() { Data = map };
        }
    }
}
