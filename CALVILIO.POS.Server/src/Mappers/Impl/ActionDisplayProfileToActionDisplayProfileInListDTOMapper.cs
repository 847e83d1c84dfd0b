/*
 * Maps an action display profile to the short list-row DTO. Only its id, name, type and value
 * button size are copied; action lists and layout settings are left out.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Display;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class ActionDisplayProfileToActionDisplayProfileInListDTOMapper
        : IMapper<ActionDisplayProfile, ActionDisplayProfileInListDTO>
    {
        public ActionDisplayProfileInListDTO Map(ActionDisplayProfile source)
        {
            return new ActionDisplayProfileInListDTO
            {
                Id = source.Id,
                Name = source.Name,
                Type = source.Type,
                ValueButtonSize = source.ValueButtonSize
            };
        }
    }
}
