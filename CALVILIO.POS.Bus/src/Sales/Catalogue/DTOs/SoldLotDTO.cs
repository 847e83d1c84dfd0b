/*
 * A lot's id and number, defaulting to zero and empty.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

#pragma warning disable // Disable all warnings

public class SoldLotDTO
{
    public int Id { get; set; }
    public string Number { get; set; }

    public SoldLotDTO()
    {
        Id = 0;
        Number = "";
    }
}
