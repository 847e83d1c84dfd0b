/*
 * Maps a settings file to its editing DTO by copying id, name, type and content.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class SettingsFileToSettingsFileForEditionDTOMapper : IMapper<SettingsFile, SettingsFileForEditionDTO>
    {
        public SettingsFileForEditionDTO Map(SettingsFile source)
        {
            // A null source yields an empty DTO instead of an exception.
            if (source == null)
            {
                return new SettingsFileForEditionDTO();
            }

            return new SettingsFileForEditionDTO
            {
                Id = source.Id,
                Name = source.Name,
                Type = source.Type,
                Content = source.Content
            };
        }
    }
}
