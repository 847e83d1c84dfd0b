using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Common
{
    /// <summary>
    /// Interfaç que és heretada per tots els DTOs que es poden assignar a múltiples grups de terminals
    /// </summary>
    public interface IAssignableDTOToPosGroups
    {
        /// <summary>
        /// Array de grups de terminals vàlids pel DTO
        /// </summary>
        PosGroupInListDTO[] ValidPosGroups { get; set; }

        /// <summary>
        /// Boolean que indica si el DTO és vàlid per tots els grups de terminals existents
        /// </summary>
        bool ValidForAllPosGroups { get; set; }

        /// <summary>
        /// Array de grups de terminals que existeixen actualment a la base de dades
        /// </summary>
        PosGroupInListDTO[] ExistingPosGroups { get; }
    }
}
