/*
 * Pairs a scale-enabled flag, false by default, with serial port settings that start at their own
 * defaults.
 */
namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public class ScaleConfigurationDTO
{
    public ScaleConfigurationDTO()
    {
        PortConfig = new SerialPortConfigurationDTO();
        ScaleEnabled = false;
    }

    public bool ScaleEnabled { get; set; }
    public SerialPortConfigurationDTO PortConfig { get; set; }
}
