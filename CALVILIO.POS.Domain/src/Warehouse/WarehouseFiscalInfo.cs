/*
 * Holds a warehouse's fiscal name, Cif and document-use flag, compared by value.
 */
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Domain.Warehouse
{
	public class WarehouseFiscalInfo
	{
		public WarehouseFiscalInfo()
		{
			FiscalName = string.Empty;
			Cif = string.Empty;
			UseInDocuments = false;
		}

		public string FiscalName { get; set; }
		public string Cif { get; set; }
		public bool UseInDocuments { get; set; }

		private bool Equals(WarehouseFiscalInfo other)
		{
			return string.Equals(FiscalName, other.FiscalName) && string.Equals(Cif, other.Cif) && UseInDocuments.Equals(other.UseInDocuments);
		}

		/// <summary>
		/// False when the flag differs between items. Otherwise it is true only when exactly one
		/// Cif and fiscal name pair occurs, so an empty sequence gives false.
		/// </summary>
		public static bool AreCompatible(IEnumerable<WarehouseFiscalInfo> fiscalInfo)
		{
			if (fiscalInfo.GroupBy(x => x.UseInDocuments).Count() > 1)
				return false;


			return fiscalInfo.GroupBy(x => new { x.Cif, x.FiscalName }).Count() == 1;
		}

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((WarehouseFiscalInfo)obj);
		}

		/// <summary>
		/// Built from the same three mutable properties as Equals, so changing them while the
		/// object sits in a hashed collection breaks lookup.
		/// </summary>
		public override int GetHashCode()
		{
			unchecked
			{
				int hashCode = (FiscalName != null ? FiscalName.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ (Cif != null ? Cif.GetHashCode() : 0);
				hashCode = (hashCode * 397) ^ UseInDocuments.GetHashCode();
				return hashCode;
			}
		}
	}
}
