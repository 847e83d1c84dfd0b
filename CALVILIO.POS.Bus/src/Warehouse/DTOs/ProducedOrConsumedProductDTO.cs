/*
 * Holds a product taking part in production as an input or output: id, name, cost price, and the
 * lot control and automatic lot flags.
 */
namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProducedOrConsumedProductDTO
	{
		#region Constructor

		public ProducedOrConsumedProductDTO()
		{
			Id = 0;
			Name = string.Empty;
			CostPrice = 0m;
			HasLotControl = false;
			GenerateAutomaticLot = false;
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public string Name { get; set; }
		public decimal CostPrice { get; set; }
		public bool HasLotControl { get; set; }
		public bool GenerateAutomaticLot { get; set; }

		#endregion
	}
}
