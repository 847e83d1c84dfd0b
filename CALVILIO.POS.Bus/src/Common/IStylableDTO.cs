using CALVILIO.POS.Bus.Common.DTOs;

namespace CALVILIO.POS.Bus.Common
{
    /// <summary>
    /// Interfaç que és heretada per tots els DTOs que contenen dades de Style
    /// </summary>
    public interface IStylableDTO
    {
        /// <summary>
        /// Estil de l'element
        /// </summary>
        StyleDTO Style { get; }
    }
}
