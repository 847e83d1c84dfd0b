/*
 * Named list of item strings; both start empty, not null.
 */
namespace CALVILIO.POS.Bus.Hub.DTOs {
	public class EntitySummaryDTO {
		public EntitySummaryDTO() {
			Name = "";
			Items = [];
		}
		public string Name { get; set; }
		public string[] Items { get; set; }
	}
}
