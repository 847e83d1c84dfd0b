/*
 * Request whose Data string starts empty and whose Format starts as Xml.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ImportDataRequest : Common.Messages.AbstractMessage
{
	public ImportDataRequest()
	{
		Data = string.Empty;
		Format = SerializationFormat.Xml;
	}

	public string Data { get; set; }
	public SerializationFormat Format { get; set; }
}
