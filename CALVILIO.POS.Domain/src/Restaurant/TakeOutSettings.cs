/*
 * Base settings for take-out style smart-menu orders: payment modes, the statuses given to new
 * paid, unpaid and invoiced orders, customer type, price list, how far ahead orders may be placed,
 * and the list of services. The status setters read the inherited Type, so the Delivering status
 * is accepted only when Type is Delivery. The constructor assigns New through these setters, which
 * passes whatever Type is. Customer type and price list are stored as null when they equal their
 * Null sentinels and are read back as those sentinels.
 */
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Restaurant;


namespace CALVILIO.POS.Domain.Restaurant;

public abstract class TakeOutSettings : SmartMenuOrderSettings {
    public const int DEFAULT_MAX_ORDER_DAYS = 7;

    /// <summary>
    /// Filled and replaced only through SetServices; Services exposes it for enumeration.
    /// </summary>
    private readonly IList<TakeOutService> services;
    private DeliveryStatus? invoicedOrderStatus;
    private TakeOutNotificationOptions notificationOptions;
    private CustomerType? newCustomerType;
    private DeliveryStatus newPaidOrderStatus;
    private DeliveryStatus newUnpaidOrderStatus;
    private PriceList? priceList;

    protected TakeOutSettings() {
        services = new List<TakeOutService>();

        PayOnOrder = false;
        PayOnDelivery = false;
        NewCustomerType = CustomerType.Null;
        NewPaidOrderStatus = DeliveryStatus.New;
        EmitInvoiceOnNewPaidOrder = false;
        NewUnpaidOrderStatus = DeliveryStatus.New;
        InvoicedOrderStatus = null;

        notificationOptions = new TakeOutNotificationOptions();

        NewOrderLocation = new DefaultLocation();
        AllowOrdersForAnotherDay = false;
        AllowSelectDeliveryTime = false;
        AskForPaymentMethodOnDelivery = false;
        MaxOrderDays = DEFAULT_MAX_ORDER_DAYS;
        PriceList = Restaurant.PriceList.Null;
    }

    public DefaultLocation NewOrderLocation { get; set; }

    public bool PayOnOrder { get; set; }
    public bool PayOnDelivery { get; set; }
    public bool AskForPaymentMethodOnDelivery { get; set; }
    public bool AllowOrdersForAnotherDay { get; set; }
    public bool AllowSelectDeliveryTime { get; set; }
    public int MaxOrderDays { get; set; }
    /// <summary>
    /// Assigning PriceList.Null stores null, and the getter turns null back into PriceList.Null.
    /// </summary>
    public PriceList PriceList { get => priceList ?? Restaurant.PriceList.Null; set => priceList = Equals(value, Restaurant.PriceList.Null) ? null : value; }
    /// <summary>
    /// True if either payment option is on, for example PayOnOrder false and PayOnDelivery true.
    /// </summary>
    public bool IsAnyPayModeEnabled => PayOnOrder || PayOnDelivery;

    public IEnumerable<TakeOutService> Services => services.AsEnumerable();

    /// <summary>
    /// The input is enumerated up to three times (Any, All, Each), so a lazily built sequence is
    /// evaluated again on each pass.
    /// </summary>
    public void SetServices(IEnumerable<TakeOutService> services) {
        // Both checks run before Clear, so a failing input leaves the current services in place.
        // For example, a start at 12:30 passes (30 % 15 == 0), while 12:10 fails.
        Check.Require(services.Any(), "Al menos debe existir un servicio");
        Check.Require(services.All(s => s.Schedule.StartTime.Minute % 15 == 0 &&
                                        s.Schedule.EndTime.Minute % 15 == 0),
            "Las horas de los servicios deben establecerse en cuartos de hora");

        // Replaces the whole list; the new services keep the order in which they are enumerated.
        this.services.Clear();
        services.Each(this.services.Add);
    }

    /// <summary>
    /// Customer type follows the same sentinel-to-null storage as PriceList.
    /// </summary>
    public CustomerType NewCustomerType { get => newCustomerType ?? CustomerType.Null; set => newCustomerType = Equals(value, CustomerType.Null) ? null : value; }

    public DeliveryStatus NewPaidOrderStatus {
        get => newPaidOrderStatus;
        set {
            // With a TakeAway-type setting, Delivering is rejected; with Type Delivery, any status
            // is accepted.
            Check.Require(Type == SmartMenuOrderSettingsType.Delivery || value != DeliveryStatus.Delivering,
                "Un pedido de TakeAway no puede pasar a 'En Reparto'");

            newPaidOrderStatus = value;
        }
    }

    public bool EmitInvoiceOnNewPaidOrder { get; set; }

    public DeliveryStatus NewUnpaidOrderStatus {
        get => newUnpaidOrderStatus;
        set {
            Check.Require(Type == SmartMenuOrderSettingsType.Delivery || value != DeliveryStatus.Delivering,
                "Un pedido de TakeAway no puede pasar a 'En Reparto'");

            newUnpaidOrderStatus = value;
        }
    }

    /// <summary>
    /// Nullable: null means no status is set for invoiced orders, and null passes the Delivering
    /// check.
    /// </summary>
    public DeliveryStatus? InvoicedOrderStatus {
        get => invoicedOrderStatus;
        set {
            Check.Require(
                Type == SmartMenuOrderSettingsType.Delivery || value != DeliveryStatus.Delivering,
                "Un pedido de TakeAway no puede pasar a 'En Reparto'");

            invoicedOrderStatus = value;
        }
    }


    public TakeOutNotificationOptions NotificationOptions {
        get => notificationOptions;
        set {
            // Unlike EmailFormat inside the options, this property refuses null, so
            // NotificationOptions is never null.
            Check.Require(value is not null, "Las opciones de notificación no pueden ser nulas");
            
            notificationOptions = value;
        }
    }
}
