/*
 * Identifies the supplier attached to a product by Id and fiscal name, with a flag marking it as
 * internal that starts false.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SupplierInProductDTO
{
    public SupplierInProductDTO()
    {
        Id = 0;
        FiscalName = string.Empty;
        IsInternalSupplier = false;
    }

    public int Id { get; set; }
    public string FiscalName { get; set; }

    public bool IsInternalSupplier { get; set; }
}
