/*
 * Holds the text fragments that EscPosTemplate.BuildContent appends in a fixed order, plus the
 * column count that picks its font tag. Every fragment starts empty, so an unset fragment adds
 * nothing to the built template.
 */
using System;

namespace CALVILIO.POS.Domain.Printing.EscPos
{
  public class TemplateConfiguration
  {
    public TemplateConfiguration()
    {
      Id = Guid.Empty;
      Description = "";
      FixedHeader = "";
      FixedFooter = "";
      Customer = "";
      Tax = "";
      MajorGroup = "";
      Payment = "";
      Options = "";
      TicketLine = "";
      ExtraInformation = "";
      TableCompanions = "";
      Notes = "";
      ScanAndPayQR = "";
      Barcode = "";
      TrainingHeader = "";
      CreateInvoiceQR = "";
      DocumentGlobalIdQR="";
    }

    /// <summary>
    /// Identity used for equality. Every new instance starts at Guid.Empty.
    /// </summary>
    public Guid Id { get; set; }

    public string Description { get; set; }

    /// <summary>
    /// Not set by the constructor, so it starts at 0.
    /// </summary>
    public int NumberOfColumns { get; set; }

    public string FixedHeader { get; set; }

    public string FixedFooter { get; set; }

    public string TicketLine { get; set; }

    public string Payment { get; set; }

    public string Customer { get; set; }

    public string Tax { get; set; }

    public string MajorGroup { get; set; }

    public string Options { get; set; }

    public string ExtraInformation { get; set; }

    public string TableCompanions { get; set; }

    public string Notes { get; set; }

    public string Barcode { get; set; }

    public string TrainingHeader { get; set; }

    public string ScanAndPayQR { get; set; }

    public string CreateInvoiceQR { get; set; }

    public string DocumentGlobalIdQR { get; set; }

    #region Equals
    public bool Equals(TemplateConfiguration obj)
    {
      if (obj == null)
      {
        return false;
      }

      // Only Id counts. Two configurations with the same Id but different fragments are equal, and
      // so are two new ones that are both at Guid.Empty.
      return Id.Equals(obj.Id);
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
      if (obj.GetType() != typeof(TemplateConfiguration))
      {
        return false;
      }

      return Equals((TemplateConfiguration)obj);
    }

    public override int GetHashCode()
    {
      // The hash follows Id alone, matching Equals.
      return Id.GetHashCode();
    }
    #endregion
  }
}
