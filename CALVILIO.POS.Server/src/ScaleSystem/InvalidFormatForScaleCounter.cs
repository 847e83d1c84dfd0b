/*
 * Records one sale format that could not be exported to a scale counter, together with the reason,
 * fixed at construction.
 */
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.ScaleSystem
{
    public class InvalidFormatForScaleCounter
    {
        public InvalidFormatForScaleCounter(SaleFormat format, InvalidFormatForScaleCounterType type)
        {
            Format = format;
            Type = type;
        }

        public SaleFormat Format { get; private set; }
        
        public InvalidFormatForScaleCounterType Type { get; private set; }
    }
}
