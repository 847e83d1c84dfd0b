using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public class ScaleTicketDTO
{
    /// <summary>
    /// Name of the device (printer, display, ...)
    /// </summary>
    public string Scale { get; set; }

    public string Ticket { get; set; }
    public string User { get; set; }
    public DateTime Date { get; set; }
    public decimal Total { get; set; }
    public ScaleTicketItemDTO[] Items { get; set; }

    /// <summary>
    /// To be used by the driver to know if the ticket plugin is overloaded
    /// </summary>
    public int ItemsCount { get; set; }

    /// <summary>
    /// ItemsCount is set independently of Items. They start as 0 and an empty array, and nothing
    /// here keeps them equal.
    /// </summary>
    public ScaleTicketDTO()
    {
        Scale = String.Empty;
        Ticket = String.Empty;
        User = String.Empty;
        Date = DateTime.MinValue;
        Total = 0;
        Items = new ScaleTicketItemDTO[0];
        ItemsCount = 0;
    }
}
