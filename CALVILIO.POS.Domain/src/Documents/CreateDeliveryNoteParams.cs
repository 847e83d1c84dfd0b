/*
 * Collects everything needed to create a delivery note in one object. The required inputs come
 * through the constructor: the serial-number source, the origin POS, the user, the business day,
 * the collected amounts, the prepayment and the delivery address. Optional settings are applied
 * afterwards through chained setters, each of which returns the same instance. The constructor
 * gives every optional setting a neutral default, so a caller chains only what differs. Consumers
 * then read the values through read-only properties.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Services.Impl;
using Action = System.Action;
using CALVILIO.Common.System;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Documents;

public class CreateDeliveryNoteParams
{
    private readonly PosBase originPos;
    private readonly User user;
    private readonly decimal prepayAmount;
    private readonly IEnumerable<CollectAmount> collectedAmounts;
    private string notes;
    private bool printHasBeenRequested;
    private DateTime creationDate;
    /// <summary>
    /// Not called in the constructor; GetNextSerialNumber invokes it on demand, so a number is
    /// drawn only when a consumer asks for one.
    /// </summary>
    private readonly Func<SerialNumber> getNextSerialNumber;
    private Action<DeliveryNote> saveDeliveryNote;
    private ICostPriceProvider costPriceProvider;
    private readonly DateTime businessDay;
    private bool canBeInvoiced;
    private DeliveryNote relatedDeliveryNote;
    private readonly Address deliveryAddress;
    private Action<DeliveryNote> submitToDocumenExternalInfoService;
    private string customerDocumentNumber;
    private IEnumerable<SalesOrder> relatedOrders;

    /// <summary>
    /// Only the serial-number delegate, the origin POS and the user are checked with Check.Require.
    /// The collected amounts, prepayment, business day and delivery address are stored exactly as
    /// given.
    /// </summary>
    public CreateDeliveryNoteParams(
        Func<SerialNumber> getNextSerialNumber,
        PosBase originPos,
        User user,
        DateTime businessDay,
        IEnumerable<CollectAmount> collectedAmounts,
        decimal prepayAmount,
        Address deliveryAddress)
    {
        Check.Require(getNextSerialNumber != null,
            "El delegado para obtener el siguiente número de serie no puede ser nulo");
        Check.Require(originPos is not null, "El TPV de origen no puede ser nulo");
        Check.Require(user is not null, "El usuario no puede ser nulo");
        Check.Require(getNextSerialNumber is not null,
            "El delegado para obtener el siguiente número de serie no puede ser nulo");

        this.getNextSerialNumber = getNextSerialNumber;
        this.prepayAmount = prepayAmount;
        this.originPos = originPos;
        this.user = user;
        this.collectedAmounts = collectedAmounts;
        this.businessDay = businessDay;
        this.deliveryAddress = deliveryAddress;

        // Defaults when no setter is called: no print, a save and external submission that do
        // nothing, cost prices from CostPriceProvider.Null, invoicing allowed, an empty customer
        // document number and no related orders.
        printHasBeenRequested = false;
        notes = string.Empty;
        saveDeliveryNote = (x => {});
        costPriceProvider = CALVILIO.POS.Domain.Services.Impl.CostPriceProvider.Null;
        // Construction time truncated to seconds. ForceCreationDate replaces it, which is how
        // CreateRefundParams gives a refund's delivery note the refund's own timestamp.
        creationDate = SystemTime.NowTruncToSeconds();
        canBeInvoiced = true;
        submitToDocumenExternalInfoService = (_ => { });
        customerDocumentNumber = string.Empty;
        relatedOrders = [];
    }

    public bool CanBeInvoiced => canBeInvoiced;

    public Action<DeliveryNote> SubmitToDocumenExternalInfoService => submitToDocumenExternalInfoService;

    public PosBase OriginPos => originPos;

    public User User => user;

    public string Notes => notes;

    public decimal PrepayAmount => prepayAmount;

    public DateTime CreationDate => creationDate;

    public IEnumerable<CollectAmount> CollectedAmounts => collectedAmounts;

    /// <summary>
    /// Invokes the delegate on every call instead of caching a value, so each call asks the source
    /// for a number again.
    /// </summary>
    public SerialNumber GetNextSerialNumber() =>
        getNextSerialNumber();

    public bool PrintHasBeenRequested => printHasBeenRequested;

    public Action<DeliveryNote> SaveDeliveryNote => saveDeliveryNote;

    public ICostPriceProvider CostPriceProvider => costPriceProvider;

    public DateTime BusinessDay => businessDay;

    public Address DeliveryAddress  => deliveryAddress;

    /// <summary>
    /// Null unless RelatesTo(DeliveryNote) has been called. That overload stores its argument
    /// without a check, so passing null clears the link.
    /// </summary>
    public DeliveryNote RelatedDeliveryNote => relatedDeliveryNote;

    public string CustomerDocumentNumber => customerDocumentNumber;

    public IEnumerable<SalesOrder> RelatedOrders => relatedOrders;


    /// <summary>
    /// Null is rejected, so CustomerDocumentNumber is at worst the empty string set by the
    /// constructor.
    /// </summary>
    public CreateDeliveryNoteParams SetCustomerDocumentNumber(string customerDocumentNumber)
    {
        Check.Require(customerDocumentNumber is not null, "El número del documento no puede ser null");
        this.customerDocumentNumber = customerDocumentNumber;
        return this;
    }
        
    public CreateDeliveryNoteParams InvoiceCanBeEmitted(bool value)
    {
        canBeInvoiced = value;
        return this;
    }
        
    public CreateDeliveryNoteParams SubmitToDocumenExternalInfoServiceUsing(Action<DeliveryNote> submitToDocumenExternalInfoService)
    {
        Check.Require(submitToDocumenExternalInfoService is not null, "El delegado para enviar a servicios externos no puede ser nulo");
        this.submitToDocumenExternalInfoService = submitToDocumenExternalInfoService;
        return this;
    }

    public CreateDeliveryNoteParams ForceCreationDate(DateTime creationDate)
    {
        this.creationDate = creationDate;
        return this;
    }

    /// <summary>
    /// No precondition here: the value is stored as given and replaces the empty-string default.
    /// </summary>
    public CreateDeliveryNoteParams SetNotes(string notes)
    {
        this.notes = notes;
        return this;
    }

    public CreateDeliveryNoteParams SaveUsing(Action<DeliveryNote> save)
    {
        Check.Require(save != null, "El delegado para guardar no puede ser nulo");
        this.saveDeliveryNote = save;
        return this;
    }

    public CreateDeliveryNoteParams CalculateCostPricesWith(ICostPriceProvider costPriceProvider)
    {
        Check.Require(costPriceProvider != null, "El proveedor de precios de coste no puede ser nulo");
        this.costPriceProvider = costPriceProvider;
        return this;
    }

    /// <summary>
    /// Stores the flag as given. CreateRefundParams.BuildCreateDeliveryNoteParams passes false
    /// here, so delivery notes built for a refund are not flagged for printing.
    /// </summary>
    public CreateDeliveryNoteParams RequestPrint(bool requestPrint)
    {
        printHasBeenRequested = requestPrint;
        return this;
    }

    public CreateDeliveryNoteParams RelatesTo(DeliveryNote note)
    {
        relatedDeliveryNote = note;
        return this;
    }

    /// <summary>
    /// Replaces the whole sequence rather than adding to it. Null is rejected, so RelatedOrders
    /// stays non-null, starting from the empty collection.
    /// </summary>
    public CreateDeliveryNoteParams RelatesTo(IEnumerable<SalesOrder> relatedOrders)
    {
        Check.Require(relatedOrders != null, "Los pedidos relacionados no pueden ser nulos");
        this.relatedOrders = relatedOrders;
        return this;
    }
}
