/*
 * Models a named, prioritized alert colour as a logically deletable entity holding a
 * System.Drawing.Color value. The public constructor and the Name and Priority setters require a
 * non-empty name and a non-negative priority. A shared Null instance stands for a missing colour,
 * reporting Id 0, an empty name and white.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Catalogue {
  using System;
  using System.Drawing;
  
  ///<summary>Entidad color de alerta de candidad de disparo de productos servidos</summary>
  public class Color : LogicalDeletionEntity<Color> {
    private String name;
    private Int32 priority;
    private System.Drawing.Color value;

    /// <summary>
    /// Single shared instance used wherever a colour is absent.
    /// </summary>
    public static readonly Color Null = new NullColor();

    /// <summary>
    /// Id, Name and Value getters are overridden to fixed results (0, empty, white), whatever the
    /// backing fields hold.
    /// </summary>
    private class NullColor : Color {
      public override int Id => 0;

      public override String Name { 
        get => ""; 
        set {}
      }


      public override System.Drawing.Color Value => System.Drawing.Color.White;
    }
    
    /// <summary>
    /// Skips the checks and gives an empty name, priority 0 and white; being protected, it is
    /// callable only from subclasses such as NullColor.
    /// </summary>
    protected Color() {
      name = string.Empty;
      priority = 0;
      value = System.Drawing.Color.White;
    }

    /// <summary>Constructor</summary>
    public Color(String name, Int32 priority, System.Drawing.Color value) {
      Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser vacío"); 
      Check.Require(priority >= 0, "La prioridad no puede ser negativa"); 
      this.name = name;
      this.priority = priority;
      this.value = value;
    }
    
    /// <summary> Nombre </summary>
    public virtual String Name {
      get => name; 
      set {
        // This check reads the incoming value.
        Check.Require(!string.IsNullOrEmpty(value), "El nombre no puede ser vacío");
        name = value;
      } 
    }
    
    /// <summary> Prioridad </summary>
    public virtual Int32 Priority {
      get => priority; 
      set {
        Check.Require(value >= 0, "La prioridad no puede ser negativa");
        priority = value;
      }
    }
    
    /// <summary> Color </summary>
    public virtual System.Drawing.Color Value {
      get => value; 
      // The this prefix is needed because the setter's implicit value parameter hides the field of
      // the same name.
      set => this.value = value;
    }

    public override String ToString() {
      return $"Color/{Id}: {Name}";
    }
  }
}
