/*
 * Ingredient row from a search, where setting the comma-separated BarcodeSummary also rebuilds the
 * Barcodes array.
 */
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
public class IngredientSearchResultDTO
{
    public IngredientSearchResultDTO()
    {
        Id = 0;
        Name = "";
        Family = "";
        // Replaced right after by the BarcodeSummary setter.
        Barcodes = [];
        BarcodeSummary = "";
        PLU = "";
        BaseUnit = "";
        CategorySummary = "";
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public string Family { get; set; }
    public string[] Barcodes { get; set; }
    private string barcodeSummary;
    public string BarcodeSummary
    {
        get
        {
            return barcodeSummary;
        }
        // Splits on commas each time the summary is set. "123,456" gives two entries, null gives
        // an empty array, and an empty string gives one empty entry. Setting Barcodes directly
        // leaves the summary unchanged.
        set
        {
            barcodeSummary = value;
            Barcodes = barcodeSummary?.Split(',') ?? Array.Empty<string>();
        }
    }
    public string PLU { get; set; }
    public string BaseUnit { get; set; }
    public string CategorySummary { get; set; }
}
}
