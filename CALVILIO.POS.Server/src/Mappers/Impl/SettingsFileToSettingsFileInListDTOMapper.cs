/*
 * Maps a settings file to a list row holding only its id and name. A null source gives an empty
 * row instead of throwing.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SettingsFileToSettingsFileInListDTOMapper : IMapper<SettingsFile, SettingsFileInListDTO>
    {
        public SettingsFileInListDTO Map(SettingsFile source)
        {
            if (source == null)
            {
                return new SettingsFileInListDTO();
            }

            return new SettingsFileInListDTO
            {
                Id = source.Id,
                Name = source.Name
            };
        }
    }
}
