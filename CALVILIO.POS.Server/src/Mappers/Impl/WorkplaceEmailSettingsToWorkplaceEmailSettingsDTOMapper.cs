using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Implements a <see cref="IMapper{WorkplaceEmailSettings,WorkplaceEmailSettingsDTO}"/>.
    /// </summary>
    public class WorkplaceEmailSettingsToWorkplaceEmailSettingsDTOMapper :
        IMapper<WorkplaceEmailSettings, WorkplaceEmailSettingsDTO>
    {

        #region Implementation of IMapper<WorkplaceEmailSettings,WorkplaceEmailSettingsDTO>

        /// <summary>
        /// Maps <see cref="WorkplaceEmailSettings"/> to <see cref="WorkplaceEmailSettingsDTO"/>.
        /// </summary>
        /// <param name="source">a <see cref="WorkplaceEmailSettings"/></param>
        /// <returns>a <see cref="WorkplaceEmailSettingsDTO"/></returns>
        public WorkplaceEmailSettingsDTO Map(WorkplaceEmailSettings source)
        {
            // Only the footer is carried over; the DTO has no other field set here.
            return new WorkplaceEmailSettingsDTO
            {
                Footer = source.Footer
            };
        }

        #endregion
    }
}
