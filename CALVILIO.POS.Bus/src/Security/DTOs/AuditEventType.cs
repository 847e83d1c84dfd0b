/*
 * Defines the catalogue of auditable actions as a single integer enum. Each member pairs a fixed
 * numeric code with a localization resource key, given through LocalizableDescription. The codes
 * fall into three bands, each opened by a marker member: Low at 100 with codes 101 to 248, Medium
 * at 10000 with codes 10001 to 10178, and High at 20000 with codes 20001 to 20067. A member's band
 * follows from its number alone, so Ticket_Move at 107 sits in the low band and Ticket_Cancel at
 * 20002 in the high band. Several members carry [Obsolete], which keeps their codes defined while
 * flagging new uses with a warning.
 */
using System;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Bus.Security.DTOs
{
    /// <summary>
    /// Every value is written out, so a member can be added anywhere in the list without shifting
    /// existing codes. A new member must take an unused number inside its band, because nothing
    /// here stops two names from sharing one value. The numbering has gaps, such as 135, 155, 209,
    /// 10038 and 20014. Casting such an integer to this type still succeeds, but Enum.IsDefined
    /// returns false and no description attribute exists for it. The markers Low, Medium and High
    /// are ordinary values too, each with its own description key.
    /// </summary>
    public enum AuditEventType
    {
        // Low Severity
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LOW")]    // Low = 100
        Low = 100,

        // 101-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_LINE")]           // TICKET_ADD_LINE
        Ticket_AddLine = 101,
        // 102-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_LINE_NOTE")]      // TICKET_ADD_LINE_NOTE
        Ticket_AddNote =102,
        // 103-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_TABLE_COMPANIONS")]   // TICKET_SET_TABLE_COMPANIONS
        Ticket_SetTableCompanions = 103,
        // 104-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_LINE_QUANTITY")]      // TICKET_SET_LINE_QUANTITY
        Ticket_SetLineQuantity = 104,
        // 105-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREPARATION_REQUEST_ORDERED_COURSES")]   // PREPARATION_REQUEST_ORDERED_COURSES
        Preparation_RequestCourses = 105,
        // 106-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREPARATION_PREPARE")]  // PREPARATION_PREPARE
        Preparation_Prepare = 106,
        // 107-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_MOVE")]  // TICKET_MOVE
        Ticket_Move = 107,
        // 108-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_CUSTOMER")]  // TICKET_SET_CUSTOMER
        Ticket_SetCustomer = 108,
        // 109-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_EMAILING_SAVE")]  // EMAILING_SAVE
        Emailing_Save = 109,
        // 110-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_COMPANY_SAVE")]  // COMPANY_SAVE
        Company_Save = 110,
        // 111-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CUSTOM_TEMPLATE_SAVE")]  // CUSTOM_TEMPLATE_SAVE
        CustomTemplate_Save = 111,
        // 112-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CUSTOMER_SAVE")]  // CUSTOMER_SAVE
        Custom_Save = 112,
        // 113-
        [Obsolete]
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DISPLAY_PROFILE_ACTIVE_SAVE")]  // DISPLAY_PROFILE_SAVED_ACTIVE_STATUS
        DisplayProfile_Activate = 113,
        // 114-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DISPLAY_ORDER_CATEGORY_SAVE")]  // DISPLAY_ORDER_CATEGORY_SAVE
        DisplayOrder_Category = 114,
        // 115-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_FAMILY_SAVE")]  // FAMILY_SAVE
        Family_Save = 115,
        // 116-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PAYMENT_METHOD_SAVE")]  // PAYMENT_METHOD_SAVE
        PaymentMethod_Save = 116,
        // 117-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREDEFINED_NOTE_SAVE")]  // PREDEFINED_NOTE_SAVE
        PredefinedNote_Save = 117,
        // 118-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_SAVE")]  // POS_SAVE
        POS_Save = 118,
        // 119-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRODUCT_SAVE")]  // PRODUCT_SAVE
        Product_Save = 119,
        // 120-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_USER_SAVE")]  // USER_SAVE
        User_Save = 120,
        // 121-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALE_CENTER_SAVE")]  // SALE_CENTER_SAVE
        SaleCenter_Save = 121,
        // 122-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SPECIAL_PRICE_LIST")]  // SPECIAL_PRICE_LIST_SAVE
        SpecialPriceList_Save = 122,
        // 123-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SUPPLIER_SAVE")]  // SUPPLIER_SAVE
        Supplier_Save = 123,
        // 124-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_VATS_SAVE")]  // VATS_SAVE
        Vats_Save = 124,
        // 125-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INCOMING_DELIVERY_NOTE_SAVE")]  // INCOMING_DELIVERY_NOTE_SAVE
        IncomingDeliveryNote_Save = 125,
        // 126-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INVENTORY_SAVE")]  // INVENTORY_SAVE
        Inventory_Save = 126,
        // 127-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CATEGORY_SAVE")]  // CATEGORY_SAVE
        Category_Save = 127,
        // 128-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DISPLAY_ORDER_PRODUCT_GROUPS")]  // DISPLAY_ORDER_PRODUCT_GROUPS
        DisplayOrder_ProductGroups = 128,
        // 129-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DISPLAY_ORDER_FAMILY")]  // DISPLAY_ORDER_FAMILY
        DisplayOrder_Family = 129,
        // 130-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TIME_FRAME_SAVE")]  // TIME_FRAME_SAVE
        TimeFrame_Save = 130,
        // 131-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MAP_SAVE")] // MAP_SAVE
        Map_Save = 131,
        // 132-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_AUDIT_QUERY_SAVE")]  // AUDIT_QUERY_SAVE
        AuditQuery_Save = 132,
        // 133-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_KITCHEN_PRINT_TEMPLATE_SAVE")]  // KITCHEN_PRINT_TEMPLATE_SAVE
        KitchenPrintTemplate_Save = 133,
        // 134-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SCALE_COUNTER_SAVE")]  //   SCALE_COUNTER_SAVE
        ScaleCounter_Save = 134,
        // 136-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_STOCK_CHANGE_SAVE")]  //  STOCK_CHANGE_SAVE
        StockChange_Save = 136,
        // 137-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_USER_PROFILE_SAVE")]  // USER_PROFILE_SAVE
        UserProfile_Save = 137,
        // 138-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MAJOR_GROUP_SAVE")]  // MAJOR_GROUP_SAVE
        MajorGroup_Save = 138,
        // 139-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SYSTEM_SETTINGS_SAVE")]  // SYSTEM_SETTINGS_SAVE
        SystemSettings_Save = 139,
        // 140-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SIZE_SAVE")]  // SIZE_SAVE
        Size_Save = 140,
        // 141-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_COLOR_SAVE")]  // COLOR_SAVE
        Color_Save = 141,
        // 145-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_COST_PRICE_UPDATE")]  // COST_PRICE_UPDATE
        CostPrice_Update = 145,
        // 146-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SERIE_SAVE")]  //   SERIE_SAVE
        Serie_Save = 146,
        // 147-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MENU_SAVE")]  //   MENU_SAVE
        Menu_Save = 147,
        // 148-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MENU_ADD_PRODUCT_TO_CATEGORY")]  //  MENU_RELATE_PRODUCT_TO_CATEGORY
        Menu_AddProductToCategory = 148,
        // 149-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MENU_REMOVE_PRODUCT_FROM_CATEGORY")]  // MENU_REMOVE_PRODUCT_TO_CATEGORY
        Menu_RemoveProductFromCategory = 149,
        // 150-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREPARATION_TYPE_SAVE")]  //  PREPARATION_TYPE_SAVE
        PreparationType_Save = 150,
        // 151-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREPARATION_ORDER_SAVE")]  //  PREPARATION_ORDER_SAVE
        PreparationOrder_Save = 151,
        // 152- Set Ticket Line Preparation order
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SET_LINE_PREPARATION_ORDER")]  //  SET_LINE_PREPARATION_ORDER
        Ticket_SetLinePreparationOrder = 152,     // SET_LINE_PREPARATION_ORDER
        // 153- ActionDisplayProfile_Save
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_ACTION_DISPLAY_PROFILE_SAVE")]  //  ACTION_DISPLAY_PROFILE_SAVE
        ActionDisplayProfile_Save = 153,
        // 154- KitchenDisplay_Save
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_KITCHEN_DISPLAY_SAVE")]  //  KITCHEN_DISPLAY_SAVE
        KitchenDisplay_Save = 154,
        // 156-
        [Obsolete]
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVER_PREPARATIONS")]   //ENUM_AUDIT_EVENT_TYPE_DELIVER_PREPARATIONS
        Deliver_Preparations = 156,
        // 158-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_APPOINTMENT_SAVE")]  //  APPOINTMENT_SAVE
        Appointment_Save = 158,
        // 159-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_OFFER_SAVE")]  //  OFFER_SAVE
        Offer_Save = 159,
        // 160-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WAREHOUSE_SAVE")]  //  WAREHOUSE_SAVE
        Warehouse_Save = 160,
        // 161-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_ORDER_SAVE")]  //  PURCHASE_ORDER_SAVE
        PurchaseOrder_Save = 161,
        // 162- NamedDiscount_Save
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_NAMED_DISCOUNT_SAVE")]  //  NAMED_DISCOUNT_SAVE
        NamedDiscount_Save = 162,
        // 163- PosGroup_Save
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_GROUP_SAVE")]  //  POS_GROUP_SAVE
        PosGroup_Save = 163,
        // 164- RegularSuppliers_Update
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_REGULAR_SUPPLIERS_UPDATE")]  //  REGULAR_SUPPLIERS_UPDATE
        RegularSuppliers_Update = 164,
        // 165- LineCancellationReason_Save
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LINE_CANCELLATION_REASON_SAVE")]  //  LINE_CANCELLATION_REASON_SAVE
        LineCancellationReason_Save = 165,
        // 166-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INVENTORY_CREATE_FROM_DRAFT")]  //  INVENTORY_CREATE_FROM_DRAFT
        Inventory_CreateFromDraft = 166,
        // 167-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_ORDER_CREATE_FROM_DRAFT")]  //  PURCHASE_ORDER_CREATE_FROM_DRAFT
        PurchaseOrder_CreateFromDraft = 167,
        // 168-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INCOMING_DELIVERY_NOTE_CREATE_FROM_DRAFT")]  //  INCOMING_DELIVERY_NOTE_CREATE_FROM_DRAFT
        IncomingDeliveryNote_CreateFromDraft = 168,
        // 169-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_STOCK_CHANGE_CREATE_FROM_DRAFT")]  //  STOCK_CHANGE_CREATE_FROM_DRAFT
        StockChange_CreateFromDraft = 169,
        // 170-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_REPORT_SEND_BY_EMAIL")]  //  REPORT_SEND_BY_MAIL
        Report_SendByMail = 170,
        // 180-
        [Obsolete]
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DISPLAY_PREPARATION_START_ITEM")]  // DISPLAY_PREPARATION_START_ITEM
        DisplayPreparation_StartItem = 180,
        // 181-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DISPLAY_PREPARATION_PRINT")]  // DISPLAY_PREPARATION_PRINT
        DisplayPreparation_Print = 181,
        // 182-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WEBADMIN_SAVE")]  // WEB_ADMIN_SAVE
        WebAdmin_Save = 182,
        // 183-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WORKPLACE_SAVE")]  // WORKPLACE_SAVE
        Workplace_Save = 183,
        // 184-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_HUB_GENERATE_WORKPLACE_DATA")]  // HUB_GENERATE_WORKPLACE_DATA
        Hub_GenerateWorkplaceData = 184,
        // 185-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_COUPON_PRINT_TEMPALTE_SAVE")]  // COUPON_PRINT_TEMPLATE_SAVE
        CouponPrintTemplate_Save = 185,
        // 186-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CHANGE_ADDINS")]  // TICKET_CHANGE_ADDINS
        Ticket_ChangeAddins = 186,
        // 187-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SYSTEM_OF_MEASUREMENT_SAVE")]  // SYSTEM_OF_MEASUREMENT_SAVE
        SystemOfMeasurement_Save = 187,
        // 188-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CUSTOM_ACTION_BUTTON_SAVE")]  // CUSTOM_ACTION_BUTTON_SAVE
        CustomActionButton_Save = 188,
        // 189-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_INVOICE_SAVE")]  // PURCHASE_INVOICE_SAVE
        PurchaseInvoice_Save = 189,
        // 190-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_HUB_CLIENT_CLEAR_CACHE")]  // HUB_CLIENT_CLEAR_CACHE
        HubClient_ClearCache = 190,
        // 191-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_STOCK_CHANGE_SEND")]  // STOCK_CHANGE_SEND
        StockChange_Send = 191,
        // 192-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_STOCK_CHANGE_UNDO_SEND")]  // STOCK_CHANGE_UNDO_SEND
        StockChange_UndoSend = 192,
        // 193-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_STOCK_CHANGE_RECEIVE")]  // STOCK_CHANGE_RECEIVE
        StockChange_Receive = 193,
        // 194-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_ORDER_CONFIRM")]  // PURCHASE_ORDER_CONFIRM
        PurchaseOrder_Confirm = 194,
        // 195-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_ORDER_UNDO_CONFIRM")]  // PURCHASE_ORDER_UNDO_CONFIRM
        PurchaseOrder_UndoConfirm = 195,
        // 196-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_ORDER_DISCARD_PENDING_QUANTITIES")]  // PURCHASE_ORDER_DISCARD_PENDING_QUANTITIES
        PurchaseOrder_DiscardPendingQuantities = 196,
        // 197-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_INVOICE_ACCOUNT")]  // PURCHASE_INVOICE_ACCOUNT
        PurchaseInvoice_Account = 197,
        // 198-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_INVOICE_UNDO_ACCOUNT")]  // PURCHASE_INVOICE_UNDO_ACCOUNT
        PurchaseInvoice_UndoAccount = 198,
        // 199-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_UNUSUAL_PRODUCT_LINE")]  // TICKET_ADD_UNUSUAL_PRODUCT_LINE
        Ticket_AddUnusualProductLine = 199,
        // 200-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TIME_FRAME_GROUP_SAVE")]  // TIME_FRAME_GROUP_SAVE
        TimeFrameGroup_Save = 200,
        // 201-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TIME_FRAME_GROUP_DELETED")]  // TIME_FRAME_GROUP_DELETED
        TimeFrameGroup_Deleted = 201,
        // 202-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WORKING_PERIOD_SAVE")]  // WORKNG_PERIOD_SAVE
        WorkingPeriod_Save = 202,
        // 203-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_COUPON_SETTINGS_SAVE")]  // COUPON_SETTINGS_SAVE
        CouponSettings_Save = 203,
        // 204-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CARD_PROCESSOR_SETTINGS_SAVED")]  // CARD_PROCESSOR_SETTINGS_SAVED
        CardProcessorSettings_Save = 204,
        // 205-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CARD_PROCESSOR_TABLE_PAYMENT_SETTINGS_SAVED")]  // CARD_PROCESSOR_TABLE_PAYMENT_SETTINGS_SAVED
        CardProcessorTablePaymentSettings_Save = 205,
        // 206-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CASH_CONTROL_SETTINGS_SAVED")]  // CASH_CONTROL_SETTINGS_SAVED
        CashControlSettings_Save = 206,
        // 207- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INVOICE_SET_CUSTOMER")]  // INVOICE_SET_CUSTOMER
        Invoice_SetCustomer = 207,
        // 208-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_ORDER_ATTACH_DOCUMENT")]  // PURCHASE_ORDER_ATTACH_DOCUMENT
        PurchaseOrder_AttachDocument = 208,
        // 210-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INCOMING_DELIVERY_NOTE_ATTACH_DOCUMENT")]  // INCOMING_DELIVERY_NOTE_ATTACH_DOCUMENT
        IncomingDeliveryNote_AttachDocument = 210,
        // 211-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_INVOICE_ATTACH_DOCUMENT")]  // PURCHASE_INVOICE_ATTACH_DOCUMENT
        PurchaseInvoice_AttachDocument = 211,
        // 212-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_ALLERGEN_SAVE")]  // ALLERGEN_SAVE
        Allergen_Save = 212,
        // 213-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DIGITAL_MENU_SAVE")]  // DIGITAL_MENU_SAVE
        DigitalMenu_Save = 213,
        // 214-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DIGITAL_MENU_RESOURCES_UPDATED")]  // DIGITAL_MENU_RESOURCES_UPDATED
        DigitalMenuResources_Update = 214,
        // 215-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRODUCT_TAG_SAVE")]  // PRODUCT_TAG_SAVE
        ProductTag_Save = 215,
        // 216-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_EMAIL_ACCOUNT_SAVE")]  // EMAIL_ACCOUNT_SAVE
        EmailAccount_Save = 216,
        // 217-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LOT_SAVE")]  // LOT_SAVE
        Lot_Save = 217,
        // 218-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LABEL_SAVE")]  // LABEL_SAVE
        Label_Save = 218,
        // 219-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREPARATION_REQUEST_ORDERED_LINE")]  // PREPARATION_REQUEST_ORDERED_LINE
        Preparation_RequestLine = 219,
        // 220-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DISPLAY_PREPARATION_UNDO_ITEM")]  // DISPLAY_PREPARATION_UNDO_ITEM
        DisplayPreparation_UndoItem = 220,
        // 221-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CUSTOMER_TYPE_DELETED")]  // CUSTOMER_TYPE_DELETED
        CustomerType_Deleted = 221,
        // 222-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CUSTOMER_TYPE_SAVE")]  // CUSTOMER_TYPE_SAVE
        CustomerType_Save = 222,
        // 223-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SMART_MENU_ORDER_SETTINGS_SAVE")]  // SMART_MENU_ORDER_SETTINGS_SAVE
        SmartMenuOrderSettings_Save = 223,
        // 224-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WAREHOUSE_CLOSE_OUT_SAVE")]  // WAREHOUSE_CLOSE_OUT_SAVE
        WarehouseCloseOut_Save = 224,
        // 225-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INVENTORY_CONFIRM")]  // INVENTORY_CONFIRM
        Inventory_Confirm = 225,
        // 226-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INVENTORY_UNCONFIRM")]  // INVENTORY_UNCONFIRM
        Inventory_UnConfirm = 226,
        // 227-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_ONLINE_RESERVATION")]  // TICKET_ADD_ONLINE_RESERVATION
        Ticket_AddOnlineReservation = 227,
        // 228-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_REMOVE_ONLINE_RESERVATION")]  // TICKET_REMOVE_ONLINE_RESERVATION
        Ticket_RemoveOnlineReservation = 228,
        // 229-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SMART_MENU_WORKPLACE_GROUP_SETTINGS_SAVE")]  // SMART_MENU_WORKPLACE_GROUP_SETTINGS_SAVE
        SmartMenuWorkplaceGroupSettings_Save = 229,
        // 230-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CASH_CONTROL_TRANSACTION_REGISTERED")]  // CASH_CONTROL_TRANSACTION_REGISTERED
        CashControlTransaction_Registered = 230,
        // 231-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CARD_TRANSACTION_REGISTERED")]  // CARD_TRANSACTION_REGISTERED
        CardTransaction_Registered = 231,
        // 232-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_ADJUST_INGREDIENTS")]  // ADJUST_INGREDIENTS
        Ticket_AdjustIngredients = 232,
        // 233-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_MIN_AMOUNT")]  // TICKET_SET_MIN_AMOUNT
        Ticket_SetMinAmount = 233,
        // 234-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INCOMING_DELIVERY_NOTE_CONFIRM")]  // INCOMING_DELIVERY_NOTE_CONFIRM
        IncomingDeliveryNote_Confirm = 234,
        // 235-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INCOMING_DELIVERY_NOTE_UNDO_CONFIRM")]  // INCOMING_DELIVERY_NOTE_UNDO_CONFIRM
        IncomingDeliveryNote_UndoConfirm = 235,
        // 236-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_SEAT_NUMBER")]  // TICKET_SET_SEAT_NUMBER
        Ticket_SetLineSeatNumber = 236,
        // 237-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_REPORT_VIEW_ADD")]  // REPORT_VIEW_ADD
        ReportView_Add = 237,
        // 238-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_REPORT_VIEW_SET_DEFAULT")]  // REPORT_VIEW_SET_DEFAULT
        ReportView_SetDefault = 238,
        // 239-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_REPORT_VIEW_CLEAR_DEFAULT")]  // REPORT_VIEW_SET_CLEAR_DEFAULT
        ReportView_ClearDefault = 239,
        // 240-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SIF_SETTINGS_SAVE")]  // SIF_SETTINGS_SAVE
        SifSettings_Save = 240,
        // 241-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SIF_SETTINGS_DELETE")]  // SIF_SETTINGS_DELETE
        SifSettings_Delete = 241,
        // 242-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INTERNAL_SUPPLIER_SAVE")]  // INTERNAL_SUPPLIER_SAVE
        InternalSupplier_Save = 242,
        // 243-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INTERNAL_SUPPLIER_DELETE")]  // INTERNAL_SUPPLIER_DELETE
        InternalSupplier_Delete = 243,
        // 244-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INTERNAL_CUSTOMER_SAVE")]  // INTERNAL_CUSTOMER_SAVE
        InternalCustomer_Save = 244,
        // 245-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INTERNAL_CUSTOMER_DELETE")]  // INTERNAL_CUSTOMER_DELETE
        InternalCustomer_Delete = 245,
        // 246
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREPARATION_PREPARE_AGAIN")]  // PREPARATION_PREPARE_AGAIN
        Preparation_Prepare_Again = 246,
        // 247-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MY_AGORA_ACCOUNT_DELETE")]  // MY_AGORA_ACCOUNT_DELETE
        MyAgoraAccount_Delete = 247,
        // 248-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MY_AGORA_ACCOUNT_SAVE")]  // MY_AGORA_ACCOUNT_SAVE
        MyAgoraAccount_Save = 248,

        // Medium Severity
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MEDIUM")]    // Medium = 10000
        Medium = 10000,
        // 10001-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_EMAILING_SEND")]  // EMAILING_SEND
        Emailing_Send = 10001,
        // 10002-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_PRINT_PARTIAL_BALANCE")]  // POS_PRINT_PARTIAL_BALANCE
        POS_PrintPartialBalance = 10002,
        // 10003-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_PRINT_TOTAL_BALANCE")]  // POS_PRINT_TOTAL_BALANCE
        POS_PrintTotalBalance = 10003,
        // 10004-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_CLOSE_DAY")]  // POS_CLOSE_DAY
        POS_CloseDay = 10004,
        // 10005-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_OPEN_DAY")]  // POS_OPEN_DAY
        POS_OpenDay = 10005,
        // 10006-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_CHANGE_PAYMENT")]  // ENUM_AUDIT_EVENT_TYPE_TICKET_CHANGE_PAYMENT
        Ticket_ChangePayment = 10006,
        // 10007-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_CLOSE")]  // TICKET_CLOSE
        Ticket_Close = 10007,
        // 10008-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE")]  // DELIVERY_NOTE
        DeliveryNote_Create = 10008,
        // 10009- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_LINE_PERCENTAGE_DISCOUNT")]  //  ENUM_AUDIT_EVENT_TYPE_TICKET_SET_LINE_PERCENTAGE_DISCOUNT
        Ticket_SetLinePercentageDiscount = 10009,
        // 10010-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_LINE_CASH_DISCOUNT")]  // TICKET_SET_LINE_CASH_DISCOUNT
        Ticket_SetLineCashDiscount = 10010,
        // 10011-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_LINE_PRICE")]  //ENUM_AUDIT_EVENT_TYPE_TICKET_SET_LINE_PRICE
        Ticket_SetLinePrice = 10011,
        // 10012-
        [Obsolete]
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_UNPARK")]  //  ENUM_AUDIT_EVENT_TYPE_TICKET_UNPARK
        Ticket_UnPark = 10012,
        // 10013-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LOGIN_SUCCESS")]  //  ENUM_AUDIT_EVENT_TYPE_LOGIN_SUCCESS
        Login_Success = 10013,
        // 10014-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_OPEN_CASHDRAWER")]  // ENUM_AUDIT_EVENT_TYPE_POS_OPEN_CASHDRAWER
        POS_OpenCashdrawer = 10014,
        // 10015-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_JOIN")]  // ENUM_AUDIT_EVENT_TYPE_TICKET_JOIN
        Ticket_Join = 10015,
        // 10016-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_PRINT")]
        Ticket_Print = 10016,  // ENUM_AUDIT_EVENT_TYPE_TICKET_PRINT
        // 10017-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CATEGORY_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_CATEGORY_DELETE
        Category_Delete = 10017,
        // 10018-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_EMAILING_CANCEL")]  // ENUM_AUDIT_EVENT_TYPE_EMAILING_CANCEL
        Emailing_Cancel = 10018,
        // 10019-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_EMAILING_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_EMAILING_DELETE
        Emailing_Delete = 10019,
        // 10020-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRICE_LIST_SET_PRICE_LIST_CONFIGURATION")]  // ENUM_AUDIT_EVENT_TYPE_PRICE_LIST_SET_PRICE_LIST_CONFIGURATION
        PriceList_SetPriceListConfiguration = 10020,
        //10021-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CUSTOMER_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_CUSTOMER_DELETE
        Customer_Delete = 10021,
        // 10022-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CUSTOM_TEMPLATE_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_CUSTOM_TEMPLATE_DELETE
        CustomTemplate_Delete = 10022,
        // 10023- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_FAMILY_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_FAMILY_DELETE
        Family_Delete = 10023,
        // 10024-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PAYMENT_METHOD_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_PAYMENT_METHOD_DELETE
        PaymentMethod_Delete = 10024,
        // 10025-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_POS_DELETE
        POS_Delete = 10025,
        // 10026
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREDEFINED_NOTE_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_PREDEFINED_NOTE_DELETE
        PredefinedNote_Delete = 10026,
        // 10027-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRODUCT_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_PRODUCT_DELETE
        Product_Delete = 10027,
        // 10028-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALE_CENTER_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_SALE_CENTER_DELETE
        SaleCenter_Delete = 10028,
        // 10029-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SPECIAL_PRICE_LIST_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_SPECIAL_PRICE_LIST_DELETE
        SpecialPriceList_Delete = 10029,
        // 10030-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SUPPLIER_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_SUPPLIER_DELETE
        Supplier_Delete = 10030,
        // 10031-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_USER_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_USER_DELETE
        User_Delete = 10031,
        // 10032-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INCOMING_DELIVERY_NOTE_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_INCOMING_DELIVERY_NOTE_DELETE
        IncomingDeliveryNote_Delete = 10032,
        // 10033-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INVENTORY_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_INVENTORY_DELETE
        Inventory_Delete = 10033,
        // 10034-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MAP_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_MAP_DELETE
        Map_Delete = 10034,
        // 10035-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_AUDIT_QUERY_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_AUDIT_QUERY_DELETE
        AuditQuery_Delete = 10035,
        // 10036-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CHANGE_PRINT_MODE")]  // ENUM_AUDIT_EVENT_TYPE_POS_CHANGE_PRINT_MODE
        Pos_ChangePrintMode = 10036,
        // 10037-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRICELIST_SET_SCHEDULE_TABLE")]  // PRICELIST_SET_SCHEDULE_TABLE
        PriceList_SetScheduleTable = 10037,
        // 10039-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRINT_SYSTEM_TOTAL_BALANCE")]  // ENUM_AUDIT_EVENT_TYPE_PRINT_SYSTEM_TOTAL_BALANCE
        System_PrintTotalBalance = 10039,
        // 10040-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRINT_SYSTEM_OPEN_DAY")]  // ENUM_AUDIT_EVENT_TYPE_PRINT_SYSTEM_OPEN_DAY
        System_OpenDay = 10040,
        // 10041-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRINT_SYSTEM_CLOSE_DAY")]  // ENUM_AUDIT_EVENT_TYPE_PRINT_SYSTEM_CLOSE_DAY
        System_CloseDay = 10041,
        // 10042-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SCALE_COUNTER_DELETE")]  //  ENUM_AUDIT_EVENT_TYPE_SCALE_COUNTER_DELETE
        ScaleCounter_Delete = 10042,
        // 10043-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SCALE_COUNTER_EXPORT")]  // ENUM_AUDIT_EVENT_TYPE_SCALE_COUNTER_EXPORT
        ScaleCounter_Export = 10043,
        // 10045-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_STOCK_CHANGE_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_STOCK_CHANGE_DELETE
        StockChange_Delete = 10045,
        // 10046-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_USER_PROFILE_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_USER_PROFILE_DELETE
        UserProfile_Delete = 10046,
        // 10047-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MAJOR_GROUP_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_MAJOR_GROUP_DELETE
        MajorGroup_Delete = 10047,
        // 10048-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LOGOUT")]  // ENUM_AUDIT_EVENT_TYPE_LOGOUT
        Logout = 10048,
        // 10049-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SERIE_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_SERIE_DELETE
        Serie_Delete = 10049,
        // 10050-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INVOICE_PRINT")]  // ENUM_AUDIT_EVENT_TYPE_INVOICE_PRINT
        Invoice_Print = 10050,
        // 10051-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MENU_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_MENU_DELETE
        Menu_Delete = 10051,
        // 10052-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREPARATION_TYPE_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_PREPARATION_TYPE_DELETE
        PreparationType_Delete = 10052,
        // 10053-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREPARATION_ORDER_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_PREPARATION_ORDER_DELETE
        PreparationOrder_Delete = 10053,
        // 10054-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_PRINT_CASH_TRANSACTION")]  //  ENUM_AUDIT_EVENT_TYPE_POS_PRINT_CASH_TRANSACTION
        POS_PrintCashTransaction = 10054,
        // 10055-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_ACTION_DISPLAY_PROFILE_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_ACTION_DISPLAY_PROFILE_DELETE
        ActionDisplayProfile_Delete = 10055,
        // 10056-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PREPARATION_COUNTER_RESET")]  // ENUM_AUDIT_EVENT_TYPE_PREPARATION_COUNTER_RESET
        PreparationCounter_Reset = 10056,
        // 10057-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_KITCHEN_DISPLAY_DELETE")]  // KITCHEN_DISPLAY_DELETE
        KitchenDisplay_Delete = 10057,
        // 10058-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_GIFT_TICKET")]  // ENUM_AUDIT_EVENT_TYPE_GIFT_TICKET
        Ticket_Gift = 10058,
        // 10063-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_APPOINTMENT_CANCELLED")]  // ENUM_AUDIT_EVENT_TYPE_APPOINTMENT_CANCELLED
        Appointment_Cancelled = 10063,
        // 10064-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_APPOINTMENT_CLOSED")]  // ENUM_AUDIT_EVENT_TYPE_APPOINTMENT_CLOSED
        Appointment_Closed = 10064,
        // 10065-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_APPOINTMENT_DELETED")]  // ENUM_AUDIT_EVENT_TYPE_APPOINTMENT_DELETE
        Appointment_Delete = 10065,
        // 10066-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_OFFER_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_OFFER_DELETE
        Offer_Delete = 10066,
        // 10069- POS_PrintCashControlReport
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_PRINT_CASH_CONTROL_REPORT")]  // ENUM_AUDIT_EVENT_TYPE_POS_PRINT_CASH_CONTROL_REPORT
        POS_PrintCashControlReport = 10069,
        // 10070-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WAREHOUSE_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_WAREHOUSE_DELETE
        Warehouse_Delete = 10070,
        // 10071-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_ORDER_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_PURCHASE_ORDER_DELETE
        PurchaseOrder_Delete = 10071,
        // 10072-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SEND_EMAIL")]  // ENUM_AUDIT_EVENT_TYPE_TICKET_SENDMAIL
        Ticket_SendMail = 10072,
        // 10073-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_LINE_CREATOR")]  // ENUM_AUDIT_EVENT_TYPE_TICKET_SET_LINE_CREATOR
        Ticket_SetLineCreator = 10073,
        // 10074-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_NAMED_DISCOUNT_DELETE")]  // NAMED_DISCOUNT_DELETE
        NamedDiscount_Delete = 10074,
        // 10075- Ticket_SetTicketLineNamedDiscount
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_TICKET_LINE_NAMED_DISCOUNT")]  // TICKET_SET_TICKET_LINE_NAMED_DISCOUNT
        Ticket_SetTicketLineNamedDiscount = 10075,
        // 10076- Ticket_SetTicketNamedDiscount
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_TICKET_NAMED_DISCOUNT")]  // TICKET_SET_TICKET_NAMED_DISCOUNT
        Ticket_SetTicketNamedDiscount = 10076,
        // 10077- DeliveryNote_AddPayment
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_ADD_PAYMENT")]  // DELIVERY_NOTE_ADD_PAYMENT
        DeliveryNote_AddPayment = 10077,
        // 10078- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_CREATE")]  // SALES_ORDER_CREATE
        SalesOrder_Create = 10078,
        // 10079- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_CLOSE")]  // SALES_ORDER_CLOSE
        SalesOrder_Close = 10079,
        // 10080- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_PRINT")]  // SALES_ORDER_PRINT
        SalesOrder_Print = 10080,
        // 10081- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_ADD_PAYMENT")]  // SALES_ORDER_ADD_PAYMENT
        SalesOrder_AddPayment = 10081,
        // 10082- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_PAYMENT")]  // TICKET_ADD_PAYMENT
        Ticket_AddPayment = 10082,
        // 10083-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_PRINT_TRAINING_SESSION")]  // ENUM_AUDIT_EVENT_TYPE_POS_PRINT_TRAINING_SESSION
        POS_PrintTrainingSession = 10083,
        // 10084-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_GROUP_DELETE")]  // POS_GROUP_DELETE
        PosGroup_Delete = 10084,
        // 10085-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LINE_CANCELLATION_REASON_DELETE")]  // ENUM_AUDIT_EVENT_TYPE_LINE_CANCELLATION_REASON_DELETE
        LineCancellationReason_Delete = 10085,
        // 10087-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_SEND_EMAIL")]  // ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_SENDMAIL
        DeliveryNote_SendMail = 10087,
        // 10088-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_SEND_EMAIL")]  // ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_SENDMAIL
        SalesOrder_SendMail = 10088,
        // 10089-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_PRINT")]  // ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_PRINT
        DeliveryNote_Print = 10089,
        // 10090-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DISPLAY_PREPARATION_COMPLETE_ITEM")]  // DISPLAY_PREPARATION_COMPLETE_ITEM
        DisplayPreparation_CompleteItem = 10090,
        // 10091-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DISPLAY_PREPARATION_COMPLETE")]  // DISPLAY_PREPARATION_COMPLETE
        DisplayPreparation_Complete = 10091,
        // 10092-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CASH_CONTROL_CLOSE_DAY")]  // CASH_CONTROL_CLOSE_DAY
        CashControl_CloseDay = 10092,
        // 10093-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CASH_CONTROL_ADD_CHANGE")]  // CASH_CONTROL_ADD_CHANGE
        CashControl_AddChange = 10093,
        // 10094-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CASH_CONTROL_GIVE_CHANGE")]  // CASH_CONTROL_GIVE_CHANGE
        CashControl_GiveChange = 10094,
        // 10095-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CASH_CONTROL_SHOW_ADVANCED_OPTIONS")]  // CASH_CONTROL_SHOW_ADVANCED_OPTIONS
        CashControl_ShowAdvancedOptions = 10095,
        // 10096-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CASH_CONTROL_SHOW_STATUS")]  // CASH_CONTROL_SHOW_STATUS
        CashControl_ShowStatus = 10096,
        // 10097-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_PRICE_LIST_CHANGED")]  // Ticket_PriceList
        Ticket_PriceList = 10097,
        // 10098-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_TIP_SETTINGS")]  // TICKET_SET_TIP_SETTINGS
        Ticket_SetTipSettings = 10098,
        // 10099-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WORKPLACE_DELETE")]  // WORKPLACE_DELETE
        Workplace_Delete = 10099,
        // 10100-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_KITCHEN_PRINT_TEMPLATE_DELETE")]  // KITCHEN_PRINT_TEMPLATE_DELETE
        KitchenPrintTemplate_Delete = 10100,
        // 10101-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_COUPON_SETTINGS_DELETE")]  // COUPON_SETTINGS_DELETE
        CouponSettings_Delete = 10101,
        // 10102-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_COUPON_PRINT_TEMPLATE_DELETE")]  // COUPON_PRINT_TEMPLATE_DELETE
        CouponPrintTemplate_Delete = 10102,
        // 10103-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRODUCT_AVAILABILITY_UPDATED")]  // PRODUCT_AVAILABILITY_UPDATED
        ProductAvailability_Update = 10103,
        // 10104-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SYSTEM_OF_MEASUREMENT_DELETE")]  // SYSTEM_OF_MEASUREMENT_DELETE
        SystemOfMeasurement_Delete = 10104,
        // 10105-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CUSTOM_ACTION_BUTTON_DELETE")]  // CUSTOM_ACTION_BUTTON_DELETE
        CustomActionButton_Delete = 10105,
        // 10106-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CASH_CONTROL_RESET")]  // CASH_CONTROL_RESET
        CashControl_Reset = 10106,
        // 10107-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_INVOICE_DELETE")]  // PURCHASE_INVOICE_DELETE
        PurchaseInvoice_Delete = 10107,
        // 10108-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRODUCTION_DELETE")]  // PRODUCTION_DELETE
        Production_Delete = 10108,
        // 10109-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRODUCTION_SAVE")]  // PRODUCTION_SAVE
        Production_Save = 10109,
        // 10110-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_FROM_DELIVERY_NOTE_REOPENED")]  // TICKET_FROM_DELIVERY_NOTE_REOPENED
        Ticket_FromDeliveryNote = 10110,
        // 10111-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_FROM_SALES_ORDER_REOPENED")]  // TICKET_FROM_SALES_ORDER_REOPENED
        Ticket_FromSalesOrder = 10111,
        // 10112-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_FROM_INVOICE_REOPENED")]  // TICKET_FROM_INVOICE_REOPENED
        Ticket_FromInvoice = 10112,
        // 10113-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_STOCK_CHANGE_LOSS_CREATED")]  // STOCK_CHANGE_LOSS_CREATED
        StockChange_LossCreated = 10113,
        // 10114-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_GSTOCK_ADD_TO_UPLOAD")]  // GSTOCK_JSON_ADDED_TO_UPLOADS
        GStock_AddToUpload = 10114,
        // 10115-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_UPDATE_CUSTOMER_DATA")]  // TICKET_UPDATE_CUSTOMER_DATA
        Ticket_UpdateCustomerData = 10115,
        // 10116-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_CHANGE_CUSTOMER")]  // DELIVERY_NOTE_CHANGE_CUSTOMER
        DeliveryNote_ChangeCustomer = 10116,
        // 10117-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALE_ORDER_CHANGE_CUSTOMER")]  // SALE_ORDER_CHANGE_CUSTOMER
        SaleOrder_ChangeCustomer = 10117,
        // 10118-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_TIPS_UPDATED")]  // TICKET_TIPS_UPDATED
        Ticket_UpdateTips = 10118,
        // 10119-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CASH_CONTROL_SETTINGS_DELETED")]  // CASH_CONTROL_SETTINGS_DELETED
        CashControlSettings_Delete = 10119,
        // 10121-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CARD_PROCESSOR_SETTINGS_DELETED")]  // ENUM_AUDIT_EVENT_TYPE_CARD_PROCESSOR_SETTINGS_DELETED
        CardProcessorSettings_Delete = 10121,
        // 10123-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CARD_PROCESSOR_TABLE_PAYMENT_SETTINGS_DELETED")]  // ENUM_AUDIT_EVENT_TYPE_CARD_PROCESSOR_TABLE_PAYMENT_SETTINGS_DELETED
        CardProcessorTablePaymentSettings_Delete = 10123,
        // 10125-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CLOCKING_REGISTER_IN")]  // CLOCKING_REGISTER_IN
        Clocking_RegisterIn = 10125,
        // 10126-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CLOCKING_REGISTER_OUT")]  // CLOCKING_REGISTER_OUT
        Clocking_RegisterOut = 10126,
        // 10127-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_SERVICE_CHARGE_SETTINGS")]  // TICKET_SET_SERVICE_CHARGE_SETTINGS
        Ticket_SetServiceCharge = 10127,
        // 10128-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WORKING_PERIOD_DELETE")]  // WORKIN_PERIOD_DELETE
        WorkingPeriod_Delete = 10128,
        // 10129-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CUSTOMER_DELIVERY_ADDRESS_ADDED")]  // CUSTOMER_DELIVERY_ADDRESS_ADDED
        DeliveryAddress_Add = 10129,
        // 10130-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CUSTOMER_DELIVERY_ADDRESS_REMOVED")]  // CUSTOMER_DELIVERY_ADDRESS_REMOVED
        DeliveryAddress_Remove = 10130,
        // 10131-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_CHANGE_OPENER_USER")]  // TICKET_CHANGE_OPENER_USER
        Ticket_ChangeOpenerUser = 10131,
        // 10132-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_BEGIN_PARTIAL_CLOSING")]  // TICKET_BEGIN_PARTIAL_CLOSING
        Ticket_BeginPartialClosing = 10132,
        // 10133-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_END_PARTIAL_CLOSING")]  // TICKET_END_PARTIAL_CLOSING
        Ticket_EndPartialClosing = 10133,
        // 10134-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_LOYALTY_INFO")]  // TICKET_ADD_LOYALTY_INFO
        Ticket_AddLoyaltyInfo = 10134,
        // 10135-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_REMOVE_LOYALTY_INFO")]  // TICKET_REMOVE_LOYALTY_INFO
        Ticket_RemoveLoyaltyInfo = 10135,
        // 10136-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_ORDER_DELETE_ATTACHED_DOCUMENT")]  // PURCHASE_ORDER_DELETE_ATTACHED_DOCUMENT
        PurchaseOrder_DeleteAttachedDocument = 10136,
        // 10137-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INCOMING_DELIVERY_NOTE_DELETE_ATTACHED_DOCUMENT")]  // INCOMING_DELIVERY_NOTE_DELETE_ATTACHED_DOCUMENT
        IncomingDeliveryNote_DeleteAttachedDocument = 10137,
        // 10138-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_INVOICE_DELETE_ATTACHED_DOCUMENT")]  // PURCHASE_INVOICE_DELETE_ATTACHED_DOCUMENT
        PurchaseInvoice_DeleteAttachedDocument = 10138,
        // 10139-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_ALLERGEN_DELETE")]  // ALLERGEN_DELETE
        Allergen_Delete = 10139,
        // 10140-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DIGITAL_MENU_DELETE")]  // DIGITAL_MENU_DELETE
        DigitalMenu_Delete = 10140,
        // 10141-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRODUCT_TAG_DELETE")]  // PRODUCT_TAG_DELETE
        ProductTag_Delete = 10141,
        // 10142-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_EMAIL_ACCOUNT_DELETE")]  // EMAIL_ACCOUNT_DELETE
        EmailAccount_Delete = 10142,
        // 10143-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LOT_DELETE")]  // LOT_DELETE
        Lot_Delete = 10143,
        // 10144-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SET_TICKET_LINE_LOT")]  // SET_TICKET_LINE_LOT
        Ticket_SetTicketLineLot = 10144,
        // 10145-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LABEL_DELETE")]  // LABEL_DELETE
        Label_Delete = 10145,
        // 10146-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LABEL_PRINT")]  // LABEL_PRINT
        Label_Print = 10146,
        // 10147-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CSV_LABEL_PRINT")]  // CSV_LABEL_PRINT
        CsvLabel_Print = 10147,
        // 10148-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PURCHASE_ORDER_SUPPLIER_CHANGE")]  // PURCHASE_ORDER_SUPPLIER_CHANGE
        PurchaseOrder_SupplierChange = 10148,
        // 10149-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INCOMING_DELIVERY_NOTE_SUPPLIER_CHANGE")]  // INCOMING_DELIVERY_NOTE_SUPPLIER_CHANGE
        IncomingDeliveryNote_SupplierChange = 10149,
        // 10150-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DISPLAY_PREPARATION_UNDO")]  // DISPLAY_PREPARATION_UNDO
        [Obsolete]
        DisplayPreparation_Undo = 10150,
        // 10151-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TABLE_ORDER_CREATED")]  // TABLE_ORDER_CREATED
        TableOrder_Created = 10151,
        // 10152-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SMART_MENU_ORDER_SETTINGS_DELETE")]  // SMART_MENU_ORDER_SETTINGS_DELETE
        SmartMenuOrderSettings_Delete = 10152,
        // 10153-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_MARK_AS_DELIVERED")]  // SALES_ORDER_MARK_AS_DELIVERED
        SalesOrder_MarkAsDelivered = 10153,
        // 10154-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_DELIVER")]  //      SALES_ORDER_DELIVER
        SalesOrder_Deliver = 10154,
        // 10155-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_ACCEPTED")]  //      SALES_ORDER_ACCEPT
        SalesOrder_Accept = 10155,
        // 10156-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_MARK_AS_PREPARED")]  // SALES_ORDER_MARK_AS_PREPARED
        SalesOrder_MarkAsPrepared = 10156,
        // 10157-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_REJECTED")]  // SALES_ORDER_REJECT
        SalesOrder_Reject = 10157,
        // 10158-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SMART_MENU_ORDER_COMMS_RESUME")]  // SMART_MENU_ORDER_COMMS_RESUME
        SmartMenuOrderComms_Resume = 10158,
        // 10159-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WAREHOUSE_CLOSE_OUT_DELETE")]  // WAREHOUSE_CLOSE_OUT_DELETE
        WarehouseCloseOut_Delete = 10159,
        // 10160-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_COMPLETE_MENU")]  // TICKET_COMPLETE_MENU
        Ticket_CompleteMenu = 10160,
        // 10161-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_TAKEOUT_STARTED")]  // SALES_ORDER_TAKEOUT_STARTED
        SalesOrder_TakeOutStarted = 10161,
        // 10162-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_TAKEOUT_FINISHED")]  // SALES_ORDER_TAKEOUT_FINISHED
        SalesOrder_TakeOutFinished = 10162,
        // 10163-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_CHANGE_DELIVERY_PERSON")]  // SALES_ORDER_CHANGE_DELIVERY_PERSON
        SalesOrder_ChangeDeliveryUser = 10163,
        // 10164-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_PERSON_ADD_BALANCE_DELTA")]  // DELIVERY_PERSON_ADD_BALANCE_DELTA
        DeliveryPerson_AddBalanceDelta = 10164,
        // 10165-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_PERSON_SUBSTRACT_BALANCE_DELTA")]  // DELIVERY_PERSON_SUBSTRACT_BALANCE_DELTA
        DeliveryPerson_SubstractBalanceDelta = 10165,
        // 10166-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SMART_MENU_WORKPLACE_GROUP_SETTINGS_DELETE")]  // SMART_MENU_WORKPLACE_GROUP_SETTINGS_DELETE
        SmartMenuWorkplaceGroupSettings_Delete = 10166,
        // 10167-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CASH_CONTROL_TRANSACTION_UNDO")]  // CASH_CONTROL_TRANSACTION_UNDO
        CashControlTransaction_Undo = 10167,
        // 10168-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_CARD_TRANSACTION_UNDO")]  // CARD_TRANSACTION_UNDO
        CardTransaction_Undo = 10168,
        // 10169-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SEND_AUTO_INVOICE_LINK")]  // AUTO_INVOICE_SEND_LINK
        Invoice_SendAutoInvoiceLink = 10169,
        // 10170-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_UPDATE_DELIVERY_ADDRESS")]  // SET_SALE_ORDER_DELIVERY_ADDRESS
        SalesOrder_UpdateDeliveryAddress = 10170,
        // 10171-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_UNDO_PREPARATION")]  // PREPARATION_UNDO
        Preparation_Undo = 10171,
        // 10172-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_START_PREPARATION")]  // PREPARATION_START
        Preparation_Start = 10172,
        // 10173-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_FINISH_PREPARATION")]  // PREPARATION_FINISH
        Preparation_Finish = 10173,
        // 10174-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SERVE_PREPARATION")]  // PREPARATION_SERVE
        Preparation_Serve = 10174,
        // 10175-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_ACCEPT_PREPARATION_CANCELLATION")]  // ACCEPT_PREPARATION_CANCELLATION
        Preparation_Cancellation_Accept = 10175,
        // 10176-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_REPORT_VIEW_REMOVE")]  // REPORT_VIEW_REMOVE
        ReportView_Remove = 10176,
        // 10177-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_ACCEPT_SERVED_PREPARATION")]  // ACCEPT_SERVED_PREPARATION
        Preparation_Served_Accept = 10177, //ACCEPT_SERVED_PREPARATION
        // 10178
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_FROM_SALES_ORDER")]  // DELIVERY_NOTE_FROM_SALES_ORDER
        DeliveryNote_CreateFromSalesOrder = 10178,



        // High Severity
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_HIGH")]    // High = 20000
        High = 20000,

        // 20001-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_CANCEL_PRINTED_LINE")]  // TICKET_CANCEL_PRINTED_LINE
        Ticket_CancelPrintedLine = 20001,
        // 20002-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_CANCEL")]  // TICKET_CANCEL
        Ticket_Cancel = 20002,
        // 20003-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_NEGATIVE_AMOUNT")]  // POS_NEGATIVE_AMOUNT
        POS_NegativeAmount = 20003,
        // 20004-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_CLOSE_DAY_WITH_INCIDENT")]  // POS_CLOSE_DAY_WITH_INCIDENT
        POS_CloseDayWithIncident = 20004,
        // 20005-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_REGISTER_INPUT_CASH_TRANSACTION")]  // POS_REGISTER_INPUT_CASH_TRANSACTION
        POS_RegisterInputCashTransaction = 20005,
        // 20006-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_REGISTER_OUTPUT_CASH_TRANSACTION")]  // POS_REGISTER_OUTPUT_CASH_TRANSACTION
        POS_RegisterOutputCashTransaction = 20006,
        // 20007-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_CANCEL_LINE")]  // TICKET_CANCEL_LINE
        Ticket_CancelLine = 20007,
        // 20008-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MANAGEMENT_DELETE_CASH_ACTIVITY")]  // MANAGEMENT_DELETE_CASH_ACTIVITY
        Management_DeleteCashActivity = 20008,
        // 20009-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_INVOICE")]  // TICKET_INVOICE
        Ticket_Invoice = 20009,
        // 20010-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_LOGIN_FAILED")]  // LOGIN_FAILED
        Login_Failed = 20010,
        // 20011-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_REMOVE_PRINTED_LINE")]  // TICKET_REMOVE_PRINTED_LINE
        Ticket_RemovePrintedLine = 20011,
        // 20012-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_REMOVE_LINE")]  // TICKET_REMOVE_LINE
        Ticket_RemoveLine = 20012,
        // 20013-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_REOPEN")]  // TICKET_REOPEN
        Ticket_Reopen = 20013,
        // 20016-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_FREE_LINE")]  // TICKET_ADD_FREE_LINE
        Ticket_AddFreeLine = 20016,
        // 20017-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_REPRINT")]  // TICKET_REPRINT
        Ticket_Reprint = 20017,
        // 20018-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_CASH_DISCOUNT")]  // TICKET_SET_CASH_DISCOUNT
        Ticket_SetCashDiscount = 20018,
        // 20019-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_DISCOUNT_RATE")]  // TICKET_SET_DISCOUNT_RATE
        Ticket_SetDiscountRate = 20019,
        // 20020-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRODUCT_CHANGE_PRICES")]  // PRODUCT_CHANGE_PRICES
        Product_ChangePrices = 20020,
        // 20022-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_CLOSE_DAY_FORZED")]  // POS_CLOSE_DAY_FORZED
        POS_CloseDayForzed = 20022,
        // 20023-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INVOICE_REPRINT")]  // INVOICE_REPRINT
        Invoice_Reprint = 20023,
        // 20024-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_DELIVERY_NOTE_CANCELLED")]  // TICKET_DELIVERY_NOTE_CANCELLED
        Ticket_DeliveryNoteCancelled = 20024,
        // 20025-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_REFUND")]  // TICKET_REFUND
        Ticket_Refund = 20025,
        // 20026- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_REPRINT")]  // SALES_ORDER_REPRINT
        SalesOrder_Reprint = 20026,
        // 20027-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRODUCT_CHANGE_PRICES_BY_MARGIN")]  // PRODUCT_CHANGE_PRICES_BY_MARGIN
        Product_ChangePricesByMargin = 20027,
        // 20028-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_LOSS")]  // TICKET_LOSS
        Ticket_Loss = 20028,
        // 20029-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_REOPEN")]  // DELIVERY_NOTE_REOPEN
        Ticket_DeliveryNoteReopen = 20029,
        // 20030-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_REFUND_PAYMENT")]  // SALES_ORDER_REFUND_PAYMENT
        SalesOrder_RefundPayment = 20030,
        // 20031-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_REFUND_PAYMENT")]  // DELIVERY_NOTE_REFUND_PAYMENT
        DeliveryNote_RefundPayment = 20031,
        // 20032-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_REOPEN")]  // SALES_ORDER_REOPEN
        DeliveryNote_Reopen = 20032,
        // 20033-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_CANCEL")]  // SALES_ORDER_CANCEL
        SalesOrder_Cancel = 20033,
        // 20034-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TRAINING_CONFIGURE_SETTINGS")] // ENUM_AUDIT_EVENT_TYPE_TRAINING_CONFIGURE_SETTINGS
        Training_Configure_Settings = 20034,
        // 20035-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_REFUND_PAYMENT")]  // TICKET_REFUND_PAYMENT
        Ticket_RefundPayment = 20035,
        // 20036-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELETED_TRAINING_SESSIONS")] // ENUM_AUDIT_EVENT_TYPE_DELETED_TRAINING_SESSIONS
        Training_Delete_All = 20036,
        // 20037-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_COUPON_CONFIGURE_SETTINGS")] // ENUM_AUDIT_EVENT_TYPE_COUPON_CONFIGURE_SETTINGS
        Coupon_Configure_Settings = 20037,
        // 20038-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_OFFERS")]  // TICKET_SET_OFFERS
        Ticket_SetOffers = 20038,
        // 20039-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_SET_FRIENDLY_NAME")]  // TICKET_SET_FRIENDLY_NAME
        Ticket_SetFriendlyName = 20039,
        // 20040-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_REPRINT")]  // DELIVERY_NOTE_REPRINT
        DeliveryNote_Reprint = 20040,
        // 20041-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_HUB_DISCARD_OPERATION")]  // HUB_DISCARD_OPERATION
        Hub_DiscardOperation = 20041,
        // 20042-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WORKPLACE_UNLINK_FROM_MACHINE")]  // WORKPLACE_UNLINK_FROM_MACHINE
        Workplace_UnlinkFromMachine = 20042,
        // 20043-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_COUPON_PRINT")]  // COUPON_PRINT
        Coupon_Print = 20043,
        // 20044-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_PRODUCT_SYSTEM_OF_MEASUREMENT_CHANGED")]  // PRODUCT_SYSTEM_OF_MEASUREMENT_CHANGED
        Product_SystemOfMeasurementChanged = 20044,
        // 20045-
        [Obsolete]
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_IGNORE_PAYMENT")]  // POS_IGNORE_PAYMENT
        Pos_IgnorePayment = 20045,
        // 20046-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_MANAGEMENT_IMPORT_DISTRIBUTOR_EXCEL")]  // MANAGEMENT_IMPORT_DISTRIBUTOR_EXCEL
        Management_ImportDistributorExcel = 20046,
        // 20047-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_GSTOCK_CLEAR_UPLOADS")]  // GSTOCK_JSON_CLEAR_UPLOADS
        GStock_ClearUploads = 20047,
        // 20048-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WORKPLACE_SEND_UPDATE")]  // WORKPLACE_SEND_UPDATE
        Workplace_SendUpdate = 20048,
        // 20049-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_WORKPLACE_CANCEL_UPDATE")]  // WORKPLACE_CANCEL_UPDATE
        Workplace_CancelUpdate = 20049,
        // 20050-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_GSTOCK_CLEAR_ONE")]  // GSTOCK_JSON_CLEAR_UPLOAD
        GStock_ClearUpload = 20050,
        // 20051-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_INVOICE_REPLACE_CONTENT_ON_PRINT")]  // INVOICE_REPLACE_CONTENT_ON_PRINT
        Invoice_ReplaceContentOnPrint = 20051,
        // 20052-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DELIVERY_NOTE_REPLACE_CONTENT_ON_PRINT")]  // DELIVERY_NOTE_REPLACE_CONTENT_ON_PRINT
        DeliveryNote_ReplaceContentOnPrint = 20052,
        // 20053-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SALES_ORDER_REPLACE_CONTENT_ON_PRINT")]  // SALES_ORDER_REPLACE_CONTENT_ON_PRINT
        SalesOrder_ReplaceContentOnPrint = 20053,
        // 20055-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_ERROR_EXTRACT_TIP_FROM_CASHDRAWER")]  // POS_HIGH_PRIORITY_ERROR_EXTRACT_TIP
        Pos_ErrorExtractTip = 20055,
        // 20056-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_EXTRACT_PENDING_TIP")]  // POS_EXTRACT_PENDING_TIP
        Pos_ExtractPendingTip = 20056,
        // 20057-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_LOYALTY_INFO_WITH_REWARDS")]  // ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_LOYALTY_INFO_WITH_REWARDS
        Ticket_AddLoyaltyInfoWithRewards = 20057,
        // 20058-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_RESERVATION_PREPAYMENT")]  // ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_RESERVATION_PREPAYMENT
        Ticket_AddReservationPrepayment = 20058,
        // 20059-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DIGITAL_MENU_SET_OWNER")]  // DIGITAL_MENU_SET_OWNER
        DigitalMenu_SetOwner = 20059,
        // 20060-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_DIGITAL_MENU_SET_WORKPLACE_OWNER")]  // DIGITAL_MENU_SET_WORKPLACE_OWNER
        DigitalMenu_SetWorkplaceOwner = 20060,
        // 20061- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_SMART_MENU_ORDER_COMMS_SUSPEND")]  // SMART_MENU_ORDER_COMMS_SUSPEND
        SmartMenuOrderComms_Suspend = 20061,
        // 20062- 
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_ADD_NEGATIVE_LINE")]  // TICKET_ADD_NEGATIVE_LINE
        Ticket_AddNegativeLine = 20062,
        // 20063-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_CASH_CONTROL_TRANSACTION_UNDO_FAILED")]  // POS_CASH_CONTROL_TRANSACTION_UNDO_FAILED
        CashControlTransaction_UndoFailed = 20063,
        // 20064-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_CARD_TRANSACTION_UNDO_FAILED")]  // POS_CARD_TRANSACTION_UNDO_FAILED
        CardTransaction_UndoFailed = 20064,
        // 20065-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_CANCEL_PARTIAL_CLOSING")]  // TICKET_CANCEL_PARTIAL_CLOSING
        Ticket_CancelPartialClosing = 20065,
        // 20066-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_POS_ADD_PENDING_TIP")]  // POS_ADD_PENDING_TIP
        Pos_AddPendingTip = 20066,
        // 20067-
        [LocalizableDescription("ENUM_AUDIT_EVENT_TYPE_TICKET_UNLOCKED_BY_POS")]  // TICKET_UNLOCKED_BY_POS
        Ticket_UnlockedByPos = 20067,
    }
}
