using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Common.Restaurant;

/// <summary>
/// A postal address (street, city, region, zip code) whose parts are never <c>null</c>. Shared by
/// the licence owner and the domain entities; two addresses are equal when all four parts are.
/// </summary>
public class Address
{
    private readonly string street;
    private readonly string city;
    private readonly string region;
    private readonly string zipCode;

    /// <summary>
    /// Empty address: every part is an empty string.
    /// </summary>
    public Address() : this(string.Empty, string.Empty, string.Empty, string.Empty)
    {
    }

    public Address(string street, string city, string region, string zipCode)
    {
        Check.Require(street != null);
        Check.Require(city != null);
        Check.Require(region != null);
        Check.Require(zipCode != null);

        this.street = street;
        this.city = city;
        this.region = region;
        this.zipCode = zipCode;
    }

    public string Street => this.street;

    public string City => this.city;

    public string Region => this.region;

    public string ZipCode => this.zipCode;

    public bool Equals(Address other)
    {
        if (ReferenceEquals(null, other)) return false;
        if (ReferenceEquals(this, other)) return true;

        return Equals(other.city, this.city) && Equals(other.region, this.region)
            && Equals(other.street, this.street) && Equals(other.zipCode, this.zipCode);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        if (obj.GetType() != typeof(Address)) return false;

        return this.Equals((Address)obj);
    }

    public override int GetHashCode()
    {
        int result = this.city.GetHashCode();
        result = (result * 397) ^ this.region.GetHashCode();
        result = (result * 397) ^ this.street.GetHashCode();
        result = (result * 397) ^ this.zipCode.GetHashCode();
        return result;
    }

    /// <summary>
    /// The address on one line, as the order mails and logs print it: street, zip code and city,
    /// region; empty parts are left out.
    /// </summary>
    public override string ToString()
    {
        return string.Join(", ", new[] { this.street, (this.zipCode + " " + this.city).Trim(), this.region }.Where(x => x.Length > 0));
    }
}
