/*
 * Wraps LotInReportDTO rows with a business name, Cif and fiscal name. The strings and array start
 * empty, and From and To both default to SystemTime.Today.
 */
using System;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class LotsReportDTO
    {
        public LotsReportDTO()
        {
            BusinessName = "";
            Cif = "";
            FiscalName = "";
            Lots = new LotInReportDTO[0];
            From = SystemTime.Today();
            To = SystemTime.Today();
        }

        public string BusinessName { get; set; }
        public string Cif { get; set; }
        public string FiscalName { get; set; }
        public LotInReportDTO[] Lots { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
    }
}
