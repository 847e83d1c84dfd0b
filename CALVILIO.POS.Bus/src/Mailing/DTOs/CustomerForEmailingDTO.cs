/*
 * Holds a customer's id, fiscal name and email with value equality over all three fields, and a
 * hash code built from the same fields so equal instances hash alike.
 */
namespace CALVILIO.POS.Bus.Mailing.DTOs;

public class CustomerForEmailingDTO
{
    public CustomerForEmailingDTO()
    {
        CustomerId = 0;
        CustomerEmail = "";
        CustomerFiscalName = "";
    }
    public int CustomerId { get; set; }
    public string CustomerFiscalName { get; set; }
    public string CustomerEmail { get; set; }

    public bool Equals(CustomerForEmailingDTO other)
    {
        if (ReferenceEquals(null, other)) return false;
        if (ReferenceEquals(this, other)) return true;
        // The two-argument Equals calls resolve to the static object.Equals, which handles null
        // strings on either side before comparing the strings' values.
        return other.CustomerId == CustomerId && Equals(other.CustomerFiscalName, CustomerFiscalName) && Equals(other.CustomerEmail, CustomerEmail);
    }

    public override bool Equals(object obj)
    {
        if (ReferenceEquals(null, obj)) return false;
        if (ReferenceEquals(this, obj)) return true;
        // Checks the exact type, so an instance of a derived class is never equal through this
        // overload.
        if (obj.GetType() != typeof (CustomerForEmailingDTO)) return false;
        return Equals((CustomerForEmailingDTO) obj);
    }

    public override int GetHashCode()
    {
        unchecked
        {
            // Example: with CustomerId 5 and both strings null, the result is 5*397 = 1985, then
            // 1985*397 = 788045; unchecked lets large products wrap around instead of throwing.
            int result = CustomerId;
            result = (result*397) ^ (CustomerFiscalName != null ? CustomerFiscalName.GetHashCode() : 0);
            result = (result*397) ^ (CustomerEmail != null ? CustomerEmail.GetHashCode() : 0);
            return result;
        }
    }
}
