/*
 * Checks a map's name before saving and returns the problems as notifications tied to the Name
 * property. The name is trimmed. It must not be empty and must not match another map's name
 * regardless of case. At most one message is produced. An empty message array means the map
 * passed.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Maps
{
    public class ValidateMapHandler : AbstractMessageHandler<ValidateMapRequest>
    {
        private readonly IMapDAO dao;

        public ValidateMapHandler(IMapDAO dao)
        {
            this.dao = dao;
        }

        public override AbstractMessage Handle(ValidateMapRequest message)
        {
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var messages = new List<NotificationMessageDTO>();
                var maps = dao.GetAllInListDTO();
                // Trimming happens before both checks, so a name made only of spaces counts as
                // empty.
                var mapName = message.Data.Name.Trim();
                var mapId = message.Data.Id;

                // The uniqueness test skips the map with the same Id, so editing keeps a map's own
                // name valid. For example, the request " Terrace " with Id 0 clashes with a stored
                // "terrace" with Id 5. The same request with Id 5 does not clash.
                if (string.IsNullOrEmpty(mapName))
                {
                    messages.Add(new NotificationMessageDTO 
                    { 
                        PropertyName = nameof(message.Data.Name)
                        , MessageText = Localize.Text(Res.Msg.MSG_MAP_NAME_SHOULD_NOT_BE_EMPTY) 
                    });
                }
                else if (maps.Any(map => map.Name.ToLower() == mapName.ToLower() && mapId != map.Id))
                    messages.Add(new NotificationMessageDTO 
                    { 
                        PropertyName = nameof(message.Data.Name)
                        , MessageText = Localize.Text(Res.Msg.MSG_MAP_NAME_SHOULD_BE_UNIQUE) 
                    });

                tx.Commit();

                return new ValidateMapResponse { Notification = new NotificationDTO 
                    {
                        Messages = messages.ToArray() 
                    }
                };
            }
        }
    }
}
