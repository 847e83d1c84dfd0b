/*
 * A contact person for warehouses, holding a name, telephone, email, address and the ids of the
 * warehouses it is linked to. The constructors and every setter keep the name, telephone, email
 * and address non-null, and they require each warehouse id to be positive before storing it. The
 * ids live in a private set and are only handed out as a fresh array, so callers can change them
 * only through the WarehouseIds setter.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Warehouse
{

  /// <summary>
  /// Las personas de contacto del almacén
  /// </summary>
  public class ContactPerson : CALVILIO.POS.Common.Entity<ContactPerson>
  {
    #region Campos
    private string name;
    private string telephone;
    private string email;
    private Address address;
    /// <summary>los almacenes en los que sale esta persona</summary>
    private readonly ISet<int> warehouseIds;
 
    #endregion


    #region Constructor

    /// <summary>
    /// The parameterless form starts with empty strings, a new Address and no warehouses, so the
    /// non-null rule holds from the start.
    /// </summary>
    public ContactPerson()
    {
      name = string.Empty;
      telephone = string.Empty;
      email = string.Empty;
      address = new Address();
      warehouseIds = new HashSet<int>();
    }

    public ContactPerson(string name, string telephone, string email, Address address, int[] warehouseIds)
    {
      Check.Require(name != null, "El nombre no puede ser nulo");
      Check.Require(telephone != null, "El teléfono no puede ser nulo");
      Check.Require(email != null, "El email no puede ser nulo");
      Check.Require(address != null, "La dicrección no puede ser nula");
      // An empty array passes, because All over no elements is true; duplicate ids collapse once
      // they go into the HashSet.
      Check.Require(warehouseIds != null && warehouseIds.All(x => x > 0), "Los almacenes no pueden ser null");

      this.name = name;
      this.telephone = telephone;
      this.email = email;
      this.address = address;
      this.warehouseIds = new HashSet<int>(warehouseIds);
    }

    #endregion

    #region Propiedades

    public string Name
    {
      get { return name; }
      set 
      { 
        Check.Require(value != null, "El nombre no puede ser nulo");
        name = value; 
      }
    }

    public string Telephone
    {
      get { return telephone; }
      set 
      { 
        Check.Require(value != null, "El teléfono no puede ser nulo");
        telephone = value; 
      }
    }

    public string Email
    {
      get { return email; }
      set 
      { 
        Check.Require(value != null, "El email no puede ser nulo");
        email = value; 
      }
    }

    public Address Address
    {
      get { return address; }
      set 
      { 
        Check.Require(value != null, "La dicrección no puede ser nula");
        address = value; 
      }
    }

    public int[] WarehouseIds
    {
      // Each read returns a new array, so editing that array leaves the stored set unchanged.
      get { return warehouseIds.ToArray(); }
      set 
      {
        // Validation runs before Clear, so a rejected value leaves the previous ids in place.
        Check.Require(value != null && value.All(x => x > 0), "Los almacenes no pueden ser null");
        warehouseIds.Clear();
        
        // Refills the same readonly set instance rather than replacing it.
        warehouseIds.AddAll(value);
      }
    }

    #endregion


    #region Comportamiento

    public override string ToString()
    {
      // For example, id 7 with name Central gives "ContactPerson/7: Central".
      return string.Format("{0}/{1}: {2}", nameof(ContactPerson), Id, Name);
    }
    #endregion
  }
}
