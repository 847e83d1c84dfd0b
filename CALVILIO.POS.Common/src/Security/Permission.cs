/*
 * Defines the set of integer codes that name individual permissions, one member per action, each
 * carrying a string through LocalizableDescription and some marked Obsolete. Every value is given
 * explicitly. The values fall into bands: 1–2, 100, the 300s, 400s, 500s and so on up to the
 * 1500s, then blocks from 10000 upward. A member's prefix does not fix its band, and declaration
 * order does not always follow numeric order. Nothing here links one permission to another, so any
 * grouping or implication lives in the code that consumes these values. The values are not bit
 * flags, so one Permission value cannot hold a set of permissions.
 */
using CALVILIO.POS.Common.Localization;
using System;

namespace CALVILIO.POS.Common.Security
{
    /// <summary>
    /// The explicit int base makes each member's number its identity, so reordering declarations
    /// changes nothing. Changing a number changes which member any stored or exchanged integer maps
    /// to. No member has value 0, so default(Permission) is 0, Enum.IsDefined returns false for it,
    /// and ToString gives "0". Because this is not a flags enum, OR-ing members gives misleading
    /// results. For example, Ticket_AddLineNotes (300) | Ticket_ViewOpened (301) yields 301, which
    /// reads back as Ticket_ViewOpened alone. Enum.GetValues lists members in numeric order, not
    /// declaration order.
    /// </summary>
    public enum Permission : int
    {
        /// <summary>
        /// A bare Obsolete attribute makes the compiler warn wherever this member is named in code.
        /// The member still keeps its number, still appears in Enum.GetValues, and still parses
        /// from its name. An integer 1 cast to Permission still reads back as Application_Update.
        /// While the member stays declared, its number stays visibly taken and cannot be handed out
        /// again unnoticed.
        /// </summary>
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_APPLICATION_UPDATE")]
        Application_Update = 1,
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_APPLICATION_INSTALL_AGORA_CAB")]
        Application_InstallAgoraCab = 2,
        /// <summary>
        /// SaleLocation_Change is the only member between 3 and 299. Casting any other number in
        /// that range, such as (Permission)150, gives a value with no name: ToString returns "150"
        /// and Enum.GetName returns null.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SALE_LOCATION_CHANGE")]
        SaleLocation_Change = 100,
        /// <summary>
        /// The 300 band runs from 300 to 377 and mixes Ticket_, DeliveryNote_ and SalesOrder_
        /// prefixes. The prefix is part of the name only and plays no role in where a value sits.
        /// Code that picks out ticket permissions must match names or list values, not test a
        /// numeric range.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TICKET_ADD_LINE_NOTES")]
        Ticket_AddLineNotes = 300,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_VIEW_OPENED")]
        Ticket_ViewOpened = 301,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_REMOVE_LINE")]
        Ticket_RemoveLine = 302,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_CLOSE")]
        Ticket_Close = 303,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_COMPOSE_PRODUCT")]
        Ticket_ComposeProduct = 304,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_VIEW_CLOSED")]
        Ticket_ViewClosed = 305,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_TICKET_LINE_PERCENTAGE_DISCOUNT")]
        Ticket_SetTicketLinePercentageDiscount = 306,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_QUANTITY")]
        Ticket_SetQuantity = 307,
        /// <summary>
        /// The LocalizableDescription string here reads SET_LINE_CASH_DISCOUNT while the member
        /// name says SetTicketLineCashDiscount. These strings are independent of member names, so
        /// renaming a member leaves its string unchanged, and editing the string leaves the member
        /// and its number unchanged.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_LINE_CASH_DISCOUNT")]
        Ticket_SetTicketLineCashDiscount = 308,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_TICKET_LINE_NEW_PRICE")]
        Ticket_SetTicketLineNewPrice = 309,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_TICKET_CASH_DISCOUNT")]
        Ticket_SetTicketCashDiscount = 310,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_TICKET_DISCOUNT_PERCENTAGE")]
        Ticket_SetTicketDiscountPercentage = 311,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_PRINT_COPY")]
        Ticket_PrintCopy = 312,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_CANCEL")]
        Ticket_Cancel = 313,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_COMPOSE_UNUSUAL_PRODUCT")]
        Ticket_ComposeUnusualProduct = 314,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_CHANGE_PAYMENT")]
        Ticket_ChangePayment = 315,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_INVOICE")]
        Ticket_Invoice = 316,
        /// <summary>
        /// Ticket_PrintInvoiceCopy is obsolete but still holds 317, so the surrounding numbers 316
        /// and 318 stay contiguous. Removing the member would not renumber its neighbours, because
        /// every value is written out.
        /// </summary>
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_TICKET_PRINT_INVOICE_COPY")]
        Ticket_PrintInvoiceCopy = 317,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_UNUSUAL_PRODUCT_PRICE")]
        Ticket_SetUnusualProductPrice = 318,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_CANCEL_LINE")]
        Ticket_CancelLine = 319,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_PREPARE_TICKET")]
        Ticket_PrepareTicket = 320,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_REQUEST_ORDERED_ITEMS")]
        Ticket_RequestOrderedItems = 321,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_MOVE_TICKET")]
        Ticket_MoveTicket = 322,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_BUYER_CUSTOMER")]
        Ticket_SetBuyerCustomer = 323,
        /// <summary>
        /// DeliveryNote_Create and DeliveryNote_FindPending take 324 and 325 inside the 300 band.
        /// Other DeliveryNote_ members sit at 346–347, 359, 1000–1001, 1202–1204 and 10708–10710.
        /// This shows that members sharing a prefix are spread across bands.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_CREATE")]
        DeliveryNote_Create = 324,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTES_FIND_PENDING")]
        DeliveryNote_FindPending = 325,
        /// <summary>
        /// Ticket_UnPark (326) is obsolete while Ticket_Park (415) is not. Naming 326 in code
        /// triggers a compiler warning and naming 415 does not. Both values remain valid and
        /// distinct.
        /// </summary>
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_TICKET_UN_PARK")]
        Ticket_UnPark = 326,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_REOPEN")]
        Ticket_Reopen = 327,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_REMOVE_PRINTED_LINE")]
        Ticket_RemovePrintedLine = 328,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_CANCEL_PRINTED_LINE")]
        Ticket_CancelPrintedLine = 329,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_INVITE_LINE")]
        Ticket_InviteLine = 330,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_REFUND")]
        Ticket_Refund = 331,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_TICKET_LINE_PREPARATION_ORDER")]
        Ticket_SetTicketLinePreparationOrder = 332,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_PREPARE_TICKET_AGAIN")]
        Ticket_PrepareTicketAgain = 333,
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_TICKET_DELIVER_PREPARATIONS")]
        Ticket_DeliverPreparations = 334,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_LINE_QUANTITY_IN_ORDERED_LINES")]
        Ticket_SetLineQuantityInOrderedLines = 335,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_LOSS")]
        Ticket_Loss = 336,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SEND_EMAIL")]
        Ticket_SendEmail = 337,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SET_TICKET_LINE_CREATOR")]
        Ticket_SetTicketLineCreator = 338,
        /// <summary>
        /// The SalesOrder_ members start here at 339 and continue to 376, interleaved with Ticket_
        /// and DeliveryNote_ members of the same band.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_CREATE")]
        SalesOrder_Create = 339,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_COMPLETE")]
        SalesOrder_Complete = 340,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_PRINT")]
        SalesOrder_Print = 341,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_CANCEL")]
        SalesOrder_Cancel = 342,
        /// <summary>
        /// No member has 343, so the sequence jumps from SalesOrder_Cancel (342) to
        /// SalesOrder_AddPayment (344). (Permission)343 is a legal cast but has no name:
        /// Enum.IsDefined returns false and ToString prints "343". Any loop from 339 to 376 meets
        /// this hole.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_ADD_PAYMENT")]
        SalesOrder_AddPayment = 344,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_REFUND_PAYMENT")]
        SalesOrder_RefundPayment = 345,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_ADD_PAYMENT")]
        DeliveryNote_AddPayment = 346,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_REFUND_PAYMENT")]
        DeliveryNote_RefundPayment = 347,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_REOPEN")]
        SalesOrder_Reopen = 348,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_ADD_PAYMENT")]
        Ticket_AddPayment = 349,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_REFUND_PAYMENT")]
        Ticket_RefundPayment = 350,
        /// <summary>
        /// Ticket_RefundAgain (351) is obsolete, while Ticket_Refund (331) and Ticket_PartialRefund
        /// (413) are not. These are three separate values, and holding one says nothing about the
        /// others as far as this enum goes.
        /// </summary>
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_TICKET_REFUND_AGAIN")]
        Ticket_RefundAgain = 351,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_APPLY_OFFER")]
        Ticket_ApplyOffer = 352,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_OPEN_CREATED_BY_OTHER_USER")]
        Ticket_OpenCreatedByOtherUser = 353,
        /// <summary>
        /// The string passed to LocalizableDescription here puts SET before TICKET, a different
        /// word order from the member name Ticket_SetFriendlyName. The name cannot be derived from
        /// the string by rule, or the string from the name.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SET_TICKET_FRIENDLY_NAME")]
        Ticket_SetFriendlyName = 354,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_OPEN_IN_USE_BY_OTHER_USER")]
        Ticket_OpenInUseByOtherUser = 355,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_SEND_EMAIL")]
        SalesOrder_SendEmail = 356,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SHOW_AUDITORY")]
        Ticket_ShowAuditory = 357,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_UPDATE_CUSTOMER_DATA")]
        Ticket_UpdateCustomerData = 358,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_CHANGE_CUSTOMER")]
        DeliveryNote_ChangeCustomer = 359,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_CHANGE_CUSTOMER")]
        SalesOrder_ChangeCustomer = 360,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_UPDATE_TIPS")]
        Ticket_UpdateTips = 361,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_USE_PRODUCT_FROM_OTHER_ROLE_IN_MENU")]
        Ticket_UseProductFromOtherRoleInMenu = 362,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_CHANGE_OPENER_USER")]
        Ticket_ChangeOpenerUser = 363,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_SHOW_PREPARATION")]
        SalesOrder_ShowPreparation = 364,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_PREPARE_TICKET_LINE")]
        Ticket_PrepareTicketLine = 365,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_PREPARE_TICKET_LINE_AGAIN")]
        Ticket_PrepareTicketLineAgain = 366,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_REQUEST_ORDERED_LINE")]
        Ticket_RequestOrderedLine = 367,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_SHOW_TAKE_OUT_ORDERS")]
        SalesOrder_ShowTakeOutOrders = 368,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_DELIVER")]
        SalesOrder_Deliver = 369,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_MARK_AS_DELIVERED")]
        SalesOrder_MarkAsDelivered = 370,
        /// <summary>
        /// The string here says ACCEPT_DELIVERY_ORDER while the member is just SalesOrder_Accept.
        /// Likewise SalesOrder_Reject carries REJECT_DELIVERY. Anyone searching the code by one
        /// form will not find the other.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_ACCEPT_DELIVERY_ORDER")]
        SalesOrder_Accept = 371,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_MARK_AS_PREPARED")]
        SalesOrder_MarkAsPrepared = 372,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_REJECT_DELIVERY")]
        SalesOrder_Reject = 373,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_START_TAKE_OUT")]
        SalesOrder_StartTakeOut = 374,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_END_TAKE_OUT")]
        SalesOrder_EndTakeOut = 375,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDER_CHANGE_DELIVERY_PERSON")]
        SalesOrder_ChangeDeliveryPerson = 376,
        /// <summary>
        /// Ticket_AdjustIngredients at 377 is the highest value in the 300 band. No member uses 378
        /// to 399. A new member placed in this band must avoid every number already used, because
        /// C# accepts two members with the same value. When two members share a value, ToString and
        /// Enum.GetName may return either name.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TICKET_ADJUST_INGREDIENTS")]
        Ticket_AdjustIngredients = 377,

        /// <summary>
        /// The 400 band runs from Pos_OpenDay at 400 to Pos_SearchProductInOtherPos at 416. It also
        /// holds a ScaleTicket_ member and several Ticket_ members.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_POS_OPEN_DAY")]
        Pos_OpenDay = 400,
        [LocalizableDescription("ENUM_PERMISSION_POS_CLOSE_DAY")]
        Pos_CloseDay = 401,
        [LocalizableDescription("ENUM_PERMISSION_POS_PRINT_TOTAL_BALANCE_REPORT")]
        Pos_PrintTotalBalanceReport = 402,
        [LocalizableDescription("ENUM_PERMISSION_POS_PRINT_PARTIAL_BALANCE_REPORT")]
        Pos_PrintPartialBalanceReport = 403,
        [LocalizableDescription("ENUM_PERMISSION_POS_REGISTER_BALANCE_INCIDENT")]
        Pos_RegisterBalanceIncident = 404,
        [LocalizableDescription("ENUM_PERMISSION_POS_CHANGE_PRINT_MODE")]
        Pos_ChangePrintMode = 405,
        [LocalizableDescription("ENUM_PERMISSION_POS_OPEN_DAY_WITH_DIFFERENT_DATE")]
        Pos_OpenDayWithDifferentDate = 406,
        [LocalizableDescription("ENUM_PERMISSION_POS_PRINT_TRAINING_SESSION_REPORT")]
        Pos_PrintTrainingSession = 407,
        [LocalizableDescription("ENUM_PERMISSION_POS_LOGIN_WITHOUT_CLOCK_IN")]
        Pos_LoginWithoutClockIn = 408,
        [LocalizableDescription("ENUM_PERMISSION_POS_EXTRACT_PENDING_TIP")]
        Pos_ExtractPendingTip = 409,
        /// <summary>
        /// ScaleTicket_ReadAgain is 410 here, while ScaleTicket_ShowList is 903 in the 900 band.
        /// Both belong to the same prefix but fall in different bands.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SCALE_TICKET_READ_AGAIN")]
        ScaleTicket_ReadAgain = 410,
        /// <summary>
        /// This member's string has no TICKET segment (SET_MIN_TICKET_AMOUNT follows PERMISSION
        /// directly). Ticket_PrintGift just below carries PRINT_TICKET_GIFT, again in a different
        /// word order from its name.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SET_MIN_TICKET_AMOUNT")]
        Ticket_SetMinTicketAmount = 411,
        [LocalizableDescription("ENUM_PERMISSION_PRINT_TICKET_GIFT")]
        Ticket_PrintGift = 412,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_PARTIAL_REFUND")]
        Ticket_PartialRefund = 413,
        /// <summary>
        /// Pos_CloseDay (401) and Pos_CloseDay_With_Open_Tickets (414) are unrelated numbers.
        /// Nothing in the enum makes one imply the other, so any check needing both must ask for
        /// both. This name also contains more underscores than most, so splitting names at the
        /// first underscore yields Pos and CloseDay_With_Open_Tickets.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_POS_CLOSE_DAY_WITH_OPEN_TICKETS")]
        Pos_CloseDay_With_Open_Tickets = 414,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_PARK")]
        Ticket_Park = 415,
        /// <summary>
        /// Value 416 is the highest in the 400 band. Numbers 417 to 499 are unused.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SEARCH_PRODUCT_IN_OTHER_POS")]
        Pos_SearchProductInOtherPos = 416,
        /// <summary>
        /// The Cashdrawer_ members occupy 500 to 503, with no gaps.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_CASHDRAWER_OPEN")]
        Cashdrawer_Open = 500,
        [LocalizableDescription("ENUM_PERMISSION_CASHDRAWER_REGISTER_OUTPUT_CASH_TRANSACTION")]
        Cashdrawer_RegisterOutputCashTransaction = 501,
        [LocalizableDescription("ENUM_PERMISSION_CASHDRAWER_REGISTER_INPUT_CASH_TRANSACTION")]
        Cashdrawer_RegisterInputCashTransaction = 502,
        [LocalizableDescription("ENUM_PERMISSION_CASHDRAWER_SHOW_DISCREPANCY_AMOUNT")]
        Cashdrawer_ShowDiscrepancyAmount = 503,
        /// <summary>
        /// PriceList_Configure is 600 and Ticket_ChangePriceList is 601. The other PriceList_
        /// members live at 10120 to 10125, so PriceList_Configure is not part of that block
        /// numerically.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_PRICE_LIST_CONFIGURE")]
        PriceList_Configure = 600,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_CHANGE_PRICE_LIST")]
        Ticket_ChangePriceList = 601,
        /// <summary>
        /// Screen_Minimize is the only member in the 700s.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SCREEN_MINIMIZE")]
        Screen_Minimize = 700,
        /// <summary>
        /// CashControl_ operations sit at 800 to 802. The similarly named CashControlSettings_
        /// members are at 16000 to 16002, which are different values.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_CASH_CONTROL_OPERATIONS")]
        CashControl_CashControlOperations = 800,
        [LocalizableDescription("ENUM_PERMISSION_CASH_CONTROL_GIVE_CHANGE")]
        CashControl_GiveChange = 801,
        [LocalizableDescription("ENUM_PERMISSION_CASH_CONTROL_RESET")]
        CashControl_Reset = 802,
        /// <summary>
        /// The 900 band holds three System_ members and ScaleTicket_ShowList at 903.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SHOW_SYSTEM_STATUS")]
        System_ShowStatus = 900,
        [LocalizableDescription("ENUM_PERMISSION_PRINT_SYSTEM_STATUS")]
        System_PrintStatusReport = 901,
        [LocalizableDescription("ENUM_PERMISSION_SHOW_POINT_OF_SALES_STATUS")]
        System_ShowPointsOfSaleStatus = 902,
        [LocalizableDescription("ENUM_PERMISSION_SCALETICKET_LIST")]
        ScaleTicket_ShowList = 903,

        /// <summary>
        /// The 1000 band starts with DeliveryNote_Cancel and DeliveryNote_Invoice.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_CANCEL")]
        DeliveryNote_Cancel = 1000,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_INVOICE")]
        DeliveryNote_Invoice = 1001,
        /// <summary>
        /// Product_ShowDetails is 1002 here. It is separate from Product_ShowList at 10070 and the
        /// rest of the Product_ block starting there.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SHOW_PRODUCT_DETAILS")]
        Product_ShowDetails = 1002,

        /// <summary>
        /// Customer_ShowDetails and Customer_ShowRecentSales take 1100 and 1101, apart from the
        /// Customer_ block at 10140 to 10143.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SHOW_CUSTOMER_DETAILS")]
        Customer_ShowDetails = 1100,
        [LocalizableDescription("ENUM_PERMISSION_SHOW_RECENT_SALES")]
        Customer_ShowRecentSales = 1101,

        /// <summary>
        /// Menu_Configure takes 1200 and no member uses 1201. The next member, DeliveryNote_Reopen,
        /// is 1202.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_MENU_CONFIGURE")]
        Menu_Configure = 1200,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_REOPEN")]
        DeliveryNote_Reopen = 1202,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_SEND_EMAIL")]
        DeliveryNote_SendEmail = 1203,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_PRINT")]
        DeliveryNote_Print = 1204,

        /// <summary>
        /// These four Ticket_ members (1305 to 1308) are declared before PreparationCounter_Reset
        /// (1300). Enum.GetValues therefore returns 1300 first, then 1305, 1306, 1307, 1308, unlike
        /// the order written here. Numbers 1301 to 1304 are unused.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TICKET_EDIT_TIP")]
        Ticket_EditTip = 1305,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_EDIT_SERVICE_CHARGE")]
        Ticket_EditServiceCharge = 1306,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_ADD_LOYALTY_INFO")]
        Ticket_AddLoyaltyInfo = 1307,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_REMOVE_LOYALTY_INFO")]
        Ticket_RemoveLoyaltyInfo = 1308,

        /// <summary>
        /// Although declared after 1305–1308, this value is numerically the lowest of the 1300
        /// band. Enum.GetValues and any sort by value place it ahead of Ticket_EditTip.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_PREPARATION_COUNTER_RESET")]
        PreparationCounter_Reset = 1300,

        /// <summary>
        /// The Appointment_ members fill 1400 to 1404. Appointment_CreateOrModify carries the
        /// string APPOINTMENT_CREATE, so its string names only the create action.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_APPOINTMENT_SHOW_LIST")]
        Appointment_ShowList = 1400,
        [LocalizableDescription("ENUM_PERMISSION_APPOINTMENT_CREATE")]
        Appointment_CreateOrModify = 1401,
        [LocalizableDescription("ENUM_PERMISSION_APPOINTMENT_CANCEL")]
        Appointment_Cancel = 1402,
        [LocalizableDescription("ENUM_PERMISSION_APPOINTMENT_CLOSE")]
        Appointment_Close = 1403,
        [LocalizableDescription("ENUM_PERMISSION_APPOINTMENT_DELETE")]
        Appointment_Delete = 1404,

        /// <summary>
        /// The 1500 band runs from Coupon_Print at 1500 to CardProcessor_AllowUnreferencedRefunds
        /// at 1520. It mixes many prefixes, including Coupon_, ProductAvailability_, Attendance_,
        /// Ticket_ and DeliveryPerson_. Coupon_Print is apart from the Coupon_ block at 13900 to
        /// 13902.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_COUPON_PRINT")]
        Coupon_Print = 1500,

        /// <summary>
        /// ProductAvailability_Set is 1501, while ProductAvailability_Get is 1507. The two are not
        /// adjacent.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_UPDATE_PRODUCT_AVAILABILITY")]
        ProductAvailability_Set = 1501,

        [LocalizableDescription("ENUM_PERMISSION_ONLINE_RESERVATION_ATTEND")]
        OnlineReservation_Attend = 1502,

        [LocalizableDescription("ENUM_PERMISSION_PRINT_REPLACE_DOCUMENT_CONTENT")]
        Print_ReplaceDocumentContent = 1503,

        /// <summary>
        /// The Attendance_ members use 1504, 1505, 1506 and 1509. Values 1507 and 1508 belong to
        /// other prefixes declared after them.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_ATTENDANCE_CLOCKING_MODIFY_CLOCK_IN_DATE_TIME")]
        Attendance_ModifyClockInDateTime = 1504,
        [LocalizableDescription("ENUM_PERMISSION_ATTENDANCE_CLOCKING_MODIFY_CLOCK_OUT_DATE_TIME")]
        Attendance_ModifyClockOutDateTime = 1505,
        [LocalizableDescription("ENUM_PERMISSION_ATTENDANCE_CLOCKING_CLOCKING_WITH_PASSWORD")]
        Attendance_ClockingWithPassword = 1506,
        /// <summary>
        /// Attendance_ClockingWithCardNumber (1509) is declared before 1507 and 1508.
        /// Enum.GetValues returns 1506, 1507, 1508, 1509 in that order, so this member appears
        /// after ProductAvailability_Get and SmartMenuOrderComms_Configure.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_ATTENDANCE_CLOCKING_CLOCKING_WITH_CARDNUMBER")]
        Attendance_ClockingWithCardNumber = 1509,

        [LocalizableDescription("ENUM_PERMISSION_GET_PRODUCT_AVAILABILITY")]
        ProductAvailability_Get = 1507,
        /// <summary>
        /// SmartMenuOrderComms_Configure is 1508. The SmartMenuOrderSettings_ members are a
        /// different block at 17200 to 17202.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SMART_MENU_ORDER_COMMS_CONFIGURE")]
        SmartMenuOrderComms_Configure = 1508,

        [LocalizableDescription("ENUM_PERMISSION_TICKET_COMPLETE_MENU")]
        Ticket_CompleteMenu = 1510,

        /// <summary>
        /// Ticket_AllowNegativeLines takes 1511 between Ticket_CompleteMenu (1510) and the
        /// DeliveryPerson_ members (1512 to 1514).
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TICKET_ALLOW_NEGATIVE_LINES")]
        Ticket_AllowNegativeLines = 1511,

        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_PERSON_SHOW_STATUS")]
        DeliveryPerson_ShowStatus = 1512,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_PERSON_ADD_BALANCE")]
        DeliveryPerson_AddBalance = 1513,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_PERSON_SUBSTRACT_BALANCE")]
        DeliveryPerson_SubstractBalance = 1514,

        /// <summary>
        /// The three seat-number members occupy 1515, 1516 and 1517 in sequence.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TICKET_NEXT_SEAT_NUMBER")]
        Ticket_NextSeatNumber = 1515,

        [LocalizableDescription("ENUM_PERMISSION_TICKET_EDIT_SEAT_NUMBER")]
        Ticket_EditSeatNumber = 1516,

        [LocalizableDescription("ENUM_PERMISSION_TICKET_EDIT_LINE_SEAT_NUMBER")]
        Ticket_EditLineSeatNumber = 1517,

        [LocalizableDescription("ENUM_PERMISSION_TICKET_OPEN_BLOCKED_BY_OTHER_POS")]
        Ticket_OpenBlockedByOtherPos = 1518,

        [LocalizableDescription("ENUM_PERMISSION_TICKET_PRINT_PROFORM_UNDER_MIN_REQUIRED_AMOUNT")]
        Ticket_PrintProformUnderMinRequiredAmount = 1519,

        /// <summary>
        /// At 1520 this is the highest value below the administration range. No member uses 1521 to
        /// 9999.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_CARD_PROCESSOR_ALLOW_UNREFERENCED_REFUNDS")]
        CardProcessor_AllowUnreferencedRefunds = 1520,


        /// <summary>
        /// Administration_Execute opens the range starting at 10000. From here on, members mostly
        /// come in blocks of ten or a hundred that pair an entity prefix with ShowList,
        /// CreateOrModify, Delete and sometimes multiple-item variants.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_ADMINISTRATION_EXECUTE")]
        Administration_Execute = 10000,

        /// <summary>
        /// Within this block, ShowList, CreateOrModify and Delete take the last digits 0, 1 and 2.
        /// The multiple-item variants take 3 and 4. Other blocks do not keep this layout, so a
        /// value cannot be worked out from its action name alone.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_FAMILY_SHOW_LIST")]
        Family_ShowList = 10010,
        [LocalizableDescription("ENUM_PERMISSION_FAMILY_CREATE_OR_MODIFY")]
        Family_CreateOrModify = 10011,
        [LocalizableDescription("ENUM_PERMISSION_FAMILY_DELETE")]
        Family_Delete = 10012,
        [LocalizableDescription("ENUM_PERMISSION_FAMILY_CREATE_OR_MODIFY_MULTIPLE")]
        Family_CreateOrModifyMultiple = 10013,
        [LocalizableDescription("ENUM_PERMISSION_FAMILY_MULTIPLE_DELETE")]
        Family_MultipleDelete = 10014,

        /// <summary>
        /// The Pos_ block holds 10020 to 10022. The next number, 10023, belongs to
        /// KitchenDisplay_CreateOrModify, not to a Pos_ member.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_POS_SHOW_LIST")]
        Pos_ShowList = 10020,
        [LocalizableDescription("ENUM_PERMISSION_POS_CREATE_OR_MODIFY")]
        Pos_CreateOrModify = 10021,
        [LocalizableDescription("ENUM_PERMISSION_POS_DELETE")]
        Pos_Delete = 10022,

        /// <summary>
        /// KitchenDisplay_CreateOrModify is 10023. KitchenDisplay_Delete and
        /// KitchenDisplay_ShowList are 13000 and 13001, so the three KitchenDisplay_ values are in
        /// two separate places.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_KITCHEN_DISPLAY_CREATE_OR_MODIFY")]
        KitchenDisplay_CreateOrModify = 10023,

        [LocalizableDescription("ENUM_PERMISSION_PREDEFINED_NOTE_SHOW_LIST")]
        PredefinedNote_ShowList = 10030,
        [LocalizableDescription("ENUM_PERMISSION_PREDEFINED_NOTE_CREATE_OR_MODIFY")]
        PredefinedNote_CreateOrModify = 10031,
        [LocalizableDescription("ENUM_PERMISSION_PREDEFINED_NOTE_DELETE")]
        PredefinedNote_Delete = 10032,
        [LocalizableDescription("ENUM_PERMISSION_PREDEFINED_NOTE_CREATE_OR_MODIFY_MULTIPLE")]
        PredefinedNote_CreateOrModifyMultiple = 10033,
        [LocalizableDescription("ENUM_PERMISSION_PREDEFINED_NOTE_MULTIPLE_DELETE")]
        PredefinedNote_MultipleDelete = 10034,

        /// <summary>
        /// In this block MultipleDelete is 10043 and CreateOrModifyMultiple is 10044. This is the
        /// reverse of the Family_ block, where the CreateOrModify variant comes first. The User_
        /// block below follows the same order as this one.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SALE_CENTER_SHOW_LIST")]
        SaleCenter_ShowList = 10040,
        [LocalizableDescription("ENUM_PERMISSION_SALE_CENTER_CREATE_OR_MODIFY")]
        SaleCenter_CreateOrModify = 10041,
        [LocalizableDescription("ENUM_PERMISSION_SALE_CENTER_DELETE")]
        SaleCenter_Delete = 10042,
        [LocalizableDescription("ENUM_PERMISSION_SALE_CENTER_MULTIPLE_DELETE")]
        SaleCenter_MultipleDelete = 10043,
        [LocalizableDescription("ENUM_PERMISSION_SALE_CENTER_MULTIPLE_CREATE_OR_MODIFY")]
        SaleCenter_CreateOrModifyMultiple = 10044,

        [LocalizableDescription("ENUM_PERMISSION_USER_SHOW_LIST")]
        User_ShowList = 10050,
        [LocalizableDescription("ENUM_PERMISSION_USER_CREATE_OR_MODIFY")]
        User_CreateOrModify = 10051,
        [LocalizableDescription("ENUM_PERMISSION_USER_DELETE")]
        User_Delete = 10052,
        [LocalizableDescription("ENUM_PERMISSION_USER_MULTIPLE_DELETE")]
        User_MultipleDelete = 10053,
        [LocalizableDescription("ENUM_PERMISSION_USER_MULTIPLE_CREATE_OR_MODIFY")]
        User_CreateOrModifyMultiple = 10054,

        /// <summary>
        /// Vat_ShowList is obsolete while Vat_Edition at 10061 is not. Code naming 10060 gets a
        /// compiler warning, but the value stays defined.
        /// </summary>
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_VAT_SHOW_LIST")]
        Vat_ShowList = 10060,
        [LocalizableDescription("ENUM_PERMISSION_VAT_EDITION")]
        Vat_Edition = 10061,

        /// <summary>
        /// The Product_ block runs from 10070 to 10078, using more slots than the blocks around it.
        /// A new Product_ member would have to fit in 10079, since Category_ starts at 10080.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_PRODUCT_SHOW_LIST")]
        Product_ShowList = 10070,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCT_CREATE_OR_MODIFY")]
        Product_CreateOrModify = 10071,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCT_DELETE")]
        Product_Delete = 10072,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCT_CREATE_OR_MODIFY_MULTIPLE")]
        Product_CreateOrModifyMultiple = 10073,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCT_MULTIPLE_DELETE")]
        Product_MultipleDelete = 10074,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCT_CHANGE_PRICES")]
        Product_ChangePrices = 10075,
        [LocalizableDescription("ENUM_PERMISSION_SHOW_PRODUCT_HISTORY")]
        Product_ShowHistory = 10076,
        [LocalizableDescription("ENUM_PERMISSION_SHOW_PRODUCT_STOCKS")]
        Product_ShowStocks = 10077,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCT_PURCHASE_WITHOUT_SUPPLIER_CONDITIONS")]
        Product_PurchaseWithoutSupplierConditions = 10078,

        /// <summary>
        /// The Category_ block uses the same layout as Family_: 0, 1 and 2 for ShowList,
        /// CreateOrModify and Delete, then 3 and 4 for the multiple variants.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_CATEGORY_SHOW_LIST")]
        Category_ShowList = 10080,
        [LocalizableDescription("ENUM_PERMISSION_CATEGORY_CREATE_OR_MODIFY")]
        Category_CreateOrModify = 10081,
        [LocalizableDescription("ENUM_PERMISSION_CATEGORY_DELETE")]
        Category_Delete = 10082,
        [LocalizableDescription("ENUM_PERMISSION_CATEGORY_CREATE_OR_MODIFY_MULTIPLE")]
        Category_CreateOrModifyMultiple = 10083,
        [LocalizableDescription("ENUM_PERMISSION_CATEGORY_MULTIPLE_DELETE")]
        Category_MultipleDelete = 10084,

        /// <summary>
        /// AuditMonitor_ShowList (10090) and Company_Edition (10100) each stand alone in their
        /// blocks.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_AUDIT_MONITOR_SHOW_LIST")]
        AuditMonitor_ShowList = 10090,

        [LocalizableDescription("ENUM_PERMISSION_COMPANY_EDITION")]
        Company_Edition = 10100,

        /// <summary>
        /// The PaymentMethod_ members fill 10110 to 10112.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_PAYMENT_METHOD_SHOW_LIST")]
        PaymentMethod_ShowList = 10110,
        [LocalizableDescription("ENUM_PERMISSION_PAYMENT_METHOD_CREATE_OR_MODIFY")]
        PaymentMethod_CreateOrModify = 10111,
        [LocalizableDescription("ENUM_PERMISSION_PAYMENT_METHOD_DELETE")]
        PaymentMethod_Delete = 10112,

        /// <summary>
        /// The PriceList_ block runs from 10120 to 10125. PriceList_Schedule takes 10123, ahead of
        /// the multiple-item variants at 10124 and 10125.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_PRICE_LIST_SHOW_LIST")]
        PriceList_ShowList = 10120,
        [LocalizableDescription("ENUM_PERMISSION_PRICE_LIST_CREATE_OR_MODIFY")]
        PriceList_CreateOrModify = 10121,
        [LocalizableDescription("ENUM_PERMISSION_PRICE_LIST_DELETE")]
        PriceList_Delete = 10122,
        [LocalizableDescription("ENUM_PERMISSION_PRICE_LIST_SCHEDULE")]
        PriceList_Schedule = 10123,
        [LocalizableDescription("ENUM_PERMISSION_PRICE_LIST_MULTIPLE_CREATE_OR_MODIFY")]
        PriceList_CreateOrModifyMultiple = 10124,
        [LocalizableDescription("ENUM_PERMISSION_PRICE_LIST_MULTIPLE_DELETE")]
        PriceList_MultipleDelete = 10125,

        /// <summary>
        /// Supplier_ShowList is 10130, and the rest of the Supplier_ block follows the SaleCenter_
        /// order: Delete at 2, MultipleDelete at 3, CreateOrModifyMultiple at 4.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SUPPLIER_SHOW_LIST")]
        Supplier_ShowList = 10130,

        [LocalizableDescription("ENUM_PERMISSION_SUPPLIER_CREATE_OR_MODIFY")]
        Supplier_CreateOrModify = 10131,
        [LocalizableDescription("ENUM_PERMISSION_SUPPLIER_DELETE")]
        Supplier_Delete = 10132,
        [LocalizableDescription("ENUM_PERMISSION_SUPPLIER_MULTIPLE_DELETE")]
        Supplier_MultipleDelete = 10133,
        [LocalizableDescription("ENUM_PERMISSION_SUPPLIER_MULTIPLE_CREATE_OR_MODIFY")]
        Supplier_CreateOrModifyMultiple = 10134,

        /// <summary>
        /// The Customer_ block is 10140 to 10143. The fourth member is a distinct permission for
        /// creating or modifying with another document id type, not a multiple-item variant.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_CUSTOMER_SHOW_LIST")]
        Customer_ShowList = 10140,
        [LocalizableDescription("ENUM_PERMISSION_CUSTOMER_CREATE_OR_MODIFY")]
        Customer_CreateOrModify = 10141,
        [LocalizableDescription("ENUM_PERMISSION_CUSTOMER_DELETE")]
        Customer_Delete = 10142,
        [LocalizableDescription("ENUM_PERMISSION_CUSTOMER_CREATE_OR_MODIFY_WITH_OTHER_DOCUMENT_ID_TYPE")]
        Customer_CreateOrModifyWithOtherDocumentIdType = 10143,

        /// <summary>
        /// Menu_ShowList, Menu_CreateOrModify and Menu_Delete are 10150 to 10152. The Menu_
        /// multiple variants below are not in this block.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_MENU_SHOW_LIST")]
        Menu_ShowList = 10150,
        [LocalizableDescription("ENUM_PERMISSION_MENU_CREATE_OR_MODIFY")]
        Menu_CreateOrModify = 10151,
        [LocalizableDescription("ENUM_PERMISSION_MENU_DELETE")]
        Menu_Delete = 10152,
        /// <summary>
        /// Menu_MultipleDelete is 16703 and Menu_CreateOrModifyMultiple is 16704. Numerically they
        /// directly follow ProductTag_Delete (16702), so a sort by value places them with the
        /// ProductTag_ members. The string on Menu_CreateOrModifyMultiple reads
        /// MENU_TAG_CREATE_OR_MODIFY_MULTIPLE.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_MENU_DELETE_MULTIPLE")]
        Menu_MultipleDelete = 16703,
        [LocalizableDescription("ENUM_PERMISSION_MENU_TAG_CREATE_OR_MODIFY_MULTIPLE")]
        Menu_CreateOrModifyMultiple = 16704,

        /// <summary>
        /// The PosVisualSettings_ members take 10200 to 10202. Only the last of them is obsolete.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_POS_VISUAL_SETTINGS_CHANGE_PRODUCT_GROUP_ORDER")]
        PosVisualSettings_ChangeProductGroupOrder = 10200,
        [LocalizableDescription("ENUM_PERMISSION_POS_VISUAL_SETTINGS_CHANGE_PRODUCTS_ORDER_IN_PRODUCT_GROUP")]
        PosVisualSettings_ChangeProductsOrderInProductGroup = 10201,
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_POS_VISUAL_SETTINGS_CHANGE_ACTION_DISPLAY_SETTINGS")]
        PosVisualSettings_ChangeActionDisplaySettings = 10202,

        /// <summary>
        /// The Report_ block starts at 10301, not 10300, and runs to 10358. Some non-Report_
        /// members are inside it: TimeFrames_Change at 10313 and the TimeFrameGroups_ members at
        /// 10350 to 10352.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_REPORT_DATE_RANGE_SALES")]
        Report_DateRangeSales = 10301,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCT_SALES")]
        Report_ProductSales = 10302,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_USER_SALES")]
        Report_UserSales = 10303,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_DATE_RANGE_SALES_SUMMARY")]
        Report_DateRangeSalesSummary = 10304,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_SALE_CENTER_SALES")]
        Report_SaleCenterSales = 10305,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRICE_LIST")]
        Report_PriceList = 10306,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_SUPPLIER_PURCHASES")]
        Report_SupplierPurchases = 10307,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCT_STOCK")]
        Report_ProductStock = 10308,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCT_PURCHASES_AND_SALES")]
        Report_ProductPurchasesAndSales = 10309,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_CUSTOMER_PURCHASES")]
        Report_CustomerPurchases = 10310,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PAYMENT_METHODS")]
        Report_PaymentMethods = 10311,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCT_SALES_BY_TIME_FRAME")]
        Report_ProductSalesByTimeFrame = 10312,
        /// <summary>
        /// TimeFrames_Change is obsolete and sits between Report_ProductSalesByTimeFrame (10312)
        /// and Report_UserSalesByTimeFrame (10314). A loop over 10301 to 10358 that wants only
        /// reports must skip it by name or value.
        /// </summary>
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_TIME_FRAME_CHANGE")]
        TimeFrames_Change = 10313,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_USER_SALES_BY_TIME_FRAME")]
        Report_UserSalesByTimeFrame = 10314,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCT_SALES_BY_SALE_CENTER")]
        Report_ProductSalesBySaleCenter = 10315,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_TABLE_COMPANIONS_BY_TIME_FRAME")]
        Report_TableCompanionsByTimeFrame = 10316,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_TABLE_COMPANIONS_BY_SALE_CENTER")]
        Report_TableCompanionsBySaleCenter = 10317,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_TICKETS_BY_TIME_FRAME")]
        Report_TicketsByTimeFrame = 10318,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_TICKETS_BY_SALE_CENTER")]
        Report_TicketsBySaleCenter = 10319,
        /// <summary>
        /// The two attributes here are written in the reverse order from most members. Attribute
        /// order on a member has no effect, so this member behaves like any other obsolete one.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCTS_UNDER_MIN_STOCK")]
        [Obsolete]
        Report_ProductsUnderMinStock = 10320,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_CASH_TRANSACTIONS")]
        Report_CashTransactions = 10321,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_SALE_CENTER_SALES_BY_TIME_FRAME")]
        Report_SaleCenterSalesByTimeFrame = 10322,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_FISCAL_SUMMARY")]
        Report_FiscalSummary = 10323,
        /// <summary>
        /// This Obsolete carries a message, and the compiler includes that text in the warning at
        /// each use. The member keeps its value 10324 and stays parseable by name.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_REPORT_CUSTOMER_SALES_BY_PRODUCT")]
        [Obsolete("Le hemos cambiado el nombre")]
        Report_CustomerSalesByProduct = 10324,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_USER_LOGINS")]
        Report_UserLogins = 10325,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCT_SALES_BY_CATEGORY")]
        Report_ProductSalesByCategory = 10326,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCT_SALES_BY_CUSTOMER")]
        Report_ProductSalesByCustomer = 10327,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_MARGINS_BY_FAMILY")]
        Report_ProductMarginsByFamily = 10328,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_MARGINS_BY_CATEGORY")]
        Report_ProductMarginsByCategory = 10329,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCT_SALES_BY_USER")]
        Report_ProductSalesByUser = 10330,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_INVITATIONS_BY_BUSINESS_DAY")]
        Report_InvitationsByBusinessDay = 10331,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCT_SALES_BY_OFFER")]
        Report_ProductSalesByOffer = 10332,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_SALES_LOCATION_SALES")]
        Report_SalesLocationSales = 10333,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_MAJOR_GROUP_SALES")]
        Report_MajorGroupSales = 10334,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_MENU_SALES")]
        Report_MenuSales = 10335,
        /// <summary>
        /// The member name reads DiscountsByAndProductUser, while its string reads
        /// DISCOUNTS_BY_USER_AND_PRODUCT. Report_CancellationsByAndProductUser and
        /// Report_CancellationsByAndTypeUser below differ from their strings in the same way. Code
        /// refers to these members by their exact spelling.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_REPORT_DISCOUNTS_BY_USER_AND_PRODUCT")]
        Report_DiscountsByAndProductUser = 10336,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PRODUCT_PREPARATION_TIME")]
        Report_ProductPreparationTime = 10337,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_TIPS_BY_USER")]
        Report_TipsByUser = 10338,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_DISCOUNTS_BY_USER_AND_TYPE")]
        Report_DiscountsByTypeAndUser = 10339,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_CANCELLATIONS_BY_USER_AND_PRODUCT")]
        Report_CancellationsByAndProductUser = 10340,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_CANCELLATIONS_BY_USER_AND_TYPE")]
        Report_CancellationsByAndTypeUser = 10341,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_INVOICES_BY_CUSTOMER")]
        Report_InvoicesByCustomer = 10342,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_TAXES_BY_CUSTOMER")]
        Report_TaxesByCustomer = 10343,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_INVOICES_PER_MONTH_THROUGH_YEARS")]
        Report_InvoicesPerMonthThroughYears = 10344,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PURCHASE_DETAILS_BY_SUPPLIER")]
        Report_PurchaseDetailsBySupplier = 10345,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_WORKPLACE_SALES")]
        Report_WorkplaceSales = 10346,
        /// <summary>
        /// The strings for 10347 to 10349 have no REPORT segment, though their members carry the
        /// Report_ prefix.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TABLE_COMPANIONS_BY_WORKPLACE_AND_TIME_FRAME")]
        Report_TableCompanionsByWorkplaceAndTimeFrame = 10347,
        [LocalizableDescription("ENUM_PERMISSION_TICKETS_BY_WORKPLACE_AND_TIME_FRAME")]
        Report_TicketsByWokrplaceAndTimeFrame = 10348,
        [LocalizableDescription("ENUM_PERMISSION_APPOINTMENTS_BY_DAY")]
        Report_AppointmentsByDay = 10349,
        /// <summary>
        /// TimeFrameGroups_ShowList, CreateOrModify and Delete take 10350 to 10352, inside the
        /// numbers otherwise used by Report_ members. The reports resume at 10353.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TIME_FRAME_GROUPS_SHOW_LIST")]
        TimeFrameGroups_ShowList = 10350,
        [LocalizableDescription("ENUM_PERMISSION_TIME_FRAME_GROUPS_CREATE_OR_MODIFY")]
        TimeFrameGroups_CreateOrModify = 10351,
        [LocalizableDescription("ENUM_PERMISSION_TIME_FRAME_GROUPS_DELETE")]
        TimeFrameGroups_Delete = 10352,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_WORKED_HOURS")]
        Report_WorkedHours = 10353,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PURCHASE_PRICES")]
        Report_PurchasePrices = 10354,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_LOTS_IN_STOCK")]
        Report_LotsInStock = 10355,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_LOTS_BY_EXPIRATION_DATE")]
        Report_LotsByExpirationDate = 10356,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_UNPAID_SCALE_SALES")]
        Report_UnpaidScaleSales = 10357,
        /// <summary>
        /// Report_SaveViews at 10358 is the highest Report_ value in this block. Later Report_
        /// members appear at 17503 to 17506.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_REPORT_SAVE_VIEWS")]
        Report_SaveViews = 10358,

        /// <summary>
        /// Excel_ImportAndExport is the only member in the 10400s, at 10401.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_EXCEL_IMPORT_AND_EXPORT")]
        Excel_ImportAndExport = 10401,

        /// <summary>
        /// Backup_Create_And_Restore is 10501. Modules_Activate (10502) and RemoteSupport (10601)
        /// are both obsolete.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_BACKUP_CREATE_AND_RESTORE")]
        Backup_Create_And_Restore = 10501,
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_MODULES_ACTIVATE")]
        Modules_Activate = 10502,
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_REMOTE_SUPPORT")]
        RemoteSupport = 10601,

        /// <summary>
        /// The block from 10701 to 10710 mixes Ticket_, SalesOrders_ and DeliveryNote_ members. Two
        /// of them, 10702 and 10703, are obsolete.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TICKET_DELETION")]
        Ticket_Deletion = 10701,
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_TICKET_MIGRATE")]
        Ticket_Migrate = 10702,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_DELETE_MIGRATED")]
        [Obsolete]
        Ticket_DeleteMigrated = 10703,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_CHECK_TICKETS")]
        Ticket_CheckTickets = 10704,
        /// <summary>
        /// Ticket_GenerateControlRoll carries the string GENERATE_CONTROL_ROLL without a TICKET
        /// segment.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_GENERATE_CONTROL_ROLL")]
        Ticket_GenerateControlRoll = 10705,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDERS_CHECK")]
        SalesOrders_Check = 10706,
        [LocalizableDescription("ENUM_PERMISSION_TICKET_SAVE_TO_PDF")]
        Ticket_SaveToPdf = 10707,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_CHECK_DELIVERY_NOTES")]
        DeliveryNote_CheckDeliveryNotes = 10708,
        [LocalizableDescription("ENUM_PERMISSION_SALES_ORDERS_SAVE_TO_PDF")]
        SalesOrders_SaveToPdf = 10709,
        [LocalizableDescription("ENUM_PERMISSION_DELIVERY_NOTE_SAVE_TO_PDF")]
        DeliveryNote_SaveToPdf = 10710,

        /// <summary>
        /// Wizard_Configuration is obsolete and is the only member in the 10800s.
        /// </summary>
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_WIZARD_CONFIGURATION")]
        Wizard_Configuration = 10801,

        /// <summary>
        /// The PrintTemplate_ block numbers ShowList, Delete and CreateOrModify as 1, 2 and 3. This
        /// differs from blocks such as Family_, where CreateOrModify precedes Delete.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_PRINT_TEMPLATE_SHOW_LIST")]
        PrintTemplate_ShowList = 10901,
        [LocalizableDescription("ENUM_PERMISSION_PRINT_TEMPLATE_DELETE")]
        PrintTemplate_Delete = 10902,
        [LocalizableDescription("ENUM_PERMISSION_PRINT_TEMPLATE_CREATE_OR_MODIFY")]
        PrintTemplate_CreateOrModify = 10903,

        /// <summary>
        /// The IncomingDeliveryNote_ block runs from 11001 to 11008. Delete is at 2 and
        /// CreateOrModify at 3, as in PrintTemplate_.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_INCOMING_DELIVERY_NOTE_SHOW_LIST")]
        IncomingDeliveryNote_ShowList = 11001,
        [LocalizableDescription("ENUM_PERMISSION_INCOMING_DELIVERY_NOTE_DELETE")]
        IncomingDeliveryNote_Delete = 11002,
        [LocalizableDescription("ENUM_PERMISSION_INCOMING_DELIVERY_NOTE_CREATE_OR_MODIFY")]
        IncomingDeliveryNote_CreateOrModify = 11003,
        [LocalizableDescription("ENUM_PERMISSION_INCOMING_DELIVERY_NOTE_UPDATE_COST_PRICES")]
        IncomingDeliveryNote_UpdateCostPrices = 11004,
        [LocalizableDescription("ENUM_PERMISSION_INCOMING_DELIVERY_NOTE_UPDATE_REGULAR_SUPPLIERS")]
        IncomingDeliveryNote_UpdateRegularSuppliers = 11005,
        [LocalizableDescription("ENUM_PERMISSION_INCOMING_DELIVERY_NOTE_SEND_EMAIL")]
        IncomingDeliveryNote_SendEmail = 11006,
        /// <summary>
        /// The member name says UpdateCostPricePolicy while its string says UPDATE_PRICE_POLICY.
        /// StockChange_UpdateCostPricePolicy at 12005 has the same split between name and string.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_INCOMING_DELIVERY_NOTE_UPDATE_PRICE_POLICY")]
        IncomingDeliveryNote_UpdateCostPricePolicy = 11007,
        [LocalizableDescription("ENUM_PERMISSION_INCOMING_DELIVERY_NOTE_DELETE_MULTIPLE")]
        IncomingDeliveryNote_MultipleDelete = 11008,

        /// <summary>
        /// Inventory_ occupies 11101 to 11105 and includes two viewing permissions for cost prices
        /// and expected stock.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_INVENTORY_SHOW_LIST")]
        Inventory_ShowList = 11101,
        [LocalizableDescription("ENUM_PERMISSION_INVENTORY_DELETE")]
        Inventory_Delete = 11102,
        [LocalizableDescription("ENUM_PERMISSION_INVENTORY_CREATE_OR_MODIFY")]
        Inventory_CreateOrModify = 11103,
        [LocalizableDescription("ENUM_PERMISSION_INVENTORY_SHOW_COST_PRICES")]
        Inventory_ShowCostPrices = 11104,
        [LocalizableDescription("ENUM_PERMISSION_INVENTORY_SHOW_EXPECTED_STOCK")]
        Inventory_ShowExpectedStock = 11105,

        /// <summary>
        /// Pos_CheckPosCloseOuts is 11201, far from the other Pos_ members at 400 to 416 and 10020
        /// to 10022.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_POS_CHECK_POS_CLOSE_OUTS")]
        Pos_CheckPosCloseOuts = 11201,

        /// <summary>
        /// The Emailing_ block runs from 11301 to 11307. Its ShowList member is last, at 11307,
        /// rather than first.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_EMAILING_CREATE_OR_MODIFY")]
        Emailing_CreateOrModify = 11301,
        [LocalizableDescription("ENUM_PERMISSION_EMAILING_SHOW_STATS")]
        Emailing_ShowStats = 11302,
        [LocalizableDescription("ENUM_PERMISSION_EMAILING_START")]
        Emailing_Start = 11303,
        [LocalizableDescription("ENUM_PERMISSION_EMAILING_TEST")]
        Emailing_Test = 11304,
        [LocalizableDescription("ENUM_PERMISSION_EMAILING_CANCEL")]
        Emailing_Cancel = 11305,
        [LocalizableDescription("ENUM_PERMISSION_EMAILING_DELETE")]
        Emailing_Delete = 11306,
        [LocalizableDescription("ENUM_PERMISSION_EMAILING_SHOW_LIST")]
        Emailing_ShowList = 11307,

        /// <summary>
        /// Map_ and AuditQuery_ use short blocks: 11401 to 11403, then 11501 and 11502.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_MAP_SHOW_LIST")]
        Map_ShowList = 11401,
        [LocalizableDescription("ENUM_PERMISSION_MAP_CREATE_OR_MODIFY")]
        Map_CreateOrModify = 11402,
        [LocalizableDescription("ENUM_PERMISSION_MAP_DELETE")]
        Map_Delete = 11403,

        [LocalizableDescription("ENUM_PERMISSION_AUDIT_QUERY_CREATE_OR_MODIFY")]
        AuditQuery_CreateOrModify = 11501,
        [LocalizableDescription("ENUM_PERMISSION_AUDIT_QUERY_DELETE")]
        AuditQuery_Delete = 11502,

        /// <summary>
        /// KitchenPrintTemplate_CreateOrModify is 11602. No member uses 11600 or 11601.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_KITCHEN_PRINT_TEMPLATE_CREATE_OR_MODIFY")]
        KitchenPrintTemplate_CreateOrModify = 11602,

        /// <summary>
        /// All three Cctv_ members (11700 to 11702) are obsolete. Any reference to them produces
        /// compiler warnings, but their numbers remain defined.
        /// </summary>
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_CCTV_CONFIGURE")]
        Cctv_Configure = 11700,
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_CCTV_SHOW")]
        Cctv_Show = 11701,
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_CCTV_NAVIGATE")]
        Cctv_Navigate = 11702,

        /// <summary>
        /// System_CheckSystemCloseOuts is 11800, separate from the System_ members at 900 to 902.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_CHECK_SYSTEM_CLOSE_OUTS")]
        System_CheckSystemCloseOuts = 11800,

        /// <summary>
        /// Language_Select is obsolete, with its attributes in the reverse order. It is the only
        /// member in the 11900s.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SELECT_LANGUAGE")]
        [Obsolete]
        Language_Select = 11900,

        /// <summary>
        /// The ScaleCounter_ block holds 12000 to 12003. The values 12004 and 12005 that follow
        /// numerically belong to StockChange_ members declared further down.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SCALE_COUNTER_SHOW_LIST")]
        ScaleCounter_ShowList = 12000,
        [LocalizableDescription("ENUM_PERMISSION_SCALE_COUNTER_CREATE_OR_MODIFY")]
        ScaleCounter_CreateOrModify = 12001,
        [LocalizableDescription("ENUM_PERMISSION_SCALE_COUNTER_DELETE")]
        ScaleCounter_Delete = 12002,
        [LocalizableDescription("ENUM_PERMISSION_SCALE_COUNTER_SEND_CONFIGURATION")]
        ScaleCounter_SendConfiguration = 12003,

        [LocalizableDescription("ENUM_PERMISSION_STOCK_CHANGE_SHOW_LIST")]
        StockChange_ShowList = 12200,
        [LocalizableDescription("ENUM_PERMISSION_STOCK_CHANGE_DELETE")]
        StockChange_Delete = 12201,
        [LocalizableDescription("ENUM_PERMISSION_STOCK_CHANGE_CREATE_OR_MODIFY")]
        StockChange_CreateOrModify = 12202,
        [LocalizableDescription("ENUM_PERMISSION_STOCK_CHANGE_SHOW_COST_PRICES")]
        StockChange_ShowCostPrices = 12203,
        /// <summary>
        /// StockChange_UpdateCostPrices (12004) and StockChange_UpdateCostPricePolicy (12005) sit
        /// numerically right after ScaleCounter_SendConfiguration (12003), not inside the 12200
        /// StockChange_ block. Enum.GetValues lists them between the ScaleCounter_ members and
        /// UserProfile_ShowList (12300), with the other StockChange_ members coming before them.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_STOCK_CHANGE_UPDATE_COST_PRICES")]
        StockChange_UpdateCostPrices = 12004,
        [LocalizableDescription("ENUM_PERMISSION_STOCK_CHANGE_UPDATE_PRICE_POLICY")]
        StockChange_UpdateCostPricePolicy = 12005,

        /// <summary>
        /// The UserProfile_ block is 12300 to 12302, and MajorGroup_ follows at 12400 to 12402.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_USER_PROFILE_SHOW_LIST")]
        UserProfile_ShowList = 12300,
        [LocalizableDescription("ENUM_PERMISSION_USER_PROFILE_CREATE_OR_MODIFY")]
        UserProfile_CreateOrModify = 12301,
        [LocalizableDescription("ENUM_PERMISSION_USER_PROFILE_DELETE")]
        UserProfile_Delete = 12302,

        [LocalizableDescription("ENUM_PERMISSION_MAJOR_GROUP_SHOW_LIST")]
        MajorGroup_ShowList = 12400,
        [LocalizableDescription("ENUM_PERMISSION_MAJOR_GROUP_CREATE_OR_MODIFY")]
        MajorGroup_CreateOrModify = 12401,
        [LocalizableDescription("ENUM_PERMISSION_MAJOR_GROUP_DELETE")]
        MajorGroup_Delete = 12402,

        /// <summary>
        /// The Workplace_ block is 12500 to 12504, with CreateOrModifyMultiple at 3 and
        /// DeleteMultiple at 4.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_WORKPLACES_SHOW_LIST")]
        Workplace_ShowList = 12500,
        [LocalizableDescription("ENUM_PERMISSION_WORKPLACE_CREATE_OR_MODIFY")]
        Workplace_CreateOrModify = 12501,
        [LocalizableDescription("ENUM_PERMISSION_WORKPLACE_DELETE")]
        Workplace_Delete = 12502,
        [LocalizableDescription("ENUM_PERMISSION_WORKPLACE_CREATE_OR_MODIFY_MULTIPLE")]
        Workplace_CreateOrModifyMultiple = 12503,
        [LocalizableDescription("ENUM_PERMISSION_WORKPLACE_DELETE_MULTIPLE")]
        Workplace_DeleteMultiple = 12504,

        /// <summary>
        /// The Serie_, PreparationType_ and PreparationOrder_ blocks each use three values, at
        /// 12600, 12700 and 12800.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SERIE_SHOW_LIST")]
        Serie_ShowList = 12600,
        [LocalizableDescription("ENUM_PERMISSION_SERIE_CREATE_OR_MODIFY")]
        Serie_CreateOrModify = 12601,
        [LocalizableDescription("ENUM_PERMISSION_SERIE_DELETE")]
        Serie_Delete = 12602,

        [LocalizableDescription("ENUM_PERMISSION_PREPARATION_TYPE_SHOW_LIST")]
        PreparationType_ShowList = 12700,
        [LocalizableDescription("ENUM_PERMISSION_PREPARATION_TYPE_CREATE_OR_MODIFY")]
        PreparationType_CreateOrModify = 12701,
        [LocalizableDescription("ENUM_PERMISSION_PREPARATION_TYPE_DELETE")]
        PreparationType_Delete = 12702,

        [LocalizableDescription("ENUM_PERMISSION_PREPARATION_ORDER_SHOW_LIST")]
        PreparationOrder_ShowList = 12800,
        [LocalizableDescription("ENUM_PERMISSION_PREPARATION_ORDER_CREATE_OR_MODIFY")]
        PreparationOrder_CreateOrModify = 12801,
        [LocalizableDescription("ENUM_PERMISSION_PREPARATION_ORDER_DELETE")]
        PreparationOrder_Delete = 12802,

        /// <summary>
        /// The ActionDisplayProfile_ block (12900 to 12902) stands apart from the obsolete
        /// PosVisualSettings_ChangeActionDisplaySettings at 10202.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_ACTION_DISPLAY_PROFILE_SHOW_LIST")]
        ActionDisplayProfile_ShowList = 12900,
        [LocalizableDescription("ENUM_PERMISSION_ACTION_DISPLAY_PROFILE_CREATE_OR_MODIFY")]
        ActionDisplayProfile_CreateOrModify = 12901,
        [LocalizableDescription("ENUM_PERMISSION_ACTION_DISPLAY_PROFILE_DELETE")]
        ActionDisplayProfile_Delete = 12902,

        /// <summary>
        /// In the KitchenDisplay_ block, Delete is 13000 and ShowList is 13001. No member uses
        /// 13100 to 13199.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_KITCHEN_DISPLAY_DELETE")]
        KitchenDisplay_Delete = 13000,
        [LocalizableDescription("ENUM_PERMISSION_KITCHEN_DISPLAY_SHOW_LIST")]
        KitchenDisplay_ShowList = 13001,

        /// <summary>
        /// The Offer_ block is 13200 to 13204. Margins_Edit follows at 13300 as a single member.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_OFFER_SHOW_LIST")]
        Offer_ShowList = 13200,
        [LocalizableDescription("ENUM_PERMISSION_OFFER_CREATE_OR_MODIFY")]
        Offer_CreateOrModify = 13201,
        [LocalizableDescription("ENUM_PERMISSION_OFFER_DELETE")]
        Offer_Delete = 13202,
        [LocalizableDescription("ENUM_PERMISSION_OFFER_CREATE_OR_MODIFY_MULTIPLE")]
        Offer_CreateOrModifyMultiple = 13203,
        [LocalizableDescription("ENUM_PERMISSION_OFFER_DELETE_MULTIPLE")]
        Offer_MultipleDelete = 13204,

        [LocalizableDescription("ENUM_PERMISSION_MARGIN_EDIT")]
        Margins_Edit = 13300,

        /// <summary>
        /// The Warehouse_ block puts MultipleDelete at 13403 and CreateOrModifyMultiple at 13404.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_WAREHOUSE_SHOW_LIST")]
        Warehouse_ShowList = 13400,
        [LocalizableDescription("ENUM_PERMISSION_WAREHOUSE_CREATE_OR_MODIFY")]
        Warehouse_CreateOrModify = 13401,
        [LocalizableDescription("ENUM_PERMISSION_WAREHOUSE_DELETE")]
        Warehouse_Delete = 13402,
        [LocalizableDescription("ENUM_PERMISSION_WAREHOUSE_DELETE_MULTIPLE")]
        Warehouse_MultipleDelete = 13403,
        [LocalizableDescription("ENUM_PERMISSION_WAREHOUSE_CREATE_OR_MODIFY_MULTIPLE")]
        Warehouse_CreateOrModifyMultiple = 13404,

        /// <summary>
        /// In the PurchaseOrder_ block, Delete is 13501 and CreateOrModify is 13502, with SendEmail
        /// and MultipleDelete after.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_PURCHASE_ORDER_SHOW_LIST")]
        PurchaseOrder_ShowList = 13500,
        [LocalizableDescription("ENUM_PERMISSION_PURCHASE_ORDER_DELETE")]
        PurchaseOrder_Delete = 13501,
        [LocalizableDescription("ENUM_PERMISSION_PURCHASE_ORDER_CREATE_OR_MODIFY")]
        PurchaseOrder_CreateOrModify = 13502,
        [LocalizableDescription("ENUM_PERMISSION_PURCHASE_ORDER_SEND_EMAIL")]
        PurchaseOrder_SendEmail = 13503,
        [LocalizableDescription("ENUM_PERMISSION_PURCHASE_ORDER_DELETE_MULTIPLE")]
        PurchaseOrder_MultipleDelete = 13504,

        /// <summary>
        /// The NamedDiscount_ block is 13600 to 13604, with the multiple variants in the Family_
        /// order.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_NAMED_DISCOUNT_SHOW_LIST")]
        NamedDiscount_ShowList = 13600,
        [LocalizableDescription("ENUM_PERMISSION_NAMED_DISCOUNT_CREATE_OR_MODIFY")]
        NamedDiscount_CreateOrModify = 13601,
        [LocalizableDescription("ENUM_PERMISSION_NAMED_DISCOUNT_DELETE")]
        NamedDiscount_Delete = 13602,
        [LocalizableDescription("ENUM_PERMISSION_NAMED_DISCOUNT_CREATE_OR_MODIFY_MULTIPLE")]
        NamedDiscount_CreateOrModifyMultiple = 13603,
        [LocalizableDescription("ENUM_PERMISSION_NAMED_DISCOUNT_DELETE_MULTIPLE")]
        NamedDiscount_DeleteMultiple = 13604,

        /// <summary>
        /// Training_DeleteSummaries carries the string TRAINING_DELETE_SESSIONS. Its name and
        /// string use different nouns.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TRAINING_CONFIGURE_SETTINGS")]
        Training_ConfigureSettings = 13700,
        [LocalizableDescription("ENUM_PERMISSION_TRAINING_CHECK_SESSIONS")]
        Training_CheckSessions = 13701,
        [LocalizableDescription("ENUM_PERMISSION_TRAINING_DELETE_SESSIONS")]
        Training_DeleteSummaries = 13702,

        [LocalizableDescription("ENUM_PERMISSION_POS_GROUP_SHOW_LIST")]
        PosGroup_ShowList = 13800,
        [LocalizableDescription("ENUM_PERMISSION_POS_GROUP_CREATE_OR_MODIFY")]
        PosGroup_CreateOrModify = 13801,
        [LocalizableDescription("ENUM_PERMISSION_POS_GROUP_DELETE")]
        PosGroup_Delete = 13802,

        /// <summary>
        /// The Coupon_ block is 13900 to 13902. Coupon_Print (1500) is not part of it.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_COUPON_SHOW_LIST")]
        Coupon_ShowList = 13900,
        [LocalizableDescription("ENUM_PERMISSION_COUPON_CREATE_OR_MODIFY")]
        Coupon_CreateOrModify = 13901,
        [LocalizableDescription("ENUM_PERMISSION_COUPON_DELETE")]
        Coupon_Delete = 13902,

        /// <summary>
        /// The LineCancellation_ members carry strings that add REASON after LINE_CANCELLATION, a
        /// word their names lack.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_LINE_CANCELLATION_REASON_SHOW_LIST")]
        LineCancellation_ShowList = 14000,
        [LocalizableDescription("ENUM_PERMISSION_LINE_CANCELLATION_REASON_CREATE_OR_MODIFY")]
        LineCancellation_CreateOrModify = 14001,
        [LocalizableDescription("ENUM_PERMISSION_LINE_CANCELLATION_REASON_DELETE")]
        LineCancellation_Delete = 14002,

        /// <summary>
        /// WebAdmin_Edition is 14100. WebAdmin_DownloadServerLogs is 14603, inside the numbers used
        /// by CustomActionButton_.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_WEB_ADMIN_EDITION")]
        WebAdmin_Edition = 14100,

        [LocalizableDescription("ENUM_PERMISSION_HUB_GENERATE_WORKPLACE_DATA")]
        Hub_GenerateWorkplaceData = 14200,

        /// <summary>
        /// Dashboard_Show is obsolete and stands alone at 14300, between Hub_GenerateWorkplaceData
        /// (14200) and the CouponPrintTemplate_ block (14400).
        /// </summary>
        [Obsolete]
        [LocalizableDescription("ENUM_PERMISSION_DASHBOARD_SHOW")]
        Dashboard_Show = 14300,

        [LocalizableDescription("ENUM_PERMISSION_COUPON_PRINT_TEMPLATE_SHOW_LIST")]
        CouponPrintTemplate_ShowList = 14400,
        [LocalizableDescription("ENUM_PERMISSION_COUPON_PRINT_TEMPLATE_CREATE_OR_MODIFY")]
        CouponPrintTemplate_CreateOrModify = 14401,
        [LocalizableDescription("ENUM_PERMISSION_COUPON_PRINT_TEMPLATE_DELETE")]
        CouponPrintTemplate_Delete = 14402,

        /// <summary>
        /// The SystemOfMeasurement_ members fill 14500 to 14502.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SYSTEM_OF_MEASUREMENT_SHOW_LIST")]
        SystemOfMeasurement_ShowList = 14500,
        [LocalizableDescription("ENUM_PERMISSION_SYSTEM_OF_MEASUREMENT_CREATE_OR_MODIFY")]
        SystemOfMeasurement_CreateOrModify = 14501,
        [LocalizableDescription("ENUM_PERMISSION_SYSTEM_OF_MEASUREMENT_DELETE")]
        SystemOfMeasurement_Delete = 14502,

        [LocalizableDescription("ENUM_PERMISSION_CUSTOM_ACTION_BUTTON_LIST")]
        CustomActionButton_ShowList = 14600,
        [LocalizableDescription("ENUM_PERMISSION_CUSTOM_ACTION_BUTTON_CREATE_OR_MODIFY")]
        CustomActionButton_CreateOrModify = 14601,
        [LocalizableDescription("ENUM_PERMISSION_CUSTOM_ACTION_BUTTON_DELETE")]
        CustomActionButton_Delete = 14602,

        /// <summary>
        /// This value follows CustomActionButton_Delete (14602) numerically, so sorting by value
        /// places it after the CustomActionButton_ members rather than next to WebAdmin_Edition.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_WEB_ADMIN_DONWLOAD_SERVER_LOGS")]
        WebAdmin_DownloadServerLogs = 14603,

        /// <summary>
        /// The PurchaseInvoice_ block is 14700 to 14704. Its last member is spelled
        /// PurchaseInvocie_, and code must refer to it by that exact name.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_PURCHASE_INVOICE_SHOW_LIST")]
        PurchaseInvoice_ShowList = 14700,
        [LocalizableDescription("ENUM_PERMISSION_PURCHASE_INVOICE_CREATE_OR_MODIFY")]
        PurchaseInvoice_CreateOrModify = 14701,
        [LocalizableDescription("ENUM_PERMISSION_PURCHASE_INVOICE_DELETE")]
        PurchaseInvoice_Delete = 14702,
        [LocalizableDescription("ENUM_PERMISSION_PURCHASE_INVOICE_SEND_EMAIL")]
        PurchaseInvoice_SendEmail = 14703,
        [LocalizableDescription("ENUM_PERMISSION_PURCHASE_INVOICE_DELETE_MULTIPLE")]
        PurchaseInvocie_MultipleDelete = 14704,

        /// <summary>
        /// The Production_ block is 14800 to 14804. No member uses 14805 to 15799.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_PRODUCTION_SHOW_LIST")]
        Production_ShowList = 14800,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCTION_CREATE_OR_MODIFY")]
        Production_CreateOrModify = 14801,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCTION_DELETE")]
        Production_Delete = 14802,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCTION_SHOW_COST_PRICES")]
        Production_ShowCostPrices = 14803,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCTION_UPDATE_COST_PRICES")]
        Production_UpdateCostPrices = 14804,




        /// <summary>
        /// The Widget_ members take 15800 to 15804. GStock_ViewStatus follows alone at 15900.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_WIDGET_WEAREHOUSES")]
        Widget_Warehouses = 15800,
        [LocalizableDescription("ENUM_PERMISSION_WIDGET_SALES")]
        Widget_Sales = 15801,
        [LocalizableDescription("ENUM_PERMISSION_WIDGET_COMMS")]
        Widget_Comms = 15802,
        [LocalizableDescription("ENUM_PERMISSION_WIDGET_TICKETS")]
        Widget_Tickets = 15803,
        [LocalizableDescription("ENUM_PERMISSION_WIDGET_OCCUPANCY")]
        Widget_Occupancy = 15804,
        
        [LocalizableDescription("ENUM_PERMISSION_GSTOCK_VIEW_STATUS")]
        GStock_ViewStatus = 15900,

        /// <summary>
        /// CashControlSettings_ (16000 to 16002) and CardProcessorSettings_ (16100 to 16102) are
        /// separate from CashControl_ at 800 to 802 and CardProcessor_AllowUnreferencedRefunds at
        /// 1520.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_CASH_CONTROL_SETTINGS_SHOW_LIST")]
        CashControlSettings_ShowList = 16000,
        [LocalizableDescription("ENUM_PERMISSION_CASH_CONTROL_SETTINGS_CREATE_OR_MODIFY")]
        CashControlSettings_CreateOrModify = 16001,
        [LocalizableDescription("ENUM_PERMISSION_CASH_CONTROL_SETTINGS_DELETE")]
        CashControlSettings_Delete = 16002,

        [LocalizableDescription("ENUM_PERMISSION_CARD_PROCESSOR_SETTINGS_SHOW_LIST")]
        CardProcessorSettings_ShowList = 16100,
        [LocalizableDescription("ENUM_PERMISSION_CARD_PROCESSOR_SETTINGS_CREATE_OR_MODIFY")]
        CardProcessorSettings_CreateOrModify = 16101,
        [LocalizableDescription("ENUM_PERMISSION_CARD_PROCESSOR_SETTINGS_DELETE")]
        CardProcessorSettings_Delete = 16102,

        /// <summary>
        /// The TablePaymentSettings_ members occupy 16200 to 16202.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_TABLE_PAYMENT_SETTINGS_SHOW_LIST")]
        TablePaymentSettings_ShowList = 16200,
        [LocalizableDescription("ENUM_PERMISSION_TABLE_PAYMENT_SETTINGS_CREATE_OR_MODIFY")]
        TablePaymentSettings_CreateOrModify = 16201,
        [LocalizableDescription("ENUM_PERMISSION_TABLE_PAYMENT_SETTINGS_DELETE")]
        TablePaymentSettings_Delete = 16202,

        /// <summary>
        /// The WorkingPeriod_ strings start with ENUM_WORKING_PERIOD and have no PERMISSION
        /// segment. They are the only strings here that do not begin with ENUM_PERMISSION. A search
        /// for that prefix will miss these six members.
        /// </summary>
        [LocalizableDescription("ENUM_WORKING_PERIOD_SHOW_LIST")]
        WorkingPeriod_ShowList = 16300,
        [LocalizableDescription("ENUM_WORKING_PERIOD_CREATE_OR_MODIFY")]
        WorkingPeriod_CreateOrModify = 16301,
        [LocalizableDescription("ENUM_WORKING_PERIOD_DELETE")]
        WorkingPeriod_Delete = 16302,
        [LocalizableDescription("ENUM_WORKING_PERIOD_MULTIPLE_DELETE")]
        WorkingPeriod_MultipleDelete = 16303,
        /// <summary>
        /// The member name uses CreateorModify with a lowercase "or". Reflection or Enum.Parse by
        /// name must match this spelling exactly, since name matching is case-sensitive by default.
        /// </summary>
        [LocalizableDescription("ENUM_WORKING_PERIOD_MULTIPLE_CREATE_OR_MODIFY")]
        WorkingPeriod_CreateorModifyMultiple = 16304,
        [LocalizableDescription("ENUM_WORKING_PERIOD_GENERATE_EXCEL")]
        WorkingPeriod_GenerateExcel = 16305,

        /// <summary>
        /// The Allergen_ members fill 16400 to 16402.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_ALLERGEN_SHOW_LIST")]
        Allergen_ShowList = 16400,
        [LocalizableDescription("ENUM_PERMISSION_ALLERGEN_CREATE_OR_MODIFY")]
        Allergen_CreateOrModify = 16401,
        [LocalizableDescription("ENUM_PERMISSION_ALLERGEN_DELETE")]
        Allergen_Delete = 16402,

        /// <summary>
        /// The DigitalMenu_ block uses 16500, 16501, 16503, 16504 and 16505. No member has 16502.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_DIGITAL_MENU_SHOW_LIST")]
        DigitalMenu_ShowList = 16500,
        [LocalizableDescription("ENUM_PERMISSION_DIGITAL_MENU_CREATE_OR_MODIFY")]
        DigitalMenu_CreateOrModify = 16501,
        [LocalizableDescription("ENUM_PERMISSION_DIGITAL_MENU_DELETE")]
        DigitalMenu_Delete = 16503,
        [LocalizableDescription("ENUM_PERMISSION_DIGITAL_MENU_PUBLISH")]
        DigitalMenu_PublishAll = 16504,
        [LocalizableDescription("ENUM_PERMISSION_DIGITAL_MENU_GENERATEQR")]
        DigitalMenu_GenerateQR = 16505,

        /// <summary>
        /// DigitalMenuResources_Update is the only member in the 16600s.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_DIGITAL_MENU_RESOURCES_UPDATE")]
        DigitalMenuResources_Update = 16600,

        /// <summary>
        /// ProductTag_ takes 16700 to 16702. The next two numbers, 16703 and 16704, belong to Menu_
        /// members declared earlier, so a sort by value runs straight from the ProductTag_ members
        /// into them.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_PRODUCT_TAG_SHOW_LIST")]
        ProductTag_ShowList = 16700,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCT_TAG_CREATE_OR_MODIFY")]
        ProductTag_CreateOrModify = 16701,
        [LocalizableDescription("ENUM_PERMISSION_PRODUCT_TAG_DELETE")]
        ProductTag_Delete = 16702,

        /// <summary>
        /// The EmailAccount_ block is 16800 to 16802.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_EMAIL_ACCOUNT_SHOW_LIST")]
        EmailAccount_ShowList = 16800,
        [LocalizableDescription("ENUM_PERMISSION_EMAIL_ACCOUNT_CREATE_OR_MODIFY")]
        EmailAccount_CreateOrModify = 16801,
        [LocalizableDescription("ENUM_PERMISSION_EMAIL_ACCOUNT_DELETE")]
        EmailAccount_Delete = 16802,

        /// <summary>
        /// The Lot_ block gives CreateOrModify the lowest number, 16900, ahead of ShowList (16901)
        /// and Delete (16902).
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_LOT_CREATE_OR_MODIFY")]
        Lot_CreateOrModify = 16900,
        [LocalizableDescription("ENUM_PERMISSION_LOT_SHOW_LIST")]
        Lot_ShowList = 16901,
        [LocalizableDescription("ENUM_PERMISSION_LOT_DELETE")]
        Lot_Delete = 16902,

        /// <summary>
        /// Label_ShowList is 17000, CreateOrModify 17001 and Delete 17003. No member uses 17002.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_LABEL_SHOW_LIST")]
        Label_ShowList = 17000,
        [LocalizableDescription("ENUM_PERMISSION_LABEL_CREATE_OR_MODIFY")]
        Label_CreateOrModify = 17001,
        [LocalizableDescription("ENUM_PERMISSION_LABEL_DELETE")]
        Label_Delete = 17003,
        /// <summary>
        /// Label_Print is 176004, above every other member except ManageAllUsers and
        /// DeleteAllUsers. Enum.GetValues therefore lists it after My_Agora_Account_Delete (18102).
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_LABEL_PRINT")]
        Label_Print = 176004,

        /// <summary>
        /// The CustomerType_ block is 17100 to 17102. The SmartMenuOrderSettings_ block follows at
        /// 17200 to 17202.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_CUSTOMER_TYPES_SHOW_LIST")]
        CustomerType_ShowList = 17100,
        [LocalizableDescription("ENUM_PERMISSION_CUSTOMER_TYPES_CREATE_OR_MODIFY")]
        CustomerType_CreateOrModify = 17101,
        [LocalizableDescription("ENUM_PERMISSION_CUSTOMER_TYPES_DELETE")]
        CustomerType_Delete = 17102,

        [LocalizableDescription("ENUM_PERMISSION_SMART_MENU_ORDER_SETTINGS_SHOW_LIST")]
        SmartMenuOrderSettings_ShowList = 17200,
        [LocalizableDescription("ENUM_PERMISSION_SMART_MENU_ORDER_SETTINGS_CREATE_OR_MODIFY")]
        SmartMenuOrderSettings_CreateOrModify = 17201,
        [LocalizableDescription("ENUM_PERMISSION_SMART_MENU_ORDER_SETTINGS_DELETE")]
        SmartMenuOrderSettings_Delete = 17202,

        /// <summary>
        /// The WarehouseCloseOut_ block is 17300 to 17303. Here Create and Delete take the low
        /// numbers and ShowList is 17302.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_WAREHOUSE_CLOSE_OUT_CREATE")]
        WarehouseCloseOut_Create = 17300,
        [LocalizableDescription("ENUM_PERMISSION_WAREHOUSE_CLOSE_OUT_DELETE")]
        WarehouseCloseOut_Delete = 17301,
        [LocalizableDescription("ENUM_PERMISSION_WAREHOUSE_CLOSE_OUT_SHOW_LIST")]
        WarehouseCloseOut_ShowList = 17302,
        [LocalizableDescription("ENUM_PERMISSION_WAREHOUSE_CLOSE_OUT_REVIEW")]
        WarehouseCloseOut_Review = 17303,

        /// <summary>
        /// These strings say WORKPLACE_GROUP_SETTINGS while the member names say WorkplaceSettings.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SMART_MENU_WORKPLACE_GROUP_SETTINGS_SHOW_LIST")]
        SmartMenuWorkplaceSettings_ShowList = 17400,
        [LocalizableDescription("ENUM_PERMISSION_SMART_MENU_WORKPLACE_GROUP_SETTINGS_CREATE_OR_MODIFY")]
        SmartMenuWorkplaceSettings_CreateOrModify = 17401,
        [LocalizableDescription("ENUM_PERMISSION_SMART_MENU_WORKPLACE_GROUP_SETTINGS_DELETE")]
        SmartMenuWorkplaceSettings_Delete = 17402,

        /// <summary>
        /// No member uses 17500. The block from 17501 to 17506 mixes Size_ and Color_ members with
        /// four Report_ members.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SIZE_CREATE_OR_MODIFY")]
        Size_CreateOrModify = 17501,
        [LocalizableDescription("ENUM_PERMISSION_COLOR_CREATE_OR_MODIFY")]
        Color_CreateOrModify = 17502,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_AGORA_PAYMENTS")]
        Report_AgoraPayments = 17503,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_SALES_ANALYTICS")]
        Report_SalesAnalytics = 17504,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_PURCHASES_ANALYTICS")]
        Report_PurchasesAnalytics = 17505,
        [LocalizableDescription("ENUM_PERMISSION_REPORT_STOCKS_ANALYTICS")]
        Report_StocksAnalytics = 17506,

        /// <summary>
        /// The SifSettings_ block fills 17600 to 17602. Verifactu_ChainViewer follows alone at
        /// 17700.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_SIF_SETTINGS_SHOW_LIST")]
        SifSettings_ShowList = 17600,
        [LocalizableDescription("ENUM_PERMISSION_SIF_SETTINGS_CREATE_OR_MODIFY")]
        SifSettings_CreateOrModify = 17601,
        [LocalizableDescription("ENUM_PERMISSION_SIF_SETTINGS_DELETE")]
        SifSettings_Delete = 17602,

        [LocalizableDescription("ENUM_PERMISSION_VERIFACTU_CHAIN_VIEWER")]
        Verifactu_ChainViewer = 17700,

        /// <summary>
        /// These names use two underscores. Code splitting a name at the first underscore gets
        /// Internal as the prefix for both the supplier and customer blocks.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_VIEW_INTERNAL_SUPPLIER")]
        Internal_Supplier_ShowList = 17800,
        [LocalizableDescription("ENUM_PERMISSION_EDIT_INTERNAL_SUPPLIER")]
        Internal_Supplier_CreateOrModify = 17801,
        [LocalizableDescription("ENUM_PERMISSION_DELETE_INTERNAL_SUPPLIER")]
        Internal_Supplier_Delete = 17802,

        /// <summary>
        /// The Internal_Customer_ block is 17900 to 17902.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_VIEW_INTERNAL_CUSTOMER")]
        Internal_Customer_ShowList = 17900,
        [LocalizableDescription("ENUM_PERMISSION_EDIT_INTERNAL_CUSTOMER")]
        Internal_Customer_CreateOrModify = 17901,
        [LocalizableDescription("ENUM_PERMISSION_DELETE_INTERNAL_CUSTOMER")]
        Internal_Customer_Delete = 17902,

        /// <summary>
        /// The Internal_Orders_ block has only two members, 18000 and 18001, with no create or
        /// delete entries.
        /// </summary>
        [LocalizableDescription("ENUM_PERMISSION_VIEW_INTERNAL_ORDER")]
        Internal_Orders_ShowList = 18000,
        [LocalizableDescription("ENUM_PERMISSION_SEND_INTERNAL_ORDER")]
        Internal_Orders_Send = 18001,

        [LocalizableDescription("ENUM_PERMISSION_VIEW_MY_AGORA_ACCOUNT")]
        My_Agora_Account_ShowList = 18100,
        [LocalizableDescription("ENUM_PERMISSION_EDIT_MY_AGORA_ACCOUNT")]
        My_Agora_Account_CreateOrModify = 18101,
        [LocalizableDescription("ENUM_PERMISSION_DELETE_MY_AGORA_ACCOUNT")]
        My_Agora_Account_Delete = 18102,
        // Members the code names that this enum lacked.
        ManageAllUsers = 176005,
        /// <summary>
        /// ManageAllUsers (176005) and DeleteAllUsers are the only members with no
        /// LocalizableDescription attribute. Code that reads that attribute from every member gets
        /// none for these two. They hold the two highest values, so they come last from
        /// Enum.GetValues.
        /// </summary>
        DeleteAllUsers = 176006,
    }
}
