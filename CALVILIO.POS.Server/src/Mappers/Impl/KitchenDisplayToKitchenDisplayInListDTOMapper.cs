using System;

using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Kitchen.Displays;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Represents a kitchen display mapper to convert 
    /// KitchenDisplay domain objects to the Data Transfer 
    /// Object KitchenDisplayInListDTO.
    /// </summary>
    public class KitchenDisplayToKitchenDisplayInListDTOMapper: IMapper<KitchenDisplay,KitchenDisplayInListDTO>
    {
        /// <summary>
        /// Converts an KitchenDisplay domain object to its corresponding Data Transfer Object.
        /// </summary>
        /// <param name="source">The domain object.</param>
        /// <returns>The corresponding Data Transfer Object.</returns>
        public KitchenDisplayInListDTO Map(KitchenDisplay source)
        {
            // Only the identity, the name and the type are mapped, so list rows need no repository
            // access.
            return new KitchenDisplayInListDTO
            {
                Id                    = source.Id,
                Name                  = source.Name,        
                Type                  = source.Type          
            };
        }
    }
}
