/*
 * Report envelope with a From/To range, company texts and CancellationsByUserReportDTO rows that
 * start empty. It is the same shape and row type as CancellationsByUserAndProductReportDTO.
 */
using System;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CancellationsByUserAndTypeReportDTO
    {
        public CancellationsByUserAndTypeReportDTO()
        {
            this.To = DateTime.MinValue;
            this.From = DateTime.MinValue;
            this.Cancellations = new CancellationsByUserReportDTO[] { };
            this.CompanyDescription = string.Empty;
            this.CompanyDetails = string.Empty;
        }

        public DateTime To { get; set; }
        public DateTime From { get; set; }
        public CancellationsByUserReportDTO[] Cancellations { get; set; }
        public string CompanyDescription { get; set; }
        public string CompanyDetails { get; set; }
    }
}
