/*
 * Represents a sale location identified only by its name, which is set once. Two locations with
 * the same name are equal, and a location built without a name gets an empty one.
 */
using System;

namespace CALVILIO.POS.Domain.Restaurant
{
  public class SaleLocation : IEquatable<SaleLocation>
  {
    /// <summary>
    /// Construye una ubicación no válida
    /// </summary>
    public SaleLocation():this(string.Empty)
    {
    }

    public SaleLocation(string name)
    {
      Name = name;
    }

    public string Name { get; private set; }

    #region Equality members

    public bool Equals(SaleLocation other)
    {
      if (ReferenceEquals(null, other)) return false;
      if (ReferenceEquals(this, other)) return true;
      // The static object.Equals makes two null names equal and avoids calling a method on null.
      return Equals(other.Name, Name);
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      // Only exact SaleLocation instances pass through this overload, whereas the IEquatable
      // overload above accepts subclass instances.
      if (obj.GetType() != typeof (SaleLocation)) return false;
      return Equals((SaleLocation) obj);
    }

    public override int GetHashCode()
    {
      // A null name hashes to 0, matching the null-safe equality check.
      return Name == null ? 0 : Name.GetHashCode();
    }
    #endregion

    public override string ToString()
    {
      return string.Format("Ubicación: {0}", Name);
    }
  }
}
