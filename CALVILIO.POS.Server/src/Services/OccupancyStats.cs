// ReSharper disable InconsistentNaming

namespace CALVILIO.POS.Server.Services
{
	/// <summary>
	/// Occupancy figures for one sale center: tickets, guests, pending amount, and locations in use
	/// versus the total.
	/// </summary>
	public class OccupancyStats
	{
		public int SaleCenterId { get; set; }
		public int Tickets { get; set; }
		public int Guests { get; set; }
		public decimal PendingAmount { get; set; }
		public int TotalLocations { get; set; }
		public int LocationsInUse { get; set; }
	}
}
