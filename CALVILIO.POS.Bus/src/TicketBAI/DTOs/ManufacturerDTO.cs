/*
 * Carries a manufacturer's tax identifier and fiscal name, both starting as empty strings.
 */
namespace CALVILIO.POS.Bus.TicketBAI.DTOs;

public class ManufacturerDTO
{
    public ManufacturerDTO()
    {
        Cif = string.Empty;
        FiscalName = string.Empty;
    }

    public string Cif { get; set; }
    public string FiscalName { get; set; }
}
