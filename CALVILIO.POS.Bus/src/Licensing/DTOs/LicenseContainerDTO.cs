using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Licensing.DTOs;

/// <summary>
/// Container of licenses with value equality; Equals and GetHashCode use the same members.
/// </summary>
public class LicenseContainerDTO
{
	public LicenseContainerDTO()
	{
		Type = LicenseType.Invalid;
		Licenses = [];
		ExpiredLicenses = [];
        MachineId = string.Empty;
        OwnerFiscalName = string.Empty;
        OwnerEmail = string.Empty;
        OwnerCif = string.Empty;
		TemporaryBundleExpirationDate = null;
	}

	/// <summary>
	/// Gets or sets the value of Type.
	/// </summary>
	public LicenseType Type { get; set; }

	/// <summary>
	/// Gets or sets the value of Licenses.
	/// </summary>
	public LicenseDTO[] Licenses { get; set; }

    /// <summary>
    /// Gets or sets the value of MachineId.
    /// </summary>
    public string MachineId { get; set; }

    /// <summary>
    /// Gets or sets the value of OwnerFiscalName.
    /// </summary>
    public string OwnerFiscalName { get; set; }

    /// <summary>
    /// Gets or sets the value of OwnerCif.
    /// </summary>
    public string OwnerCif { get; set; }

    /// <summary>
    /// Gets or sets the value of OwnerEmail.
    /// </summary>
    public string OwnerEmail { get; set; }

    /// <summary>
    /// Gets or sets the value of ExpiredLicenses.
    /// </summary>
    public LicenseDTO[] ExpiredLicenses { get; set; }

    /// <summary>
    /// Gets or sets the expiration date of a temporary bundle.
    /// </summary>
	public DateTime? TemporaryBundleExpirationDate { get; set; }

    /// <summary>
    /// other must be non-null. Arrays compare by reference, so equal contents in different arrays
    /// are unequal. OwnerEmail takes no part.
    /// </summary>
    protected bool Equals(LicenseContainerDTO other)
    {
        return Type == other.Type && Equals(Licenses, other.Licenses) && MachineId == other.MachineId && OwnerFiscalName == other.OwnerFiscalName && OwnerCif == other.OwnerCif && Equals(ExpiredLicenses, other.ExpiredLicenses) && Nullable.Equals(TemporaryBundleExpirationDate, other.TemporaryBundleExpirationDate);
    }

    public override bool Equals(object obj)
    {
        if (obj is null) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Requires an exact type match, so a derived instance never equals a base one.
        if (obj.GetType() != GetType()) return false;
        return Equals((LicenseContainerDTO)obj);
    }

    public override int GetHashCode()
    {
        // unchecked lets the multiply-and-xor steps wrap on overflow instead of throwing.
        unchecked
        {
            // Example: Type 2 gives 2, then 2*397 = 794, which is xored with the Licenses hash.
            var hashCode = (int)Type;
            hashCode = (hashCode * 397) ^ (Licenses != null ? Licenses.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (MachineId != null ? MachineId.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (OwnerFiscalName != null ? OwnerFiscalName.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (OwnerCif != null ? OwnerCif.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (ExpiredLicenses != null ? ExpiredLicenses.GetHashCode() : 0);
            // A null date hashes to 0 through Nullable.GetHashCode.
            hashCode = (hashCode * 397) ^ TemporaryBundleExpirationDate.GetHashCode();
            return hashCode;
        }
    }
}
