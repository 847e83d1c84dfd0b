/*
 * Renders delivery notes to PDF and returns them zipped in one response. Each note found for the
 * requested ids is run through a print job batch built from a single RDL template. The PDF bytes
 * of its first preview become a file named by the note's serial number. The resulting array of
 * files is compressed with the ToZip extension. The repositories and the batch factory are only
 * used inside Process.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Domain.Factories;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Infrastructure.Extensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DeliveryNotes
{
    /// <summary>
    /// Renders one PDF per requested delivery note with the chosen template and returns them all in
    /// a single zip archive.
    /// </summary>
    public class GenerateDeliveryNotePdfsZipHandler : AutoCommitMessageHandler<GenerateDeliveryNotePdfsZipRequest>
    {
        private readonly IDeliveryNoteRepository deliveryNoteRepository;
        private readonly IPrintTemplateRepository repository;
        private readonly IPrintJobBatchFactory batchFactory;

        /// <summary>
        /// Dependencies are injected once and kept in read-only fields.
        /// </summary>
        public GenerateDeliveryNotePdfsZipHandler(IDeliveryNoteRepository deliveryNoteRepository, IPrintTemplateRepository repository, IPrintJobBatchFactory batchFactory)
        {
            this.deliveryNoteRepository = deliveryNoteRepository;
            this.repository = repository;
            this.batchFactory = batchFactory;
        }

        protected override AbstractMessage Process(GenerateDeliveryNotePdfsZipRequest request)
        {
            // Each note returned here yields exactly one file, in the order FindByIds returns
            // them.
            var notes = deliveryNoteRepository.FindByIds(request.DeliveryNoteIds);
            // The template is fetched once and shared by every note's batch, looked up as an
            // RdlTemplate.
            var template = repository.FindById<RdlTemplate>(request.TemplateId);
            // ToArray forces every PDF to be rendered at this point, before the zip is built.
            var files = notes.Select(dn =>
                                         {
                                             // Only the first preview of each batch is used, and
                                             // it is cast to PdfPrintPreview. The cast only works
                                             // because PdfFile is set just before GetPrintPreview
                                             // is called.
                                             var batch = batchFactory.Create("PDF", template, dn);
                                             batch.PrintPreviewType = RdlPrintPreviewType.Pdf;
                                             var preview = (PdfPrintPreview) batch.GetPrintPreview()[0];
                                             return new FileContentDTO
                                             {
                                                 FileName = $"{dn.SerialNumber}.pdf",
                                                 Data = preview.Content
                                             };
                                         }).ToArray();
            // The response carries only the zip, not the individual files.
            return new GenerateDeliveryNotePdfsZipResponse
                       {
                           File = files.ToZip()
                       };
        }
    }
}
