using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.Common
{
    /// <summary>
    /// Interfaç que és heretada per tots els DTOs que contenen dades de Style
    /// </summary>
    public interface IStylableForEditionDTO
    {
        /// <summary>
        /// Get-only here, so an implementer may keep the instance fixed and expose changes only
        /// through its members.
        /// </summary>
        StyleForEditionDTO Style { get; }
    }
}
