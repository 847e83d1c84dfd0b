using System;

using CALVILIO.POS.Common;
using CALVILIO.Common;
using CALVILIO.Common.DBC;


namespace CALVILIO.POS.Domain.Catalogue {

  /// <summary>Entidad Carta Digital/Elemento para guardar información extra en formato texto de categorías, familias o productos</summary>
  public class DigitalMenuItemTextualInfo : Entity<DigitalMenuItemTextualInfo> {
    /// <summary>Constructor</summary>
    public DigitalMenuItemTextualInfo() {
    }
    
    /// <summary>Constructor</summary>
    public DigitalMenuItemTextualInfo(IDigitalMenuItem item, string name, string text) {
      // The name or the text may be empty, but not both. Both must be non-null.
      Check.Require(item != null, "El item no puede ser nulo");
      Check.Require(text != null, "El texto no puede ser nulo");
      Check.Require(name != null, "El nombre no puede ser nulo");
      Check.Require((!string.IsNullOrEmpty(name)) || (!string.IsNullOrEmpty(text)), "name o text no pueden ser vacío");

      Item = item;
      Name = name;
      Text = text;
    }

    /// <summary>Clave de la información extra</summary>
    public virtual string Name { get; set; }

    /// <summary>Texto</summary>
    public virtual string Text { get; set; }
    
    /// <summary>Item al que pertenece la información extra</summary>
    public virtual IDigitalMenuItem Item { get; set; }

    public override String ToString() {
      return $"Información extra de Elemento de Carta Digital/{Id}: {Name} para {Item}";
    }
  }
}
