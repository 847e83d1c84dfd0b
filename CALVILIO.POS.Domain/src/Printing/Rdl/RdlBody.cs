/*
 * Describes an RDL report body by file name, paper type, description and content, with value
 * equality over all four.
 */
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Domain.Printing.Rdl
{

  public class RdlBody
  {
    public RdlBody()
    {
      FileName = "";
      // Paper defaults to A4, and the strings start empty rather than null.
      PaperType = RdlPaperType.A4;
      Description = "";
      Content = "";
    }

    public string FileName { get; set; }

    public RdlPaperType PaperType { get; set; }

    public string Description { get; set; }

    public string Content { get; set; }

    #region Equals

    public bool Equals(RdlBody other)
    {
      if (other == null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      return Equals(other.FileName, FileName) && Equals(other.PaperType, PaperType) && Equals(other.Description, Description) && Equals(other.Content, Content);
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
      if (obj.GetType() != typeof(RdlBody))
      {
        return false;
      }
      return Equals((RdlBody)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // Unchecked chain: each step multiplies the running hash by 397 and XORs in the next
        // field, with null strings contributing 0. Field order matters, so swapping two fields
        // changes the result.
        return ((((FileName != null) ? FileName.GetHashCode() : 0) * 397 ^ PaperType.GetHashCode()) * 397 ^ ((Description != null) ? Description.GetHashCode() : 0)) * 397 ^ ((Content != null) ? Content.GetHashCode() : 0);
      }
    }

    #endregion

  }
}
