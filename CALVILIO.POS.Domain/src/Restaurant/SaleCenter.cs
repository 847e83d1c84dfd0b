using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Warehouse;

namespace CALVILIO.POS.Domain.Restaurant
{
  /// <summary>
  /// Keeps a default and a current price list. The current list starts as the default, is switched
  /// by schedules, and is restored when no schedule applies.
  /// </summary>
  public class SaleCenter : LogicalDeletionEntity<SaleCenter>, IStylable, IAssignableToPosGroups
  {
    private readonly IList<SaleLocation> locations;
    private readonly ISet<PosGroup> validPosGroups;
    private readonly InactivityConfiguration inactivityConfiguration;

    private PriceList defaultPriceList;
    private PriceList currentPriceList;

    private Warehouse.Warehouse warehouse;

    public int Priority { get; set; }

    /// <summary>
    /// Construye un centro de venta no válido y con uno predeterminado
    /// </summary>
    public SaleCenter()
        : this(string.Empty, new PriceList(), new InactivityConfiguration())
    {
    }

    /// <summary>
    /// Construye un Centro de Venta
    /// </summary>
    /// <param name="name">El nombre</param>
    /// <param name="inactivityConfiguration">La configuración de inactividad</param>
    /// <param name="priceList">Lista de precios por defecto</param>
    public SaleCenter(string name, PriceList priceList, InactivityConfiguration inactivityConfiguration)
    {
      Check.Require(name != null, "name no puede ser null");
      Check.Require(priceList != null, "La lista de precios no puede ser nula");

      Style = new Style(name);
      defaultPriceList = priceList;
      // Starts on its default list, so IsCurrentPriceListTheDefaultPriceList is true at first.
      currentPriceList = defaultPriceList;
      TicketPrinterType = DocumentPrinterType.Ticket;
      BasicInvoicePrinterType = DocumentPrinterType.BasicInvoice;
      StandardInvoicePrinterType = DocumentPrinterType.StandardInvoice;
      DeliveryNotePrinterType = DocumentPrinterType.DeliveryNote;
      locations = new List<SaleLocation>();
      // While this is null, the Warehouse getter returns Warehouse.Null. The setter refuses null,
      // so once assigned a warehouse can be replaced but never unset.
      warehouse = null;
      Name = name;
      LocationButtonAmountMode = LocationButtonAmountMode.Consumption;
      validPosGroups = new HashSet<PosGroup>();
      // The center applies to every POS group until groups are restricted.
      ValidForAllPosGroups = true;
      Priority = 0;
      MinTableCompanionAmount = 0m;
      this.inactivityConfiguration = inactivityConfiguration;
    }

    /// <summary>
    /// Indica como se manejarán las cantidades de los botones de ubicación
    /// </summary>
    public LocationButtonAmountMode LocationButtonAmountMode { get; set; }

    public virtual IEnumerable<PosGroup> ValidPosGroups
    {
      get { return validPosGroups.AsEnumerable(); }
    }

    public virtual void ClearPosGroups()
    {
      validPosGroups.Clear();
    }

    public virtual void AddPosGroups(IEnumerable<PosGroup> groups)
    {
      validPosGroups.AddAll(groups.ToList());
    }

    public virtual bool ValidForAllPosGroups { get; set; }

    public virtual InactivityConfiguration InactivityConfiguration
    {
      get { return inactivityConfiguration; }
    }

    /// <summary>
    /// Lista de las ubicaciones válidas para este centro de venta
    /// </summary>
    public IList<SaleLocation> Locations
    {
      // Returns a read-only copy. Changes go through AddLocation and RemoveLocation, and the copy
      // does not follow later changes.
      get { return new List<SaleLocation>(locations).AsReadOnly(); }
    }

    /// <summary>
    /// Nombre del centro de venta
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// El almacén asociado a este centro de venta. Si no se ha asignado ninguno se creará un
    /// Warehouse.Null.
    /// </summary>
    public Warehouse.Warehouse Warehouse
    {
      get { return warehouse ?? CALVILIO.POS.Domain.Warehouse.Warehouse.Null; }
      set
      {
        Check.Require(value != null, "No se puede dejar un centro de venta sin almacén asociado");
        warehouse = value;
      }
    }

    /// <summary>
    /// Algunos tipos de cliente requieren un grupo de productos asociado automáticamente (ej. residencia)
    /// </summary>
    public IProductGroup DefaultProductGroup { get; set; }

    /// <summary>
    /// Algunos tipos de cliente requieren un formato de venta asociado automáticamente
    /// (ej. residencia o personal) y separado del resto de pedidos para que no sean facturados,
    /// ni tengan precios nulos
    /// </summary>
    public SaleFormat GuestFee { get; set; }

    /// <summary>
    /// Lista de tarifa por defecto para este centro de venta
    /// </summary>
    public PriceList DefaultPriceList
    {
      get { return defaultPriceList; }
    }

    /// <summary>
    /// Lista de precios aplicada actualmente en el centro de venta
    /// </summary>
    public PriceList PriceList
    {
      get { return currentPriceList; }
    }

    /// <summary>
    /// True si la tarifa actual es la tarifa por defecto
    /// </summary>
    public bool IsCurrentPriceListTheDefaultPriceList
    {
      // Compares with Equals, not by reference.
      get { return currentPriceList.Equals(defaultPriceList); }
    }

    public void SetDefaultPriceList(PriceList priceList)
    {
      Check.Require(priceList != null, "PriceList debe ser != null");

      // Only the default changes here. The current list stays the same and no event is raised
      // until RestoreDefaultPriceList or a schedule applies.
      defaultPriceList = priceList;
    }

    public void SetCurrentPriceList(PriceList priceList)
    {
      Check.Require(priceList != null, "PriceList debe ser != null");

      var oldPriceList = currentPriceList;

      // The field is updated before the event is raised, so handlers already see the new current
      // list.
      currentPriceList = priceList;
      // No event is raised when the same list is set again, so applying a matching schedule
      // repeatedly stays silent.
      if (!Equals(oldPriceList, priceList))
        DomainEvents.Raise(new SaleCenterPriceListChangedEvent(this, oldPriceList, priceList));
    }

    public void RestoreDefaultPriceList()
    {
      var oldPriceList = currentPriceList;
      currentPriceList = defaultPriceList;
      // An event is raised only if the current list was not already the default.
      if (!Equals(oldPriceList, defaultPriceList))
        DomainEvents.Raise(new SaleCenterPriceListChangedEvent(this, oldPriceList, defaultPriceList));
    }

    /// <summary>
    /// Tipo de impresora para el ticket
    /// </summary>
    public DocumentPrinterType TicketPrinterType { get; set; }

    /// <summary>
    /// Tipo de impresora para la factura básica
    /// </summary>
    public DocumentPrinterType BasicInvoicePrinterType { get; set; }

    /// <summary>
    /// Tipo de impresora para la factura estándar
    /// </summary>
    public DocumentPrinterType StandardInvoicePrinterType { get; set; }

    /// <summary>
    /// Tipo de impresora para el albarán
    /// </summary>
    public DocumentPrinterType DeliveryNotePrinterType { get; set; }

    /// <summary>
    /// Indica cuando se le pide al usuario los comensales en este centro de venta
    /// </summary>
    public WhenAskForTableCompanions AskForTableCompanions { get; set; }

    /// <summary>
    /// Indica cuando se le pide al usuario la etiqueta personalizada en este centro de venta
    /// </summary>
    public WhenAskForFriendlyName AskForFriendlyName { get; set; }

    /// <summary>
    /// Cantidad mínima de comensales
    /// </summary>
    public decimal MinTableCompanionAmount { get; set; }

    /// <summary>
    /// Indica que se debe comenzar un pedido para llevar al mismo tiempo que se abre una mesa
    /// </summary>
    public bool StartTakeOutOrderOnOpenTicket { get; set; }

    /// <summary>
    /// Estilo del centro de venta
    /// </summary>
    public Style Style { get; set; }

    /// <summary>
    /// Añade una ubicación para este centro de venta
    /// </summary>
    /// <param name="location">La nueva ubicación</param>
    public void AddLocation(SaleLocation location)
    {
      Check.Require(location != null, "location debe ser != null");

      // SaleLocation equality is by name, so a second location with the same name is ignored.
      if (!locations.Contains(location))
        locations.Add(location);
    }

    /// <summary>
    /// Elimina una ubicación determinada
    /// </summary>
    /// <param name="location">La ubicacíon a eliminar</param>
    public void RemoveLocation(SaleLocation location)
    {
      Check.Require(location != null, "location debe ser != null");

      // Removing a location that is not present does nothing.
      locations.Remove(location);
    }

    /// <summary>
    /// Elimina todas las ubicaciones de este centro de venta
    /// </summary>
    public void RemoveAllLocations()
    {
      locations.Clear();
    }

    public override string ToString()
    {
      return string.Format("Centro de Venta/{0}: {1}", Id, Name);
    }

    /// <summary>
    /// Maps a document kind to the printer type configured for it on this center. Values outside
    /// the four kinds throw.
    /// </summary>
    public DocumentPrinterType GetPrinterTypeFor(DocumentPrinterType printerType)
    {
      switch (printerType)
      {
        case DocumentPrinterType.Ticket:
          return TicketPrinterType;
        case DocumentPrinterType.BasicInvoice:
          return BasicInvoicePrinterType;
        case DocumentPrinterType.StandardInvoice:
          return StandardInvoicePrinterType;
        case DocumentPrinterType.DeliveryNote:
          return DeliveryNotePrinterType;
        default:
          throw new ArgumentOutOfRangeException("printerType");
      }
    }
  }
}
