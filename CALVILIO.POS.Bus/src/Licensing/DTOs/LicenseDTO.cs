using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Licensing.DTOs;

public class LicenseDTO
{
	public LicenseDTO()
	{
		Serial = "";
		Product = "";
		ExpirationDate = null;
		LicensingMode = LicensingMode.Perpetual;
		StatusInfo = "";
        Status = LicenseStatus.Error;
        IsBundle = false;
        Modules = [];
    }

	/// <summary>
	/// Gets or sets the value of Serial.
	/// </summary>
	public string Serial { get; set; }

	/// <summary>
	/// Gets or sets the value of Product.
	/// </summary>
	public string Product { get; set; }

	/// <summary>
	/// Gets or sets the value of ExpirationDate.
	/// </summary>
	public DateTime? ExpirationDate { get; set; }

	/// <summary>
	/// Gets or sets the value of LicensingMode.
	/// </summary>
	public LicensingMode LicensingMode { get; set; }

	/// <summary>
	/// Gets or sets the value of StatusInfo.
	/// </summary>
	public string StatusInfo { get; set; }

	/// <summary>
	/// Gets or sets the value of Status.
	/// </summary>
	public LicenseStatus Status { get; set; }

	/// <summary>
	/// Gets or sets the value of IsBundle.
	/// </summary>
	public bool IsBundle { get; set; }

	/// <summary>
	/// Gets or sets the value of Modules.
	/// </summary>
	public LicenseModuleDTO[] Modules { get; set; }

	/// <summary>
	/// Every nested test must pass in turn. Strings compare ordinally, a null ExpirationDate equals
	/// only null, and Modules compares by array reference.
	/// </summary>
	protected bool Equals(LicenseDTO other)
	{
		if (string.Equals(Serial, other.Serial) && string.Equals(Product, other.Product))
			if (ExpirationDate.Equals(other.ExpirationDate))
				if (LicensingMode == other.LicensingMode && string.Equals(StatusInfo, other.StatusInfo))
					if (Status == other.Status)
						if(IsBundle.Equals(other.IsBundle))
							return Equals(Modules, other.Modules);
		return false;
	}

	public override bool Equals(object obj)
	{
		if (obj is null) return false;
		if (ReferenceEquals(this, obj)) return true;
		// Requires an exact type match, so a derived instance never equals a LicenseDTO.
		if (obj.GetType() != GetType()) return false;
		return Equals((LicenseDTO)obj);
	}

	public override int GetHashCode()
	{
		// unchecked lets products such as hashCode*397 wrap past int.MaxValue.
		unchecked
		{
			// Uses the same members as Equals, so equal licenses get equal hashes; Modules hashes
			// by reference to match.
			var hashCode = Serial != null ? Serial.GetHashCode() : 0;
			hashCode = (hashCode * 397) ^ (Product != null ? Product.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ ExpirationDate.GetHashCode();
			hashCode = (hashCode * 397) ^ (int)LicensingMode;
			hashCode = (hashCode * 397) ^ (StatusInfo != null ? StatusInfo.GetHashCode() : 0);
			hashCode = (hashCode * 397) ^ (int)Status;
			hashCode = (hashCode * 397) ^ IsBundle.GetHashCode();
			hashCode = (hashCode * 397) ^ (Modules != null ? Modules.GetHashCode() : 0);
			return hashCode;
		}
	}
}
