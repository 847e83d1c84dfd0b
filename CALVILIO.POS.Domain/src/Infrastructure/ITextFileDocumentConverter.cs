/*
 * Converts a text document into the bytes that are sent to a printer.
 */
namespace CALVILIO.POS.Domain.Infrastructure
{
	public interface ITextFileDocumentConverter
	{
		byte[] ConvertToPrinterDocument(string document);
	}
}
