/*
 * Product details for a preparation with value equality: two instances are equal when name, format
 * id, size, color and preparation type all match.
 */
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.KDS.DTOs;

public class PreparedProductDTO
{
	public PreparedProductDTO()
	{
		SaleFormatId = 0;
		SaleFormatName = "";
		SizeName = "";
		ColorName = "";
		PreparationType = new PreparationTypeDTO();
	}

	public string SaleFormatName { get; set; }
	public int SaleFormatId { get; set; }
	public string SizeName { get; set; }
	public string ColorName { get; set; }
	public PreparationTypeDTO PreparationType { get; set; }

	/// <summary>
	/// Static object.Equals handles null preparation types and defers to PreparationTypeDTO's own
	/// Equals.
	/// </summary>
	protected bool Equals(PreparedProductDTO other)
	{
		return SaleFormatName == other.SaleFormatName && SaleFormatId == other.SaleFormatId && SizeName == other.SizeName && ColorName == other.ColorName && Equals(PreparationType, other.PreparationType);
	}

	public override bool Equals(object obj)
	{
		if (obj is null) return false;
		if (ReferenceEquals(this, obj)) return true;
		// The exact type check keeps a subclass instance from equalling a base instance.
		if (obj.GetType() != GetType()) return false;
		return Equals((PreparedProductDTO)obj);
	}

	public override int GetHashCode()
	{
		// Each step multiplies the running hash by 397 and XORs the next field, with a null field
		// contributing 0.
		return (((((SaleFormatName != null ? SaleFormatName.GetHashCode() : 0) * 397) ^ SaleFormatId) * 397 ^ (SizeName != null ? SizeName.GetHashCode() : 0)) * 397 ^ (ColorName != null ? ColorName.GetHashCode() : 0)) * 397 ^ (PreparationType != null ? PreparationType.GetHashCode() : 0);
	}
}
