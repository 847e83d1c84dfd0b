/*
 * Header line plus data lines for labels in CSV form; both start empty, not null.
 */
namespace CALVILIO.POS.Bus.Printing.DTOs
{
    public class CsvLabelsFormatDTO
    {
        public CsvLabelsFormatDTO()
        {
            Header = "";
            Lines = new string[0];
        }

        public string Header { get; set; }
        public string[] Lines { get; set; }
    }
}
