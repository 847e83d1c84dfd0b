/*
 * One upload unit: XML content tagged with a long Id, a type string, a date and a version; strings
 * start empty, Date at DateTime.MinValue.
 */
using System;
namespace CALVILIO.POS.Bus.Hub.DTOs {
	public class UploadMessageDTO {
		public UploadMessageDTO() {
			Version = "";
			XmlContent = "";
			Id = 0;
			Type = "";
			Date = DateTime.MinValue;
		}
		public long Id { get; set; }
		public string XmlContent { get; set; }
		public string Type { get; set; }
		public DateTime Date { get; set; }
		public string Version { get; set; }
	}
}
