/*
 * Holds a base64 image with a numeric Id and renders it as an img tag whose data URI declares a
 * BMP image. Equality and hashing use Id and ImageData together.
 */
namespace CALVILIO.POS.Domain.Printing.EscPos.Elements
{
  public class ImageElement : ITemplateElementWithIdentity
  {
    public ImageElement()
    {
      ImageData = "";
    }
    
    public virtual int Id { get; set; }

    ///<summary>
    /// Image data as a base64 string
    /// </summary>
    public virtual string ImageData { get; set; }

    public virtual string BuildTemplate()
    {
      // With the default empty ImageData, the src ends right after "base64,".
      return string.Format("<img src=\"data:image/bmp;base64,{0}\"/>", ImageData);
    }

    #region Equals

    public virtual bool Equals(ImageElement other)
    {
      if (other == null)
      {
        return false;
      }

      if (ReferenceEquals(this, other))
      {
        return true;
      }

      return other.Id == Id && Equals(other.ImageData, ImageData);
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
      // This is an exact type match, so a subclass instance never compares equal here, even with
      // the same Id and data.
      if (obj.GetType() != typeof(ImageElement))
      {
        return false;
      }
      return Equals((ImageElement)obj);
    }

    public override int GetHashCode()
    {
      unchecked
      {
        // Unchecked, so Id * 397 may wrap. For example, Id 2 gives 794 XOR the data hash, and null
        // data contributes 0.
        return (Id * 397) ^ (ImageData != null ? ImageData.GetHashCode() : 0);
      }
    }

    #endregion
  }
}
