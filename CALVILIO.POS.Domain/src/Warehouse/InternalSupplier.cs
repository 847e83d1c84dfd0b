/*
 * Ties a supplier to a workplace, together with the POS terminal, user, default location and price
 * list used for it. The constructor fills every reference with either a fresh default instance or
 * a shared Null object, and each setter rejects null, so all six properties stay non-null.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Warehouse
{

  public class InternalSupplier : LogicalDeletionEntity<InternalSupplier>
	{
    #region Fields
    private Workplace workplace;
    private Supplier supplier;
    private PosBase pos;
    private User user;
    private DefaultLocation location;
    private PriceList priceList;
    #endregion

    #region Constructor
    public InternalSupplier()
      : base()
    {
      // Workplace, supplier, location and price list get new empty instances, while POS and user
      // get the shared Null objects.
      workplace = new Workplace(); 
      supplier = new Supplier(); 
      pos = PosBase.Null; 
      user = User.Null; 
      location = new DefaultLocation(); 
      priceList = new PriceList();
    }
    #endregion

    #region Properties
    public Workplace Workplace
    {
      get { return workplace; }
      set
      {
        Check.Require(value != null, "El local no puede ser nulo.");
        workplace = value;
      }
    }

    public Supplier Supplier
    {
      get { return supplier; }
      set
      {
        Check.Require(value != null , "El proveedor no puede ser nulo.");
        supplier = value;
      }
    }

    public PosBase Pos
    {
      get { return pos; }
      set 
      {
        Check.Require(value != null, "El TPV no puede ser nulo.");
        pos = value; 
      }
    }

    public User User
    {
      get { return user; }
      set
      {
        Check.Require(value != null , "El usuario no puede ser nulo.");
        user = value;
      }
    }

    public DefaultLocation Location
    {
      get { return location; }
      set 
      {
        Check.Require(value != null , "La ubicación no puede ser nulo.");
        location = value;
      }
    }

    public PriceList PriceList
    {
      get { return priceList; }
      set 
      {
        Check.Require(value != null , "La tarifa no puede ser nula.");
        priceList = value;
      }
    }
    #endregion

    #region Methods

    public override string ToString()
    {
      // Joins the id, the supplier's business name and the workplace name; for example, id 4 gives
      // "Proveedor Interno/4: " followed by the two names separated by " - ".
      return $"Proveedor Interno/{this.Id}: {Supplier?.BusinessName} - {Workplace?.Name}";
    }

    #endregion
  }
}
