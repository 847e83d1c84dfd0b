/*
 * Carries the settings of a print template being edited, plus the option lists shown beside them.
 * The constructor gives every array an empty instance and every string an empty value, and sets
 * each flag to a fixed default, so a new instance can be filled in field by field. Arrays named
 * Existing sit beside a single value of the same element type, such as ExistingConfigurations
 * beside Configuration, or ExistingDigitalMenus beside the two digital menu properties.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class EscPosTemplateForEditionDTO : IWithIdentity
    {
        /// <summary>
        /// Nested DTOs start as new empty objects rather than null, so code that reads members of
        /// Configuration or of a digital menu on a fresh instance does not throw.
        /// </summary>
        public EscPosTemplateForEditionDTO()
        {
            Id = 0;
            Name = "";
            ExistingConfigurations = new TemplateConfigurationInListDTO[0];
            Configuration = new TemplateConfigurationInListDTO();
            // ShowTicketNotPaid and ShowDocumentLocation are the two flags set to true on a new
            // instance; all the others start false.
            ShowTicketNotPaid = true;
            Header = new TemplateElementDTO[0];
            Footer = new TemplateElementDTO[0];
            InstalledPrinters = new string[0];
            ShowFreeLines = false;
            ShowFreeLinesText = "";
            ShowTime = false;
            ShowVatDetail = false;
            ShowTableCompanions = false;
            ShowTicketLineNotes = false;
            ShowPreparationOrderId = false;
            AvailableLanguages = new string[0];
            Language = "";
            AvailableLanguages = new string[0];
            ShowMajorGroups = false;
            ConsolidateLines = false;
            ShowTicketId = false;
            ShowDocumentLocation = true;
            ShowMenuLines = false;
            ShowBarcode = false;
            ShowReference = false;
            ShowSuggestedTip = false;
            ShowDeliveryNoteDetailsInInvoice = false;
            // LinesOrder starts at ByDefault even though the list of existing order types is
            // empty; nothing in this class checks that LinesOrder appears in
            // ExistingLinesOrderTypes.
            ExistingLinesOrderTypes = new LinesOrderType[0];
            LinesOrder = LinesOrderType.ByDefault;
            ShowVatCode = false;
            ShowAllPrepayments = false;
            ShowUserName = false;
            ShowScanAndPayQR = false;
            ExistingDigitalMenus = new DigitalMenuInListDTO[0];
            // Each digital menu property gets its own new instance, so changes made through
            // ScanAndPayDigitalMenu do not show up in CreateStandardInvoiceDigitalMenu.
            ScanAndPayDigitalMenu = new DigitalMenuInListDTO();
            ShowConsumedCouponInLine = false;
            ShowRegisteredTip = false;
            ShowCreateStandardInvoiceQR = false;
            CreateStandardInvoiceDigitalMenu = new DigitalMenuInListDTO();
            HidePrices = false;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public TemplateConfigurationInListDTO[] ExistingConfigurations { get; set; }

        public TemplateConfigurationInListDTO Configuration { get; set; }

        public bool ShowTicketNotPaid { get; set; }

        /// <summary>
        /// Header and Footer get separate empty arrays, so assigning one leaves the other
        /// untouched.
        /// </summary>
        public TemplateElementDTO[] Header { get; set; }

        public TemplateElementDTO[] Footer { get; set; }

        public string[] InstalledPrinters { get; set; }

        public bool ShowFreeLines { get; set; }

        /// <summary>
        /// Stored independently of ShowFreeLines; the class does not clear this text when the flag
        /// is false.
        /// </summary>
        public string ShowFreeLinesText { get; set; }

        public bool ShowTime { get; set; }

        public bool ShowVatDetail { get; set; }

        public bool ShowTableCompanions { get; set; }

        public bool ShowTicketLineNotes { get; set; }

        public bool ShowPreparationOrderId { get; set; }

        public string[] AvailableLanguages { get; set; }

        public string Language { get; set; }

        public bool ShowMajorGroups { get; set; }

        public bool ConsolidateLines { get; set; }

        public bool ShowTicketId { get; set; }

        public bool ShowDocumentLocation { get; set; }

        public bool ShowMenuLines { get; set; }

        public bool ShowBarcode { get; set; }

        public bool ShowReference { get; set; }

        public bool ShowSuggestedTip { get; set; }

        public LinesOrderType[] ExistingLinesOrderTypes { get; set; }

        public LinesOrderType LinesOrder { get; set; }

        public bool ShowVatCode { get; set; }

        public bool ShowDeliveryNoteDetailsInInvoice { get; set; }

        public bool ShowAllPrepayments { get; set; }

        public bool ShowUserName { get; set; }

        public bool ShowScanAndPayQR { get; set; }

        public DigitalMenuInListDTO ScanAndPayDigitalMenu { get; set; }

        public bool ShowConsumedCouponInLine { get; set; }

        public bool ShowRegisteredTip { get; set; }

        public bool ShowCreateStandardInvoiceQR { get; set; }

        public DigitalMenuInListDTO CreateStandardInvoiceDigitalMenu { get; set; }

        public DigitalMenuInListDTO[] ExistingDigitalMenus { get; set; }

        public bool HidePrices { get; set; }
        
        /// <summary>
        /// Not assigned in the constructor, so a new instance holds the bool default, false.
        /// </summary>
        public bool ShowGlobalIdQR { get; set; }
    }
}
