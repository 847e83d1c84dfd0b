/*
 * Record for one workplace's business day with cached XML data and last error text; ids start at 0
 * and BusinessDay at DateTime.MinValue while unset.
 */
using System;
namespace CALVILIO.POS.Bus.GStock.DTOs {
	public class GStockMessageDTO {
		public GStockMessageDTO() {
			Id = 0;
			WorkplaceId = 0;
			BusinessDay = DateTime.MinValue;
			XmlCachedData = string.Empty;
			LastError = string.Empty;
		}
		public int Id { get; set; }
		public int WorkplaceId { get; set; }
		public DateTime BusinessDay { get; set; }
		public string XmlCachedData { get; set; }
		public string LastError { get; set; }
	}
}
