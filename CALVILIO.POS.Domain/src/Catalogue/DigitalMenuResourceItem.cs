using System;

using CALVILIO.POS.Common;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Catalogue {

  /// <summary>Entidad Carta Digital/Recurso para guardar la traducción de un Recurso</summary>
  public class DigitalMenuResourceItem : Entity<DigitalMenuResourceItem> {
    /// <summary>Constructor</summary>
    public DigitalMenuResourceItem() {

      // Valores por defecto
      LanguageCode = string.Empty;  
      // The defaults are empty strings, but the public constructor requires a non-empty language
      // and text. The translation may be empty, but not null.
      Text = string.Empty;
      Translation = string.Empty;
    }
    
    /// <summary>Constructor</summary>
    public DigitalMenuResourceItem(String languageCode, String text, String translation) {

      // Validaciones
      Check.Require(!string.IsNullOrEmpty(languageCode), "El código de idioma no puede ser nulo o vacío");
      Check.Require(!string.IsNullOrEmpty(text), "El texto de referencia no puede ser nulo o vacío");
      Check.Require(translation != null, "La traducción no puede ser nula");

      LanguageCode = languageCode;
      Text = text;
      Translation = translation;
    }

    /// <summary>Código de idioma de la traducción</summary>
    public virtual String LanguageCode { get; set; }

    /// <summary>Texto de referencia a traducir</summary>
    public virtual String Text { get; set; }

    /// <summary>Traducción del texto de referencia</summary>
    public virtual String Translation { get; set; }

    public override String ToString() {
      return $"Recursos Carta Digital/{Id} [{LanguageCode}]: {Text} --> {Translation}"; 
    }
  }
}
