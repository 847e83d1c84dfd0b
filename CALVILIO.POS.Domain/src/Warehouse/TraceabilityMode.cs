using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Domain.Warehouse
{
    /// <summary>
    /// Defines the two traceability mode available to companies.
    /// Option selected in <see cref="PosParameters"/>
    /// </summary>
    public enum TraceabilityMode
    {
        /// <summary>
        /// Batch Number
        /// </summary>
        [LocalizableDescription("ENUM_TRACEABILITY_MODE_LOT_NUMBER")]
        LotNumber, 

        /// <summary>
        /// Serial Number
        /// </summary>
        [LocalizableDescription("ENUM_TRACEABILITY_MODE_SERIAL_NUMBER")]
        SerialNumber
    }
}
