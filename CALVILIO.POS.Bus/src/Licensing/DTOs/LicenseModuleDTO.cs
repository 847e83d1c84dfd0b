namespace CALVILIO.POS.Bus.Licensing.DTOs;

/// <summary>
/// Module name with a count; Quantity starts at 0.
/// </summary>
public class LicenseModuleDTO
{
    public LicenseModuleDTO()
    {
        Name = string.Empty;
        Quantity = 0;
    }

    /// <summary>
    /// Gets or sets the value of Name.
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// Gets or sets the value of Quantity.
    /// </summary>
    public int Quantity { get; set; }
}
