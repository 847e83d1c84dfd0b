/*
 * Holds a sale center's editable settings next to Existing* arrays that list the choices for them:
 * price lists, product groups, warehouses, POS groups, printer types and the ask-for modes. The
 * constructor gives nearly every reference property a non-null empty array or blank object and
 * sets the numbers to zero, so most members of a new instance can be read without null checks. The
 * enum properties it does not set, AskForTableCompanions and AskForFriendlyName, keep their enum's
 * default value, and ValidForAllPosGroups starts false.
 */
using CALVILIO.Common;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SaleCenterForEditionDTO : IWithIdentity, IStylableForEditionDTO, IAssignableDTOToPosGroups
    {
        public SaleCenterForEditionDTO()
        {
            Id = 0;
            Name = string.Empty;
            Locations = new string[] { };
            DefaultPriceList = new PriceListInListDTO();
            ExistingPriceLists = new PriceListInListDTO[] { };
            Style = new StyleForEditionDTO();
            Style = new StyleForEditionDTO();
            ExistingProductGroups = new ProductGroupDTO[] { };
            DefaultProductGroup = new ProductGroupDTO();
            GuestFee = new GuestFeeDTO();
            ExistingWhenAskForTableCompanions = new WhenAskForTableCompanions[] { };
            ExistingWhenAskForFriendlyNames = new WhenAskForFriendlyName[] { };
            Warehouse = new WarehouseInListDTO();
            ExistingWarehouses = new WarehouseInListDTO[] {  };
            ValidPosGroups = new PosGroupInListDTO[] { };
            // Each printer-type property starts at its own matching DocumentPrinterType member,
            // while the list of existing printer types starts empty.
            TicketPrinterType = DocumentPrinterType.Ticket;
            BasicInvoicePrinterType = DocumentPrinterType.BasicInvoice;
            StandardInvoicePrinterType = DocumentPrinterType.StandardInvoice;
            DeliveryNotePrinterType = DocumentPrinterType.DeliveryNote;
            ExistingDocumentPrinterTypes = new DocumentPrinterType[] { };
            ExistingPosGroups = new PosGroupInListDTO[] { };
            Priority = 0;
            StartTakeOutOrderOnOpenTicket = false;
            MinTableCompanionAmount = 0;
            // LocationButtonAmountMode starts at Consumption, but ExistingLocationButtonAmountMode
            // is not assigned here and stays null on a new instance.
            LocationButtonAmountMode = LocationButtonAmountMode.Consumption;
            EnableInactivityConfiguration = false;
            MinutesInactivityConfiguration = 0;
        }

        public int       Id                                 { get; set; }
        public string    Name                               { get; set; }
        /// <summary>
        /// Locations starts as an empty string array, not null, on a new instance.
        /// </summary>
        public string[]  Locations                          { get; set; }
        public StyleForEditionDTO Style                     { get; set; }
        public WhenAskForTableCompanions AskForTableCompanions { get; set; }
        public ProductGroupDTO[]   ExistingProductGroups    { get; set; }
        public ProductGroupDTO     DefaultProductGroup      { get; set; }

        public GuestFeeDTO GuestFee { get; set; }
        
        public WarehouseInListDTO[] ExistingWarehouses { get; set; }
        public WarehouseInListDTO   Warehouse                  { get; set; }

        public PosGroupInListDTO[]  ExistingPosGroups      { get; set; }
        /// <summary>
        /// ValidPosGroups starts empty and ValidForAllPosGroups starts false; nothing in this class
        /// keeps the two in step.
        /// </summary>
        public PosGroupInListDTO[]  ValidPosGroups         { get; set; }
        public bool                 ValidForAllPosGroups   { get; set; }

        public DocumentPrinterType TicketPrinterType                            { get; set; }
        public DocumentPrinterType BasicInvoicePrinterType                      { get; set; }
        public DocumentPrinterType StandardInvoicePrinterType                   { get; set; }
        public DocumentPrinterType DeliveryNotePrinterType                      { get; set; }
        public DocumentPrinterType[] ExistingDocumentPrinterTypes               { get; set; }

        public PriceListInListDTO DefaultPriceList                 { get; set; }
        public PriceListInListDTO[] ExistingPriceLists     { get; set; }
  
        /// <summary>
        /// Starts empty; AskForTableCompanions itself is not checked against this list.
        /// </summary>
        public WhenAskForTableCompanions[] ExistingWhenAskForTableCompanions { get; set; }
 
        public int Priority { get; set; }

        public WhenAskForFriendlyName AskForFriendlyName { get; set; }
        public WhenAskForFriendlyName[] ExistingWhenAskForFriendlyNames { get; set; }

        public bool StartTakeOutOrderOnOpenTicket { get; set; }
        public decimal MinTableCompanionAmount { get; set; }

        public LocationButtonAmountMode LocationButtonAmountMode { get; set; }
        public LocationButtonAmountMode[] ExistingLocationButtonAmountMode { get; set; }

        public bool EnableInactivityConfiguration { get; set; }
        /// <summary>
        /// Starts at 0 alongside EnableInactivityConfiguration false; the class does not check that
        /// a positive count comes with the flag set.
        /// </summary>
        public int MinutesInactivityConfiguration { get; set; }
    }
}
