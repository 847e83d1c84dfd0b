/*
 * Wraps one RDL section's XML content string, with equality and hashing based on that content
 * only.
 */
namespace CALVILIO.POS.Domain.Printing.Rdl
{
  public class RdlSection
  {
    public RdlSection()
    {
      Content = "";
    }

    public string Content { get; set; }

    #region Equals

    public bool Equals(RdlSection other)
    {
      if (other == null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      // Static object.Equals treats two null contents as equal and never throws on null.
      return Equals(other.Content, Content);
    }

    public override bool Equals(object obj)
    {
      if (obj == null)
      {
        return false;
      }
      if (ReferenceEquals(this, obj))
      {
        return true;
      }
      if (obj.GetType() != typeof(RdlSection))
      {
        return false;
      }
      return Equals((RdlSection)obj);
    }

    public override int GetHashCode()
    {
      // A null Content hashes to 0, consistent with Equals treating two nulls as equal.
      if (Content == null)
      {
        return 0;
      }
      return Content.GetHashCode();
    }
    #endregion
  }
}
