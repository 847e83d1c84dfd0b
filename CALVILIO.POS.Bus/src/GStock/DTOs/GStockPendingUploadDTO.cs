/*
 * Row of the pending upload list: like GStockMessageDTO but with the workplace name instead of
 * cached XML; ids default to 0, strings to empty, BusinessDay to DateTime.MinValue.
 */
using System;
namespace CALVILIO.POS.Bus.GStock.DTOs {
	public class GStockPendingUploadDTO {
		public GStockPendingUploadDTO() {
			Id = 0;
			WorkplaceId = 0;
			WorkplaceName = string.Empty;
			BusinessDay = DateTime.MinValue;
			LastError = string.Empty;
		}
		public int Id { get; set; }
		public int WorkplaceId { get; set; }
		public string WorkplaceName { get; set; }
		public DateTime BusinessDay { get; set; }
		public string LastError { get; set; }
	}
}
