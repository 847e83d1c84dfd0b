/*
 * Status of one point of sale: id, name, closed flag, optional open date, current amount and cash
 * flag. OpenDate stays null until it is set.
 */
using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

public class PointOfSaleStatusDTO
{
    public PointOfSaleStatusDTO()
    {
        Id = 0;
        Name = "";
        IsClosed = false;
        OpenDate = null;
        CurrentAmount = 0;
        AllowCashTransactions = false;
    }

    public int Id { get; set; }

    public string Name { get; set; }

    public bool IsClosed { get; set; }

    public DateTime? OpenDate { get; set; }

    public decimal CurrentAmount { get; set; }

    public bool AllowCashTransactions { get; set; }
}
