/*
 * Pairs a ticket line id with a product array that, having no constructor, starts null.
 */
namespace CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

public class TicketLinesWithUnassignedProductLotDTO
{
    public int TicketLineId { get; set; }
    
    public ProductToAssignLotDTO[] UnnasignedProducts {get;set;}
}
