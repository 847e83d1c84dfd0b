namespace CALVILIO.POS.Domain.Infrastructure
{
    /// <summary>
    /// Converts documents from one format to another.
    /// </summary>
    public interface IDocumentConverter
    {
        /// <summary>
        /// Converts a document's content into a printer binary file.
        /// </summary>
        /// <param name="printer">Printer where the document will be printed.</param>
        /// <param name="document">Document to print.</param>
        /// <returns>Printer binary file.</returns>
        byte[] ConvertToPrinterDocument(string printer, string document);
    }
}
