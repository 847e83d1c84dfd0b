/*
 * Immutable pair of strings produced by an external invoice submission, with EMPTY as a shared
 * instance whose two strings are both empty.
 */
namespace CALVILIO.POS.Server.Services
{
	public class DocumentExternalInfoInvoiceSubmitResult
	{
		private readonly string additionalData;
		private readonly string printData;

		public DocumentExternalInfoInvoiceSubmitResult(string additionalData, string printData)
		{
			this.additionalData = additionalData;
			this.printData = printData;
		}

		public string AdditionalData { get { return additionalData; } }
		public string PrintData { get { return printData; } }

		/// <summary>
		/// True only when both strings are null or empty, so a result carrying just one of them is
		/// not empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return string.IsNullOrEmpty(PrintData) && string.IsNullOrEmpty(AdditionalData);
			}
		}
		public static readonly DocumentExternalInfoInvoiceSubmitResult EMPTY = new DocumentExternalInfoInvoiceSubmitResult(
			string.Empty, string.Empty);
	}
}
