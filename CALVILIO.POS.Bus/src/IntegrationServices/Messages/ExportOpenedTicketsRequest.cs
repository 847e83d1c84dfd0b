/*
 * Request holding a fresh ExportOpenedTicketsParamsDTO per instance, so Params starts non-null,
 * and a SerializationFormat that defaults to Xml.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ExportOpenedTicketsRequest : Common.Messages.AbstractMessage
{
	public ExportOpenedTicketsRequest()
	{
		Params = new ExportOpenedTicketsParamsDTO();
		Format = SerializationFormat.Xml;
	}
	
	public ExportOpenedTicketsParamsDTO Params { get; set; }
	public SerializationFormat Format { get; set; }
}
