using System;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Catalogue {
  
  ///<summary>Entidad alérgeno del catálogo</summary>
  public class Allergen : Entity<Allergen> {

    ///<summary> Constructor Alergeno </summary>
    public Allergen() : this(String.Empty, Guid.Empty) {
    }

    ///<summary> Constructor Alergeno </summary>
    public Allergen(string name, Guid imageId) {
      // The parameterless constructor passes an empty name and Guid.Empty, so a default allergen
      // has neither a name nor an image reference.
      Name = name;
      ImageId = imageId;
    }

    /// <summary>Nombre del alérgeno</summary>
    public String Name { get; set; }

    /// <summary>Identificador de la imagen del alérgeno</summary>
    public virtual Guid ImageId { get; set; }

    public override String ToString() {
      return $"Alérgeno/{Id}: {Name}";
    }
  }
} 
