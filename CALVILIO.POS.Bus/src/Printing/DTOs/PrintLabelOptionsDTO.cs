/*
 * Choices offered when printing labels: names of InstalledPrinters and the ExistingLabels; both
 * start as empty arrays, not null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.Printing.DTOs
{
    public class PrintLabelOptionsDTO
    {
        public PrintLabelOptionsDTO()
        {
            InstalledPrinters = new string[0];
            ExistingLabels = new LabelInListDTO[0];
        }

        public string[] InstalledPrinters { get; set; }
        public LabelInListDTO[] ExistingLabels { get; set; }
    }
}
