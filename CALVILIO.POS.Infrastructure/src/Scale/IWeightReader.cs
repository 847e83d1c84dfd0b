/*
 * Reads weights from a scale configured by serial port settings, exposing the current weight until
 * it is stopped.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Infrastructure.Scale
{
    public interface IWeightReader
    {
        Weight Current { get; }

        bool TryStart(SerialPortConfigurationDTO scaleConfig, out string failReason);

        void Stop();
    }
}
