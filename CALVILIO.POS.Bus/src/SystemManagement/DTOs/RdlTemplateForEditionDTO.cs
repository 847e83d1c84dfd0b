/*
 * Gathers the settings of a printable report template for editing. These are the header and footer
 * XML, a chosen body from ExistingBodies, a language from AvailableLanguages, a line order from
 * ExistingLinesOrderTypes, and many show or hide flags. It also says which POS groups the template
 * applies to and which digital menu the standard invoice QR uses.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class RdlTemplateForEditionDTO : IWithIdentity, IAssignableDTOToPosGroups
    {
        /// <summary>
        /// Every Show flag starts false except ShowDocumentLocation, which starts true. ShowVatCode
        /// is not set here, so it keeps its default of false.
        /// </summary>
        public RdlTemplateForEditionDTO()
        {
            Id = 0;
            Name = "";
            ShowTime = false;
            ShowFreeLines = false;
            ShowFreeLinesText = "";
            RdlFooterXmlContent = "";
            RdlHeaderXmlContent = "";
            ExistingBodies = new RdlBodyDTO[0];
            InstalledPrinters = new string[0];
            Body = new RdlBodyDTO();
            ShowTicketLineNotes = false;
            ShowTableCompanions = false;
            Language = "";
            AvailableLanguages = new string[0];
            ConsolidateLines = false;
            ShowTicketId = false;
            ShowDocumentLocation = true;
            ShowMenuLines = false;
            ShowReference = false;
            ExistingLinesOrderTypes = new LinesOrderType[0];
            LinesOrder = LinesOrderType.ByDefault;
            // A new template applies to all POS groups, so ValidPosGroups starts empty.
            ValidForAllPosGroups = true;
            ExistingPosGroups = new PosGroupInListDTO[0];
            ValidPosGroups = new PosGroupInListDTO[0];
            ShowDeliveryNoteDetailsInInvoice = false;
            ShowUserName = false;
            ShowAllPrepayments = false;
            ShowConsumedCouponInLine = false;
            ShowRegisteredTip = false;
            ShowCreateStandardInvoiceQR = false;
            // The invoice QR option starts off and points to an empty DigitalMenuInListDTO. Its
            // choices come from ExistingDigitalMenus.
            CreateStandardInvoiceDigitalMenu = new DigitalMenuInListDTO();
            ExistingDigitalMenus = new DigitalMenuInListDTO[0];
            HidePrices = false;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public bool ShowTime { get; set; }
        public bool ShowFreeLines { get; set; }
        public string ShowFreeLinesText { get; set; }
        public RdlBodyDTO[] ExistingBodies { get; set; }
        public string RdlFooterXmlContent { get; set; }
        public string RdlHeaderXmlContent { get; set; }
        public RdlBodyDTO Body { get; set; }
        public string[] InstalledPrinters { get; set; }
        public bool ShowTableCompanions { get; set; }
        public bool ShowTicketLineNotes { get; set; }
        public string Language { get; set; }
        public string[] AvailableLanguages { get; set; }
        public bool ConsolidateLines { get; set; }
        public bool ShowTicketId { get; set; }
        public bool ShowDocumentLocation { get; set; }
        public bool ShowMenuLines { get; set; }
        public bool ShowReference { get; set; }
        public LinesOrderType[] ExistingLinesOrderTypes { get; set; }
        public LinesOrderType LinesOrder { get; set; }
        public bool ShowVatCode { get; set; }
        public bool ValidForAllPosGroups { get; set; }
        public PosGroupInListDTO[] ValidPosGroups { get; set; }
        public PosGroupInListDTO[] ExistingPosGroups { get; set; }
        public bool ShowDeliveryNoteDetailsInInvoice { get; set; }
        public bool ShowUserName { get; set; }

        public bool ShowAllPrepayments { get; set; }

        public bool ShowConsumedCouponInLine { get; set; }
        public bool ShowRegisteredTip { get; set; }
        public bool ShowCreateStandardInvoiceQR { get; set; }
        public DigitalMenuInListDTO CreateStandardInvoiceDigitalMenu { get; set; }
        public DigitalMenuInListDTO[] ExistingDigitalMenus { get; set; }
        public bool HidePrices { get; set; }
    }
}
