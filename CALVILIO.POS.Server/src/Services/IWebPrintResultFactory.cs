/*
 * Builds a WebPrintResultDTO under a file name from any of three print sources: a job batch, a
 * single job, or a preview.
 */
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Domain.Printing;

namespace CALVILIO.POS.Server.Services;

public interface IWebPrintResultFactory
{
    WebPrintResultDTO Create(PrintJobBatch batch, string fileName);
    WebPrintResultDTO Create(PrintJob job, string fileName);
    WebPrintResultDTO Create(PrintPreview preview, string fileName);
}
