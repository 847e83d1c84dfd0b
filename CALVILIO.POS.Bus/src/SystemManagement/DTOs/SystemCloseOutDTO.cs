/*
 * Carries one close-out: its number, business day, workplace, gross, net and tax amounts, and a
 * print preview of the report. BusinessDay starts at DateTime.MinValue, and the three amounts are
 * set independently; nothing here ties them together.
 */
using CALVILIO.POS.Bus.Printing.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SystemCloseOutDTO
{
    public SystemCloseOutDTO()
    {
        Id =  0;
        WorkplaceId = 0;
        WorkplaceName = "";
        Number = 0;
        BusinessDay = DateTime.MinValue;
        GrossAmount = 0;
        NetAmount = 0;
        TaxAmount = 0;
        ReportPreview = new PrintPreviewDTO();
    }

    public int Number { get; set; }
    public DateTime BusinessDay { get; set; }
    public PrintPreviewDTO ReportPreview { get; set; }
    public decimal NetAmount { get; set; }
    public decimal GrossAmount { get; set; }
    public decimal TaxAmount { get; set; }
    public int WorkplaceId { get; set; }
    public string WorkplaceName { get; set; }
    public int Id { get; set; }
}
