/*
 * Export request bundling an ExportDataParamsDTO, created fresh per instance, with a
 * SerializationFormat defaulting to Xml.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ExportDataRequest : Common.Messages.AbstractMessage
{
	public ExportDataRequest()
	{
		Params = new ExportDataParamsDTO();
		Format = SerializationFormat.Xml;
	}

	public ExportDataParamsDTO Params { get; set; }
	public SerializationFormat Format { get; set; }
}
