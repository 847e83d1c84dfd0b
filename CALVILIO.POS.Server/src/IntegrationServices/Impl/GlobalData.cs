using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.Stack.Persistence;
using NHibernate.Transform;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
  /// <summary>
  /// Manages the lazy-loading of all database allocated entities.
  /// </summary>
  public class GlobalData : IDisposable
  {
    /// <summary>
    /// Initializes a new instance of the GlobalData class.
    /// </summary>
    public GlobalData()
    {
      // Take(1) limits the query to one row so SingleOrDefault cannot fail on several warehouses;
      // with no undeleted warehouse the default is null.
      defaultWarehouse = new Lazy<Warehouse>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<Warehouse>().Where(x => x.DeletionDate == null).Take(1).SingleOrDefault()));
      // List materializes the whole table at first access, so enumerating the property later never
      // hits the database again.
      workplaces = new Lazy<IEnumerable<Workplace>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<Workplace>().List().AsEnumerable()));
      // First throws when no AdminProfile exists; the explicit type argument types the factory as
      // UserProfile so it matches the field.
      defaultUserProfile = new Lazy<UserProfile>(AddToLoaded<UserProfile>(() => UnitOfWork.CurrentSession.Query<AdminProfile>().First()));
      families = new Lazy<IEnumerable<Family>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<Family>().List().AsEnumerable()));
      users = new Lazy<IEnumerable<User>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<User>().List().AsEnumerable()));
      paymentMethods = new Lazy<IEnumerable<PaymentMethod>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<PaymentMethod>().List().AsEnumerable()));
      series = new Lazy<IEnumerable<Serie>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<Serie>().List().AsEnumerable()));
      posList = new Lazy<IEnumerable<PosBase>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<PosBase>().List().AsEnumerable()));
      // DistinctRootEntity collapses duplicate root rows that eagerly fetched collections can
      // produce, so each sale center appears once; price lists, suppliers, units, sizes and colors
      // are loaded the same way.
      saleCenters = new Lazy<IEnumerable<SaleCenter>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<SaleCenter>().TransformUsing(Transformers.DistinctRootEntity).List().AsEnumerable()));
      priceLists = new Lazy<IEnumerable<PriceList>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<PriceList>().TransformUsing(Transformers.DistinctRootEntity).List().AsEnumerable()));
      preparationTypes = new Lazy<IEnumerable<PreparationType>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<PreparationType>().List().AsEnumerable()));
      customerTypes = new Lazy<IEnumerable<CustomerType>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<CustomerType>().List().AsEnumerable()));
      preparationOrders = new Lazy<IEnumerable<PreparationOrder>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<PreparationOrder>().List().AsEnumerable()));
      posGroups = new Lazy<IEnumerable<PosGroup>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<PosGroup>().List().AsEnumerable()));
      vats = new Lazy<IEnumerable<Vat>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<Vat>().List().AsEnumerable()));
      offers = new Lazy<IEnumerable<Offer>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<Offer>().List().AsEnumerable()));
      // This list is loaded separately from the default warehouse, and its entities are tracked
      // again for eviction.
      warehouses = new Lazy<IEnumerable<Warehouse>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<Warehouse>().List().AsEnumerable()));
      systemsOfMeasurement = new Lazy<IEnumerable<SystemOfMeasurement>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<SystemOfMeasurement>().List().AsEnumerable()));
      suppliers = new Lazy<IEnumerable<Supplier>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<Supplier>().TransformUsing(Transformers.DistinctRootEntity).List().AsEnumerable()));
      units = new Lazy<IEnumerable<UnitOfMeasurement>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<UnitOfMeasurement>().TransformUsing(Transformers.DistinctRootEntity).List().AsEnumerable()));
      sizes = new Lazy<IEnumerable<Size>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<Size>().TransformUsing(Transformers.DistinctRootEntity).List().AsEnumerable()));
      colors = new Lazy<IEnumerable<Color>>(AddToLoaded(() => UnitOfWork.CurrentSession.QueryOver<Color>().TransformUsing(Transformers.DistinctRootEntity).List().AsEnumerable()));
    }

    /// <summary>
    /// Adds a factory invocation to the loaded objects list to avoid a second materialization.
    /// </summary>
    /// <typeparam name="R">The return type of this factory.</typeparam>
    /// <param name="func">The actual function.</param>
    /// <returns>Returns the function itself.</returns>
    private Func<R> AddToLoaded<R>(Func<R> func)
    {
      // The wrapper runs inside the Lazy factory, so tracking happens once per field on first
      // access; a factory that throws adds nothing and Lazy caches that exception for later reads.
      return new Func<R>(() =>
      {
        var result = func();

        // A query that returns a collection is tracked item by item so each entity can be evicted
        // on its own; a single non-null result is added as one entry, and a null one from
        // SingleOrDefault is skipped.
        if (result is IEnumerable)
          loadedEntities.AddRange((result as IEnumerable).Cast<Object>());
        else if (result != null)
          loadedEntities.Add(result);

        return result;
      });
    }

    #region IDisposable Members

    /// <summary>
    /// Evict from the ORM the objects that was been loaded.
    /// </summary>
    public void Dispose()
    {
      // Eviction goes through the session current at dispose time, so this must run while the same
      // unit of work that loaded the entities is still open; entities never accessed were never
      // loaded and are not touched.
      foreach (var item in loadedEntities)
        UnitOfWork.CurrentSession.Evict(item);

      // Clearing makes a second Dispose a no-op, but the Lazy fields keep their cached values, so
      // properties read after disposal return detached entities without querying again.
      loadedEntities.Clear();
    }

    #endregion IDisposable Members

    #region Fields

    /// <summary>
    /// Each Lazy field loads its data on first property access, so an import that never reads a
    /// collection never queries for it.
    /// </summary>
    private readonly Lazy<Warehouse> defaultWarehouse;
    private readonly Lazy<IEnumerable<Workplace>> workplaces;
    private readonly Lazy<UserProfile> defaultUserProfile;
    private readonly Lazy<IEnumerable<Family>> families;
    private readonly Lazy<IEnumerable<Vat>> vats;
    private readonly Lazy<IEnumerable<SaleCenter>> saleCenters;
    private readonly Lazy<IEnumerable<Supplier>> suppliers;
    private readonly Lazy<IEnumerable<PriceList>> priceLists;
    private readonly Lazy<IEnumerable<PreparationType>> preparationTypes;
    private readonly Lazy<IEnumerable<CustomerType>> customerTypes;
    private readonly Lazy<IEnumerable<PreparationOrder>> preparationOrders;
    private readonly Lazy<IEnumerable<PosGroup>> posGroups;
    private readonly Lazy<IEnumerable<User>> users;
    private readonly Lazy<IEnumerable<PosBase>> posList;
    private readonly Lazy<IEnumerable<PaymentMethod>> paymentMethods;
    private readonly Lazy<IEnumerable<Serie>> series;
    private readonly Lazy<IEnumerable<Offer>> offers;
    private readonly Lazy<IEnumerable<Warehouse>> warehouses;
    private readonly Lazy<IEnumerable<SystemOfMeasurement>> systemsOfMeasurement;
    private readonly Lazy<IEnumerable<UnitOfMeasurement>> units;
    private readonly Lazy<IEnumerable<Size>> sizes;
    private readonly Lazy<IEnumerable<Color>> colors;
    /// <summary>
    /// Holds every entity materialized through AddToLoaded; the same entity can be listed twice
    /// when two queries return it, such as a warehouse loaded both as default and in the full list.
    /// </summary>
    private readonly List<object> loadedEntities = new List<object>();

    #endregion Fields

    #region Properties

    /// <summary>
    /// Gets default Warehouse.
    /// </summary>
    public Warehouse DefaultWarehouse { get { return defaultWarehouse.Value; } }

    /// <summary>
    /// Gets the default unit of measurement.
    /// </summary>
    public UnitOfMeasurement DefaultUnitOfMeasurement
    {
      get
      {
        // The first system of measurement returned by the query is taken as the default, so with
        // several systems the choice depends on database order.
        var systemOfMeasurement = systemsOfMeasurement.Value.FirstOrDefault();
        // An empty table stops the import with a localized message instead of a null reference
        // later on.
        if (systemOfMeasurement == null)
          throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_IMPORT_DATA_BECAUSE_THERE_ARE_NOT_ANY_SYSTEM_OF_MEASUREMENT));
        // The base unit is read from the loaded system and is not itself added to the tracked
        // entities.
        return systemOfMeasurement.BaseUnit;
      }
    }

    /// <summary>
    /// Gets workplaces.
    /// </summary>
    public IEnumerable<Workplace> Workplaces { get { return workplaces.Value; } }

    /// <summary>
    /// Gets system administrator profile.
    /// </summary>
    public UserProfile DefaultUserProfile { get { return defaultUserProfile.Value; } }

    /// <summary>
    /// Obtains PaymentMethod collection.
    /// </summary>
    public IEnumerable<PaymentMethod> PaymentMethods { get { return paymentMethods.Value; } }

    /// <summary>
    /// Obtains Family collection.
    /// </summary>
    public IEnumerable<Family> Families { get { return families.Value; } }
    
    /// <summary>
    /// Obtains Vat collection.
    /// </summary>
    public IEnumerable<Vat> Vats { get { return vats.Value;} }

    /// <summary>
    /// Obtains Serie collection.
    /// </summary>
    public IEnumerable<Serie> Series { get { return series.Value; } }

    /// <summary>
    /// Obtains User collection.
    /// </summary>
    public IEnumerable<User> Users { get { return users.Value; } }

    /// <summary>
    /// Obtains PosBase collection
    /// </summary>
    public IEnumerable<PosBase> PosList { get { return posList.Value; } }

    /// <summary>
    /// Obtains SaleCenter collection.
    /// </summary>
    public IEnumerable<SaleCenter> SaleCenters { get { return saleCenters.Value; } }

    /// <summary>
    /// Obtains PriceList collection.
    /// </summary>
    public IEnumerable<PriceList> PriceLists { get { return priceLists.Value; } }

    /// <summary>
    /// Obtains PreparationType collection.
    /// </summary>
    public IEnumerable<PreparationType> PreparationTypes { get { return preparationTypes.Value; } }

    /// <summary>
    /// Obtains PreparationOrder collection.
    /// </summary>
    public IEnumerable<PreparationOrder> PreparationOrders { get { return preparationOrders.Value; } }

    /// <summary>
    /// Obtains PosGroup collection.
    /// </summary>
    public IEnumerable<PosGroup> PosGroups { get { return posGroups.Value; } }
    
    /// <summary>
    /// Obtains Offer collection. 
    /// </summary>
    public IEnumerable<Offer> Offers { get { return offers.Value; } }

    /// <summary>
    /// Obtains Warehouse collection.
    /// </summary>
    public IEnumerable<Warehouse> Warehouses { get { return warehouses.Value; } }

    /// <summary>
    /// Obtains Supplier collection.
    /// </summary>
    public IEnumerable<Supplier> Suppliers { get { return suppliers.Value; } }

    /// <summary>
    /// Obtains UnitOfMeasure collection.
    /// </summary>
    public IEnumerable<UnitOfMeasurement> Units { get { return units.Value; } }

    /// <summary>
    /// Obtains the CustomerType collection.
    /// </summary>
    public IEnumerable<CustomerType> CustomerTypes { get { return customerTypes.Value; } }

    /// <summary>
    /// Obtains the Size collection.
    /// </summary>
    public IEnumerable<Size> Sizes { get { return sizes.Value; } }

    /// <summary>
    /// Obtains the Color collection.
    /// </summary>
    public IEnumerable<Color> Colors { get { return colors.Value; } }

    #endregion
  }
}
