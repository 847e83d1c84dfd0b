/*
 * Describes software by name, version and device identifier, each starting as an empty string so
 * none is null.
 */
namespace CALVILIO.POS.Bus.TicketBAI.DTOs;

public class SoftwareDTO
{
    public SoftwareDTO()
    {
        Name = string.Empty;
        Version = string.Empty;
        DeviceId = string.Empty;
    }

    public string Name { get; set; }
    public string Version { get; set; }
    public string DeviceId { get; set; }
}
