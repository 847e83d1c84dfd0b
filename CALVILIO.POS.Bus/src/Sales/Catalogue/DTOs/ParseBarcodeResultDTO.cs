/*
 * Result of parsing a barcode: the products found plus two flags about scale tickets, all starting
 * empty or false.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

#pragma warning disable // Disable all warnings

public class ParseBarcodeResultDTO
{
    public ParsedBarcodeProductDTO[] Products { get; set; }

    public bool IsScaleTicketBarcode { get; set; }

    public bool ScaleTicketWasAlreadyRead { get; set; }

    public ParseBarcodeResultDTO()
    {
        Products = new ParsedBarcodeProductDTO[0];
        IsScaleTicketBarcode = false;
        ScaleTicketWasAlreadyRead = false;
    }
}
