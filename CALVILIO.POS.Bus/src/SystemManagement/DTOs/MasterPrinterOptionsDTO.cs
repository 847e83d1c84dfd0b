/*
 * Holds a master printer's name and five flags choosing which preparation areas it includes.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

using CALVILIO.POS.Common.Ordering;

public class MasterPrinterOptionsDTO
{
    public string Name { get; set; }
    public bool IncludeBar { get; set; }
    public bool IncludeCold { get; set; }
    public bool IncludeDessert { get; set; }
    public bool IncludeKitchen { get; set; }
    public bool IncludeWarm { get; set; }

    /// <summary>
    /// Starts with bar left out and cold, dessert, kitchen and warm included, so a new master
    /// printer covers four of the five areas.
    /// </summary>
    public MasterPrinterOptionsDTO()
    {
        this.Name = string.Empty;
        this.IncludeBar = false;
        this.IncludeCold = true;
        this.IncludeDessert = true;
        this.IncludeKitchen = true;
        this.IncludeWarm = true;
    }
}
