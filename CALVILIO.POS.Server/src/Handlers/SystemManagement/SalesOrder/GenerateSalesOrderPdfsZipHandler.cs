/*
 * Builds one PDF per requested sales order from a single RDL print template and returns them all
 * packed in one zip archive. Process loads the orders by their ids and the template by its id. For
 * each order it creates a print job batch with that template, switches the preview type to PDF and
 * takes the bytes of the first preview. Each PDF becomes a named file entry, and the resulting
 * array is zipped through the ToZip extension.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SalesOrder;

public class GenerateSalesOrderPdfsZipHandler : AutoCommitMessageHandler<GenerateSalesOrderPdfsZipRequest>
{
	private readonly ISalesOrderRepository salesOrderRepository;
	private readonly IPrintTemplateRepository repository;
	private readonly IPrintJobBatchFactory batchFactory;

	public GenerateSalesOrderPdfsZipHandler(
		ISalesOrderRepository salesOrderRepository,
		IPrintTemplateRepository repository,
		IPrintJobBatchFactory batchFactory
	)
	{
		this.salesOrderRepository = salesOrderRepository;
		this.repository = repository;
		this.batchFactory = batchFactory;
	}

	protected override AbstractMessage Process(GenerateSalesOrderPdfsZipRequest request)
	{
		var salesOrders = this.salesOrderRepository.FindByIds(request.SalesOrderIds);
		var template = repository.FindById<CALVILIO.POS.Domain.Printing.Rdl.RdlTemplate>(request.TemplateId);
		// ToArray renders every PDF before zipping begins. Each file is named from the order's
		// serial number, so an order with serial number A-12 becomes A-12.pdf.
		var pdfFiles = salesOrders.Select(so =>
		{
			var batch = this.batchFactory.Create("PDF", template, so);
			// This must be set before GetPrintPreview is called, because the cast on the next line
			// expects the first preview to be a PdfPrintPreview.
			batch.PrintPreviewType = RdlPrintPreviewType.Pdf;
			// Only the first preview of the batch is used. A preview of any other type would make
			// the cast throw InvalidCastException.
			var pdfTicket = (CALVILIO.POS.Domain.Printing.Rdl.PdfPrintPreview)batch.GetPrintPreview()[0];

			return new CALVILIO.POS.Bus.Reporting.DTOs.FileContentDTO
			{
				FileName = $"{so.SerialNumber}.pdf",
				Data = pdfTicket.Content
			};
		}).ToArray();

		return new GenerateSalesOrderPdfsZipResponse
		{
			File = pdfFiles.ToZip()
		};
	}
}
