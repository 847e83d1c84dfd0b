/*
 * Content for printing a sample label: text, barcode, lot number and notes, dates, size, color,
 * allergens and label lines. Strings and arrays start empty rather than null.
 */
using System;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Printing.DTOs
{
    public class SampleLabelDTO
    {
        public SampleLabelDTO()
        {
            LabelContent = "";
            Barcode = "";
            // The dates here are not nullable, so the defaults span the full range, with
            // PackingDate at MinValue and ExpirationDate at MaxValue.
            PackingDate = DateTime.MinValue;
            ExpirationDate = DateTime.MaxValue;
            LabelLines = new string[0];
            LotNumber = "";
            LotNotes = "";
            Size = "";
            Color = "";
            Allergens = new AllergenInListDTO[0];
        }
        
        public string LabelContent { get; set; }
        public string Barcode { get; set; }
        public string LotNumber { get; set; }
        public DateTime PackingDate { get; set; }
        public DateTime ExpirationDate { get; set; }
        public string[] LabelLines { get; set; }
        public string Size { get; set; }
        public string Color { get; set; }
        public string LotNotes { get; set; }
        public AllergenInListDTO[] Allergens { get; set; }
    }
}
