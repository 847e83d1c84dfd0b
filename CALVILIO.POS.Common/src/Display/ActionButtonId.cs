/*
 * Holds fixed string identifiers for action buttons, one public constant per button operation,
 * each written as a GUID in braces. Code refers to a button through these names instead of
 * repeating the literal text, so the strings work as keys. Because they are const, the compiler
 * copies each value into every assembly that uses it. Changing a value therefore needs those
 * assemblies rebuilt, and any copy of the old text kept elsewhere will no longer match.
 */
namespace CALVILIO.POS.Common.Display
{
    /// <summary>
    /// A static class of constants rather than an enum, so each id is a plain string that can be
    /// compared with text read from elsewhere. It offers no member that lists the ids, so code that
    /// needs all of them must name each one.
    /// </summary>
    public static class ActionButtonId
    {
        /// <summary>
        /// Despite its name, Null is an ordinary non-empty string like the others, not a null
        /// reference, so a test against null will never match it.
        /// </summary>
        public const string Null = "{ACA17932-E0EF-4313-A193-A186B8381BB3}";
        /// <summary>
        /// Hex letters appear in lower case in some groups here and in upper case in others. Plain
        /// string equality in C# is case-sensitive, so copy each value exactly as written when
        /// matching it.
        /// </summary>
        public const string GiveChangeFromCashControl = "{BF6ADBEA-FA4E-426e-9E78-39186202E3A0}";
        public const string PrintTotalBalance = "{86DB8AA7-451E-4df8-90E1-BBDA92F0324E}";
        public const string PrintTicketCopy = "{0DCAE505-3BD6-4e6b-BB75-CA74D4CBF05F}";
        public const string PrintPartialBalance = "{1ED093E4-4EB7-4f28-8470-A071EB69F37C}";
        public const string PrepareTicket = "{EF584278-F107-4548-80C2-C453C3FB9689}";
        public const string RequestCourses = "{729D5BB5-6FE7-4fe2-9785-DAAAC57B8B28}";
        public const string OpenCashdrawer = "{AC1F78D0-76D5-47af-9192-D4691EBFB944}";
        public const string MoveTicket = "{9EA742D8-3F03-4fe1-A130-FCA1AAA4F026}";
        public const string FindClosedTicket = "{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}";
        public const string DoQuickPayment = "{95A54825-0BCB-45a3-969E-4AA2F9EDD103}";
        public const string ComposeUnusualProduct = "{D85F0DDC-8192-46bc-A71E-FACEC6BBD641}";
        public const string CloseTicket = "{E23C572D-E8CD-40af-8B17-FAA492B11C87}";
        public const string CloseDay = "{D6B8D2B1-8B67-4540-9BFD-F053380CCA0F}";
        public const string CancelTicket = "{F074F325-4522-4c93-95EA-316F09724CEB}";
        public const string AddTicketLineNotes = "{70CA4472-2B93-4152-8A51-0E7855B7460B}";
        public const string RegisterInputCashTransaction = "{B8DC9BCA-4CEB-464f-B88B-7FB877937819}";
        public const string RegisterOutputCashTransaction = "{4D8FA874-4EBB-4fe7-9C5C-54FEAC2CF114}";
        public const string RemoveTicketLine = "{4B5FD1D9-B86B-4954-8C80-2FD612E4EEF1}";
        public const string SelectOpenTicket = "{8B31410E-DC74-4253-A362-F90998EAD22C}";
        public const string SelectSaleCenter = "{6BD07A93-79F9-4d78-A82B-1A6009543E79}";
        public const string SetPreparationOrder = "{A8DC8D02-3D4E-4836-81D5-6814CE1B0D9A}";
        public const string SetTableCompanions = "{3BE28070-2151-4be5-802E-BE23F849BC3D}";
        public const string SplitTicket = "{7A96A1ED-2331-4d22-942C-1BD083B6816D}";
        public const string SetBuyerCustomer = "{39AE7B3C-83BD-4904-8FA7-8E12A8FF2DDF}";
        public const string FindPendingDeliveryNote = "{15DA7AA2-0B58-4e71-95D1-3473DF7DD7C0}";
        /// <summary>
        /// This value and several below use upper case in every group, unlike the earlier
        /// mixed-case ones. The format differs only in letter case, and the brace and hyphen layout
        /// stays the same.
        /// </summary>
        public const string ShowSalesOrderPreparation = "{243506DB-BAEA-447D-A8A7-69B59159940C}";
        public const string MinimizeScreen = "{A7131F37-D9DD-4b29-BA1C-872F13CC6707}";
        public const string ConfigurePriceLists = "{46AFB238-6736-42ed-BF62-C48755AA364F}";
        public const string ShowCashControlStatus = "{80EF3CF7-B923-437f-9B3B-85313A02F33A}";
        public const string SetTicketDiscounts = "{1B4B4F43-2FB1-4209-84C2-1FB30BA5A3A8}";
        public const string ChangePrintMode = "{97CAA18E-85F9-4297-987A-3A9C2C787F81}";
        public const string PrintLastInvoice = "{0613E5B0-B628-45d3-8EF4-54D214388CD9}";
        public const string ComposeProductByPriceLookUpCode = "{F0CF3005-4F3E-4b4d-9EB7-32B4DCE1A0D2}";
        public const string ShowSystemStatus = "{63F310FF-7719-4fc1-93D3-DB06449C88B6}";
        public const string CreateSalesOrder = "{4E6EB96B-FA1E-460f-8D98-4CF6E9F1B73F}";
        public const string FindPendingSalesOrder = "{7EA2E353-67FA-481A-AEB3-1B702B3305A1}";
        public const string InviteLineTicket = "{FF2C06C1-6219-4455-872A-3D0AF324D84E}";
        public const string RefundTicket = "{317AB574-FDD6-4a3c-B05F-2FF524A0DD97}";
        public const string ConfigureMenu = "{1F5528BB-250B-4BDB-93E5-0A9F5F3DD6C9}";
        public const string PrepareTicketAgain = "{DEC524DA-56FE-4b86-815F-2C75B1BB9CBD}";
        public const string ViewTicket = "{FC577191-A91E-42AB-B356-6FABFE67936E}";
        public const string ResetPreparationCounter = "{5232C142-714F-41D6-BA24-038BDC0A79A0}";
        public const string ChangeDefaultPreparationOrder = "{13950A43-E575-44B8-ACA4-B3006A4ED02F}";
        public const string ShowAppointments = "{55956D5D-BA8D-4B16-927A-2EE915FFF4DE}";
        public const string ShowRecentSalesByCustomer = "{5989BD8E-3B73-461B-B56B-442AB021196D}";
        public const string CreateLoss = "{B7F6C3FE-33C4-47A9-BA8B-5B6074131FFC}";
        public const string SetTicketLineCreator = "{8E699A70-0F23-4228-A9C1-4B7C786FB9D4}";
        public const string GetCoursesToPrepare = "{B76DF138-9C30-497E-A24E-A8DD20D82759}";
        public const string SetTicketLineDiscount = "{37760ED5-D867-4B34-AC4B-655C27D9191B}";
        public const string CreateDeliveryNote = "{EC8B52B8-28B9-4220-AB20-541BDA2E3F67}";
        public const string ShowTicketPayments = "{345E638C-0587-40A4-8183-FC396F52BA66}";
        public const string PrintTrainingSession = "{312577B3-7E04-4291-A17A-39C17901F810}";
        public const string SetTicketOffers = "{5F3E22CB-2B4E-46E6-BF05-168437E35183}";
        public const string SetTicketInLocation = "{C707EF14-BB93-46DC-9163-701494C156E1}";
        public const string SetTicketFriendlyName = "{3208E642-C860-4241-8F84-08CABB99C3E2}";
        public const string SellProductsByManualBarcode = "{CCF23FB9-2615-4B49-8CE0-B2ED6C98325C}";
        public const string EditTicketTip = "{00C659B0-5235-47A3-ACE8-3F323EA244F2}";
        public const string EditTicketServiceCharge = "{E920F2EB-848E-4BA1-8C5D-67C1EC239F49}";
        public const string ShowProductDetailsBySaleFormatId = "{F87600DF-2224-448D-9E5F-0630B1CE2B2C}";
        public const string SetTicketPriceList = "{109D1A70-2C7A-45C3-8124-CC3DE67DA464}";
        public const string RunAdmin = "{65BBCF8F-E7A9-4C11-AE6D-518D5F0D83C2}";
        public const string SetTicketLineAddins = "{4C9F8A93-76D2-4330-8E4C-7696FB8260C3}";
        public const string SetProductAvailability = "{13BF4579-2370-4448-A0C6-3F867E0BE0A3}";
        public const string ViewTicketAuditory = "{9DD6685F-846C-442C-A287-E71CDC9A4EFD}";
        public const string ManageOnlineReservation = "{B2F5FA79-FFB0-4049-8745-38CFB4865FDA}";
        public const string RegisterClocking = "{04F99D74-8CE1-4825-9730-8AC526C43045}";
        public const string ExtractTipFromCashDrawer = "{D8CD73B8-B320-44B8-8546-D9E018A2865F}";
        public const string ChangeTicketOpenerUser = "{CE626EC3-8F35-4572-9C29-F0A08B04DEF4}";
        public const string LoyaltyInfo = "{170826AA-CC6A-4A8B-B41B-BFBE35B425E5}";
        public const string GetProductAvailability = "{9B57AA77-7E1D-48AF-9208-053E6FD4BABD}";
        public const string PrepareTicketLine = "{F3AF946D-3941-4E38-8FBE-5BE2C2C6FCE4}";
        public const string RequestOrderedTicketLine = "{E40C290C-685D-4A2F-B616-691F13500409}";
        public const string ShowTakeOutOrders = "{40B42EB9-FDA8-4A01-BBA0-87CD8649D877}";
        /// <summary>
        /// This and the next three names end in Button while the others do not. The suffix belongs
        /// only to the constant name, and the values keep the same braced GUID shape.
        /// </summary>
        public const string ConfigureSmartMenuOrderCommsButton = "{6CF7246B-257C-445F-9FB2-17FBE916DDEA}";
        public const string SearchTakeOutOrdersButton = "{0661116C-BA13-4063-ACF6-73F76F6B31E0}";
        public const string CompleteMenuButton = "{D007E3C7-3E65-4ADF-940C-E0E3C2881841}";
        public const string StartOrEndTakeOutButton = "{2CE80FB1-CD8B-431D-8046-84B0D00598D7}";
        public const string ShowDeliveryPersonsStatus = "{E9787D07-31B9-48B1-986F-181D1912FD5B}";
        public const string CloseSession = "{D0A15D1B-76E7-4D0D-A634-F05E9D742900}";
        public const string AdjustIngredients = "{3C3DAD56-0EA8-4D6D-B0EA-ABCCD1232D51}";
        public const string SearchProductByText = "{035D009E-9C93-41EC-A3EC-CE72D615A98B}";
        public const string ShowScaleTickets = "{9872314C-E6FD-4F1B-9FE1-96EC5DB29D75}";
        public const string SetMinTicketAmount = "{926568E6-AC18-4831-837F-11E983035389}";
        public const string SetNextSeatNumber = "{5B2F43B0-447E-41EB-B651-937557D7101C}";
        public const string EditLineSeatNumber = "{AD91CF02-260C-4BBF-997B-B41D08214370}";
        public const string PrintPreviousGiftTicket = "{CF7EDD5A-C072-425A-BA50-DA59A8CF0FD5}";
        public const string ChangeSearchScreenMode = "{9BC84CE2-FCD8-482B-A1C0-9D0772DE139B}";
        /// <summary>
        /// The declaration order has no effect on any value, since each constant carries its own
        /// string. That differs from the enums in this namespace, whose numbers come from position.
        /// Give a new id a value distinct from every existing one.
        /// </summary>
        public const string ParkTicket = "{763C4F6E-3BC3-4BE5-A94F-7B1F355D0260}";
    }
}
