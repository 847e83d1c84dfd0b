/*
 * Carries one SmartMenu order settings record for editing. It covers payment options, order
 * statuses, invoicing, e-mail notifications and styling, delivery and take-away rules, table-order
 * behaviour and the price list. Selected values such as EmailAccount, PaymentMethod, User, Pos,
 * NewOrderLocation and PriceList each sit beside an Existing array of the same element type. The
 * constructor sets every flag to false, every number to zero and every string and array to empty,
 * and gives each single reference a new blank object. Only InvoicedOrderStatus and MaxOrdersDays
 * are left null.
 */
using System.Drawing;
using CALVILIO.Common;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class SmartMenuOrderSettingsForEditionDTO : IWithIdentity
{
    public SmartMenuOrderSettingsForEditionDTO()
    {
        Id = 0;
        Name = "";
        PayOnOrder = false;
        PayOnDelivery = false;
        EmailAccount = new EmailAccountInListDTO();
        NewCustomerType = new CustomerTypeInListDTO();
        // New paid orders and new unpaid orders both start at DeliveryStatus.New, but the two
        // statuses are set separately.
        NewPaidOrderStatus = DeliveryStatus.New;
        EmitInvoiceOnNewPaidOrder = false;
        NewUnpaidOrderStatus = DeliveryStatus.New;
        // This status is nullable, so it can hold no status at all; it starts that way.
        InvoicedOrderStatus = null;
        ExistingDeliveryStatuses = [];
        ExistingEmailAccounts = [];
        ExistingCustomerTypes = [];
        Services = [];
        ExistingTypes = [];
        // Defaults to Delivery, while the list row type SmartMenuOrderSettingsInListDTO defaults
        // to ScanAndPay.
        Type = SmartMenuOrderSettingsType.Delivery;
        NewOrderLocation = new DefaultLocationDTO();
        ExistingLocations = [];
        ExistingPos = [];
        ExistingUsers = [];
        ExistingPaymentMethods = [];
        PaymentMethod = new PaymentMethodInListDTO();
        User = new UserInListDTO();
        Pos = new PosInListDTO();
        AllowOrdersForAnotherDay = false;
        // This is a nullable int that starts null, so no value is set until one is chosen; the
        // AllowOrdersForAnotherDay flag beside it starts false.
        MaxOrdersDays = null;
        NotifyOnAccepted = false; 
        NotifyOnDelivered = false;
        NotifyOnDelivering = false;
        NotifyOnPrepared = false;
        NotifyOnPreparing = false;
        NotifyOnReceived = false;
        NotifyOnRejected = false;
        // Color.Empty is the System.Drawing value whose IsEmpty is true. An unset accent can
        // therefore be told apart from an explicitly chosen black or transparent color.
        EmailAccentColor = Color.Empty;
        EmailHeader = String.Empty;
        EmailFooter = String.Empty;
        AllowSplitPayments = false;
        AllowSelectDeliveryTime = false;
        DeliveryAreas = [];
        // The take-away time is a double, so fractional minutes such as 7.5 are allowed; the
        // minimum order amount is a decimal.
        TakeAwayDeliveryTimeInMinutes = 0;
        TakeAwayMinOrderAmount = 0;
        TableOrderPreparePaidOrder = false;
        TableOrderPrepareUnpaidOrder = false;
        TableOrderCustomer = new CustomerInListDTO();
        AskForPaymentMethodOnDelivery = false;
        AskForTableCompanions = false;
        ExistingPriceLists = [];
        PriceList = new PriceListInListDTO();
    }

    public int Id { get; set; }
    public string Name { get; set; }
    public bool PayOnOrder { get; set; }
    public bool PayOnDelivery { get; set; }
    public EmailAccountInListDTO EmailAccount { get; set; }
    public CustomerTypeInListDTO NewCustomerType { get; set; }
    public DeliveryStatus NewPaidOrderStatus { get; set; }

    public bool EmitInvoiceOnNewPaidOrder { get; set; }
    public DeliveryStatus NewUnpaidOrderStatus { get; set; }
    public DeliveryStatus? InvoicedOrderStatus { get; set; }
    public EmailAccountInListDTO[] ExistingEmailAccounts { get; set; }
    public DeliveryStatus[] ExistingDeliveryStatuses { get; set; }
    public CustomerTypeInListDTO[] ExistingCustomerTypes { get; set; }
   
    public TakeOutServiceDTO[] Services { get; set; }
    public SmartMenuOrderSettingsType[] ExistingTypes { get; set; }
    public SmartMenuOrderSettingsType Type { get; set; }

    public DefaultLocationDTO NewOrderLocation { get; set; }
    public DefaultLocationDTO[] ExistingLocations { get; set; }
    public PaymentMethodInListDTO[] ExistingPaymentMethods { get; set; }
    public UserInListDTO[] ExistingUsers { get; set; }
    public PosInListDTO[] ExistingPos { get; set; }
    public PaymentMethodInListDTO PaymentMethod { get; set; }
    public UserInListDTO User { get; set; }
    public PosInListDTO Pos { get; set; }

    public string EmailHeader { get; set; }
    public string EmailFooter { get; set; }


    public bool AllowOrdersForAnotherDay { get; set; }

    /// <summary>
    /// These are seven independent flags, one per order stage, and each starts false.
    /// </summary>
    public bool NotifyOnReceived { get; set; }
    public bool NotifyOnAccepted { get; set; }    
    public bool NotifyOnRejected { get; set; }    
    public bool NotifyOnPreparing { get; set; }    
    public bool NotifyOnPrepared { get; set; }    
    public bool NotifyOnDelivering { get; set; }    
    public bool NotifyOnDelivered { get; set; }    
    public Color EmailAccentColor { get; set; }

    public bool AllowSplitPayments { get; set; }

    public bool AllowSelectDeliveryTime { get; set; }
    public DeliveryAreaDTO[] DeliveryAreas { get; set; }
    public decimal TakeAwayMinOrderAmount { get; set; }
    public double TakeAwayDeliveryTimeInMinutes { get; set; }
    public bool TableOrderPreparePaidOrder { get; set; }
    public bool TableOrderPrepareUnpaidOrder { get; set; }
    public CustomerInListDTO TableOrderCustomer { get; set; }
    public bool AskForPaymentMethodOnDelivery { get; set; }
    public bool AskForTableCompanions { get; set; }
    public int? MaxOrdersDays { get; set; }
    public PriceListInListDTO[] ExistingPriceLists { get; set; }
    public PriceListInListDTO PriceList { get; set; }
}
