/*
 * Pairs a serial number with an error message, and both start as empty strings.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class PurchaseDocumentErrorDTO
{
    public PurchaseDocumentErrorDTO()
    {
        this.SerialNumber = string.Empty;
        this.Error = string.Empty;
    }

    public string SerialNumber { get; set; }
    public string Error { get; set; }
}
