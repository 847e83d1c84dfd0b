/*
 * Maps a digital menu item's textual info to its editing DTO by copying name and text. A null
 * source yields an empty DTO instead of null, so callers always get an object.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class DigitalMenuItemExtraInfoToDigitalMenuItemExtraInfoForEditionDTOMapper : IMapper<DigitalMenuItemTextualInfo, DigitalMenuItemExtraInfoForEditionDTO>
    {
        public DigitalMenuItemExtraInfoForEditionDTO Map(DigitalMenuItemTextualInfo source)
        {
            if (source == null)
            {
                return new DigitalMenuItemExtraInfoForEditionDTO();
            }
            
            return new DigitalMenuItemExtraInfoForEditionDTO
                   {
                       Name = source.Name,
                       Text = source.Text
                   };
        }
    }
}
