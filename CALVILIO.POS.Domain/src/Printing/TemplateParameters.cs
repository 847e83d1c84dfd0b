/*
 * Holds a print template's parameters: a set of display flags, a tip rate and type, a line order,
 * a free-lines text and two digital menu id strings. The constructor gives defaults, and Equals
 * and GetHashCode both cover every property, so two parameter sets are equal only when all values
 * match. All properties are settable and feed the hash, so an instance used as a dictionary key
 * must not be changed. Adding a property means setting its default here and adding it to both
 * Equals and GetHashCode.
 */
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Printing
{
  public class TemplateParameters
  {
    public TemplateParameters()
    {
      // Seven flags start true: ShowTicketNotPaid, ShowTime, ShowVatDetail, ConsolidateLines,
      // ShowDocumentLocation, ShowDeliveryNoteDetailsInInvoice and ShowUserName. ShowBarcode,
      // ShowReference and ShowVatCode are not set here and so start false like the rest. All three
      // strings start empty rather than null.
      ShowGlobalIdQR = false;
      ShowTicketNotPaid = true;
      ShowTableCompanions = false;
      ShowFreeLines = false;      
      ShowTime = true;
      ShowVatDetail = true;
      ShowTicketLineNotes = false;
      ShowPreparationOrderId = false;
      ShowMajorGroups = false;
      ConsolidateLines = true;
      ShowTicketId = false;
      ShowDocumentLocation = true;
      ShowMenuLines = false;
      ShowSuggestedTip = false;
      ShowDeliveryNoteDetailsInInvoice = true;
      TipRate = decimal.Zero;
      TipType = TicketType.VatNotIncluded;      
      LinesOrder = LinesOrderType.ByDefault;
      ShowAllPrepayments = false;
      ShowUserName = true;
      ShowScanAndPayQR = false;
      ScanAndPayDigitalMenuGlobalId = "";
      ShowConsumedCouponInLine = false;
      ShowRegisteredTip = false;
      ShowCreateStandardInvoiceQR = false;
      CreateStandardInvoiceDigitalMenuGlobaId = "";
      HidePrices = false;
      ShowFreeLinesText = "";
    }

    public bool ShowDocumentLocation { get; set; }

    public bool ShowTicketLineNotes { get; set; }
	
    public bool ShowTicketNotPaid { get; set; }

    public bool ShowTableCompanions { get; set; }

    public bool ShowFreeLines { get; set; }

    public string ShowFreeLinesText { get; set; }

    public bool ShowTime { get; set; }

    public bool ShowVatDetail { get; set; }

    public bool ShowPreparationOrderId { get; set; }

    public bool ShowMajorGroups { get; set; }

    public bool ConsolidateLines { get; set; }

    public bool ShowTicketId { get; set; }

    public bool ShowMenuLines { get; set; }

    public bool ShowBarcode { get; set; }

    public bool ShowReference { get; set; }

    public bool ShowSuggestedTip { get; set; }

    public bool ShowVatCode { get; set; }

    public bool ShowDeliveryNoteDetailsInInvoice { get; set; }

    public decimal TipRate { get; set; }

    public TicketType TipType { get; set; }

    public LinesOrderType LinesOrder { get; set; }

    public bool ShowAllPrepayments { get; set; }

    public bool ShowUserName { get; set; }

    public bool ShowScanAndPayQR { get; set; }
    public string ScanAndPayDigitalMenuGlobalId { get; set; }
    public bool ShowConsumedCouponInLine { get; set; }

    public bool ShowRegisteredTip { get; set; }


    public bool ShowCreateStandardInvoiceQR { get; set; }
    public string CreateStandardInvoiceDigitalMenuGlobaId { get; set; }

    public bool HidePrices { get; set; }
    public bool ShowGlobalIdQR { get; set; }

    /// <summary>
    /// Protected, so outside code compares through Equals(object), which rules out null and a type
    /// mismatch before calling this. Strings compare by content with ==, so two nulls are equal.
    /// TipRate compares by numeric value, so 1.0 and 1.00 match.
    /// </summary>
    protected bool Equals(TemplateParameters other)
    {
      return 
				ShowTicketLineNotes == other.ShowTicketLineNotes &&
				ShowTicketNotPaid == other.ShowTicketNotPaid &&
        ShowTableCompanions == other.ShowTableCompanions &&
        ShowFreeLines == other.ShowFreeLines &&
        ShowFreeLinesText == other.ShowFreeLinesText &&
        ShowTime == other.ShowTime &&
        ShowVatDetail == other.ShowVatDetail && 
				ShowPreparationOrderId == other.ShowPreparationOrderId &&
        ShowMajorGroups == other.ShowMajorGroups &&
        ConsolidateLines == other.ConsolidateLines &&
        ShowTicketId == other.ShowTicketId && 
        ShowMenuLines == other.ShowMenuLines &&
        ShowBarcode == other.ShowBarcode &&
        ShowReference == other.ShowReference &&
        ShowSuggestedTip == other.ShowSuggestedTip &&
        ShowVatCode == other.ShowVatCode &&
        ShowDeliveryNoteDetailsInInvoice == other.ShowDeliveryNoteDetailsInInvoice &&
        TipRate == other.TipRate && TipType == other.TipType &&
				LinesOrder == other.LinesOrder &&
        ShowAllPrepayments == other.ShowAllPrepayments &&
        ShowUserName == other.ShowUserName &&
        ShowScanAndPayQR == other.ShowScanAndPayQR &&
        ScanAndPayDigitalMenuGlobalId == other.ScanAndPayDigitalMenuGlobalId &&
        ShowConsumedCouponInLine == other.ShowConsumedCouponInLine &&
        ShowRegisteredTip == other.ShowRegisteredTip &&
        ShowCreateStandardInvoiceQR == other.ShowCreateStandardInvoiceQR &&
        CreateStandardInvoiceDigitalMenuGlobaId == other.CreateStandardInvoiceDigitalMenuGlobaId &&
        HidePrices == other.HidePrices &&
        ShowDocumentLocation == other.ShowDocumentLocation &&
        ShowGlobalIdQR == other.ShowGlobalIdQR;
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
      // Exact runtime type match, so a subclass instance and a base instance with identical values
      // are not equal.
      if (obj.GetType() != this.GetType())
      {
        return false;
      }
      return Equals((TemplateParameters) obj);
    }

    public override int GetHashCode()
    {
      // Unchecked, so the repeated multiplication wraps around the int range instead of throwing.
      unchecked
      {
        // Folds each property in the same order as Equals: multiply the running value by 397, then
        // XOR in the next hash. Booleans hash to 1 or 0, so with ShowTicketLineNotes false,
        // ShowTicketNotPaid true and ShowTableCompanions false, the value goes 0, then 1, then
        // 397.
        int hashCode = ShowTicketLineNotes.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowTicketNotPaid.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowTableCompanions.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowFreeLines.GetHashCode();
        // Null strings contribute 0, matching == treating two nulls as equal.
        hashCode = (hashCode * 397) ^ (ShowFreeLinesText != null ? ShowFreeLinesText.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ ShowTime.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowVatDetail.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowPreparationOrderId.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowMajorGroups.GetHashCode();
        hashCode = (hashCode * 397) ^ ConsolidateLines.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowTicketId.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowMenuLines.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowBarcode.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowReference.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowSuggestedTip.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowVatCode.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowDeliveryNoteDetailsInInvoice.GetHashCode();
        hashCode = (hashCode * 397) ^ TipRate.GetHashCode();
        // Enums fold in through their integer values.
        hashCode = (hashCode * 397) ^ (int) TipType;
        hashCode = (hashCode * 397) ^ (int) LinesOrder;
        hashCode = (hashCode * 397) ^ ShowAllPrepayments.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowUserName.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowScanAndPayQR.GetHashCode();
        hashCode = (hashCode * 397) ^ (ScanAndPayDigitalMenuGlobalId != null ? ScanAndPayDigitalMenuGlobalId.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ ShowConsumedCouponInLine.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowRegisteredTip.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowCreateStandardInvoiceQR.GetHashCode();
        hashCode = (hashCode * 397) ^ (CreateStandardInvoiceDigitalMenuGlobaId != null ? CreateStandardInvoiceDigitalMenuGlobaId.GetHashCode() : 0);
        hashCode = (hashCode * 397) ^ HidePrices.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowDocumentLocation.GetHashCode();
        hashCode = (hashCode * 397) ^ ShowGlobalIdQR.GetHashCode();
        return hashCode;
      }
    }
  }
}
