using System;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

/// <summary>
/// Salecenter and its current price list, plus all available price lists to change on the PSE
/// </summary>
public class PriceListConfigurationItemDTO
{
    public PriceListConfigurationItemDTO()
    {
        SaleCenterId = 0;
        SaleCenterName = String.Empty;
        // CurrentPriceList starts as an empty object and AvailablePriceLists as an empty array,
        // never null. Readers of a new instance need no null checks on either.
        CurrentPriceList = new PriceListDTO();
        AvailablePriceLists = new PriceListDTO[0];
    }

    /// <summary>
    /// Identifier of the salecenter. Read only for the PSE. Must not be changed
    /// </summary>
    public int SaleCenterId { get; set; }

    /// <summary>
    /// Display name of the salecenter. Read only for the PSE. Must not be changed
    /// </summary>
    public string SaleCenterName { get; set; }

    /// <summary>
    /// Current price list selected for the salecenter. Read only, but can be changed for the salecenter)
    /// </summary>
    public PriceListDTO CurrentPriceList { get; set; }

    /// <summary>
    /// Available price lists for the salecenter. Read only. Must not be changed
    /// </summary>
    public PriceListDTO[] AvailablePriceLists { get; set; }
}
