/*
 * Holds server settings as a single XML-serialized string, empty until set.
 */
namespace CALVILIO.POS.Bus.Common.Messages {
	public class GetServerSettingsResponse : AbstractMessage {
		public GetServerSettingsResponse(){
			XmlSerializedSettings = string.Empty;
		}
		public string XmlSerializedSettings { get; set; }
	}
}
