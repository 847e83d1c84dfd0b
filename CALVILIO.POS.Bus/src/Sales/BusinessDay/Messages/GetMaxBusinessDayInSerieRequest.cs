/*
 * Request for the latest business day in the document serie of the given document type and POS.
 * The defaults are BasicInvoice and POS id 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;

namespace CALVILIO.POS.Bus.Sales.BusinessDay.Messages;

[TypeScriptMessage]
public class GetMaxBusinessDayInSerieRequest : AbstractMessage
{
	public GetMaxBusinessDayInSerieRequest()
	{
		DocumentType = DocumentType.BasicInvoice;
		PosId = 0;
	}
	public DocumentType DocumentType { get; set; }
	public int PosId { get; set; }
}
