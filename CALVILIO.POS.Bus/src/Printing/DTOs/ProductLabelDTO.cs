/*
 * Data for printing one product's label: name, barcode, three prices and their alternatives, lot
 * number and notes, packing and expiration dates, size, color, allergens and extra label lines.
 * Prices and dates are nullable and start null, so a label may lack any of them, while strings and
 * arrays start empty.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Printing.DTOs
{
    public class ProductLabelDTO
    {
        public ProductLabelDTO()
        {
            ProductId = 0;
            ProductName = "";
            Barcode = "";
            // A null price means no value, which is distinct from a price of 0.
            MainPrice = null;
            AddinPrice = null;
            MenuItemPrice = null;
            AlternativeMainPrice = null;
            AlternativeAddinPrice = null;
            AlternativeMenuItemPrice = null;
            PackingDate = null;
            ExpirationDate = null;
            LotNumber = "";
            LotNotes = "";
            // Quantity starts at 1, unlike the 0 default in PurchasedOrProducedProductLabelDTO.
            Quantity = 1;
            LabelLines = new string[0];
            Size = "";
            Color = "";
            Allergens = new AllergenInListDTO[0];
        }

        public int ProductId { get; set; }
        public string ProductName { get; set; }
        public string Barcode { get; set; }
        public decimal? MainPrice { get; set; }
        public decimal? AddinPrice { get; set; }
        public decimal? MenuItemPrice { get; set; }
        public string LotNumber { get; set; }
        public DateTime? PackingDate { get; set; }
        public DateTime? ExpirationDate { get; set; }
        public int Quantity { get; set; }
        public string[] LabelLines { get; set; }
        public decimal? AlternativeMainPrice { get; set; }
        public decimal? AlternativeAddinPrice { get; set; }
        public decimal? AlternativeMenuItemPrice { get; set; }
        public string Size { get; set; }
        public string Color { get; set; }
        public string LotNotes { get; set; }
        public AllergenInListDTO[] Allergens { get; set; }
    }
}
