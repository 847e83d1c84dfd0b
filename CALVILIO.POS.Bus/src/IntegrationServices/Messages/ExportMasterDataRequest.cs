/*
 * Master-data export request holding a fresh ExportMasterDataParamsDTO per instance and a
 * SerializationFormat that starts as Xml, like ExportDataRequest.
 */
using CALVILIO.POS.Bus.IntegrationServices.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ExportMasterDataRequest : Common.Messages.AbstractMessage
{
	public ExportMasterDataRequest()
	{
		Params = new ExportMasterDataParamsDTO();
		Format = SerializationFormat.Xml;
	}

	public ExportMasterDataParamsDTO Params { get; set; }
	public SerializationFormat Format { get; set; }
}
