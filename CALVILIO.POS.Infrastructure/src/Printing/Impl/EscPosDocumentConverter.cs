/*
 * Turns a textual document into bytes for a named printer. It loads that printer's settings,
 * builds an EscPosDocument from the text, the settings and the image command builder, and returns
 * its bytes. Settings are loaded again on every call.
 */
namespace CALVILIO.POS.Infrastructure.Printing.Impl
{
	using Domain.Infrastructure;

	public class EscPosDocumentConverter : IDocumentConverter
	{
		private readonly IPrinterSettingsProvider translatorFactory;
		private readonly IImageCommandBuilder imageCommandBuilder;

		public EscPosDocumentConverter(
			IPrinterSettingsProvider translatorFactory,
			IImageCommandBuilder imageCommandBuilder
		)
		{
			this.translatorFactory = translatorFactory;
			this.imageCommandBuilder = imageCommandBuilder;
		}

		public byte[] ConvertToPrinterDocument(string printer, string document)
		{
			PrinterSettings translator = translatorFactory.Load(printer);
			EscPosDocument escDocument = new EscPosDocument(document, translator, imageCommandBuilder);
			return escDocument.ToByteArray();
		}
	}
}
