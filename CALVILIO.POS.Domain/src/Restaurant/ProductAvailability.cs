/*
 * Carries a product's id, name and optional available quantity, all set once in the constructor.
 * Equality and the hash code use only the id, so two instances with the same id but different
 * quantities count as equal.
 */
namespace CALVILIO.POS.Domain.Restaurant
{
  public class ProductAvailability
  {
    private readonly int id;
    private readonly decimal? quantity;
    private readonly string name;

    public ProductAvailability(int id, string name, decimal? quantity)
    {
      this.id = id;
      this.quantity = quantity;
      this.name = name;
    }

    public int Id
    {
      get { return id; }
    }

    public decimal? Quantity
    {
      get { return quantity; }
    }

    public string Name
    {
      get { return name; }
    }

    protected bool Equals(ProductAvailability other)
    {
      return id == other.id;
    }

    public override bool Equals(object obj)
    {
      if (ReferenceEquals(null, obj)) return false;
      if (ReferenceEquals(this, obj)) return true;
      if (obj.GetType() != GetType()) return false;
      return Equals((ProductAvailability)obj);
    }

    public override int GetHashCode()
    {
      // The id itself is the hash, which matches the equality rule that uses only the id.
      return id;
    }
  }
}
