/*
 * Request listing product ids in an array that starts empty, with Xml as the default format.
 */
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.IntegrationServices.Messages;

public class ExportProductImagesRequest : Common.Messages.AbstractMessage
{
	public ExportProductImagesRequest()
	{
		ProductIds = new int[0];
		Format = SerializationFormat.Xml;
	}
	public int[] ProductIds { get; set; }
	public SerializationFormat Format { get; set; }
}
