/*
 * Holds one production document as a list row, with the warehouse as display text and a total
 * cost, and defaults to zero, MinValue and empty strings.
 */
using System;
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.Warehouse.DTOs;

public class ProductionInListDTO : IWithIdentity
{
    public ProductionInListDTO()
    {
        this.Id = 0;
        this.Date = DateTime.MinValue;
        this.DocumentNumber = string.Empty;
        this.Notes = string.Empty;
        this.Warehouse = string.Empty;
        this.TotalCostPrice = decimal.Zero;
    }

    public int Id { get; set; }
    public DateTime Date { get; set; }
    public string? DocumentNumber { get; set; }
    public string? Notes { get; set; }
    public string Warehouse { get; set; }
    public decimal TotalCostPrice { get; set; }
}
