/*
 * Describes a product variant for an inventory count: id, name, cost price, lot control flag, and
 * nested unit, size and color objects. The full constructor builds these nested objects from flat
 * arguments. Equality compares Id, CostPrice, Name, Unit, Size and Color. GetHashCode mixes those
 * same six members in the same order, so instances that are equal under Equals get equal hashes.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs; 

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
	public class ProductForInventoryCountDTO
	{
		#region Constructor

		/// <summary>
		/// The nested unit, size and color objects start as empty instances rather than null, so
		/// their members can be read on a default instance.
		/// </summary>
		public ProductForInventoryCountDTO()
		{
			Id = 0;
			Name = string.Empty;
			CostPrice = 0;
			Unit = new UnitOfMeasurementDTO();
			Size = new SizeDTO();
			Color = new ColorDTO();
			HasLotControl = false;
		}
		/// <summary>
		/// Each nested object is assembled from its flat arguments. colorValue is parsed with
		/// System.Drawing.ColorTranslator.FromHtml, which reads HTML colour text such as "#00FF00"
		/// into a Color.
		/// </summary>
		public ProductForInventoryCountDTO(
			int id, 
			string name,
			decimal costPrice,
			bool hasLotControl,
			int unitId,
			string unitName,
			decimal unitToBaseFactor,
			bool unitIsBase,
			int sizeId,
			string sizeName,
			int sizePriority,
			int colorId,
			string colorName,
			string colorValue,
			int colorPriority)
		{
			Id = id;
			Name = name;
			CostPrice = costPrice;
			HasLotControl = hasLotControl;
			Unit = new UnitOfMeasurementDTO
			{
				Id = unitId,
				Name = unitName,
				UnitToBaseFactor = unitToBaseFactor,
				IsBase = unitIsBase
			};
			Size = new SizeDTO
			{
				Id = sizeId,
				Name = sizeName,
				Priority = sizePriority
			};
			Color = new ColorDTO
			{
				Id = colorId,
				Name = colorName,
				Value = System.Drawing.ColorTranslator.FromHtml(colorValue),
				Priority = colorPriority
			};
		}

		#endregion

		#region Properties

		public int Id { get; set; }
		public decimal CostPrice { get; set; }
		public string Name { get; set; }
		public UnitOfMeasurementDTO Unit { get; set; }
		public SizeDTO Size { get; set; }
		public ColorDTO Color { get; set; }
		public bool HasLotControl { get; set; }

		#endregion

		#region Methods

		protected bool Equals(ProductForInventoryCountDTO other)
		{
			// Unit, Size and Color go through the static object.Equals: two nulls are equal, a
			// single null is not, and otherwise the nested type's own Equals decides.
			// HasLotControl is not part of this comparison.
			return Id == other.Id && CostPrice == other.CostPrice && Name == other.Name && Equals(Unit, other.Unit) && Equals(Size, other.Size) && Equals(Color, other.Color);
		}
		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// The exact GetType comparison keeps derived-type instances from equalling a base
			// instance.
			if (obj.GetType() != this.GetType()) return false;
			return Equals((ProductForInventoryCountDTO) obj);
		}
		/// <summary>
		/// Starts from Id and folds in each member by multiplying by 397 and XOR-ing, with
		/// unchecked allowing wraparound. For example, Id 2 gives 794 before CostPrice's hash is
		/// XOR-ed in. A null nested object adds 0.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				var hashCode = Id;
				hashCode = (hashCode*397) ^ CostPrice.GetHashCode();
				hashCode = (hashCode*397) ^ (Name != null ? Name.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (Unit != null ? Unit.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (Size != null ? Size.GetHashCode() : 0);
				hashCode = (hashCode*397) ^ (Color != null ? Color.GetHashCode() : 0);
				return hashCode;
			}
		}

		#endregion
	}
}
