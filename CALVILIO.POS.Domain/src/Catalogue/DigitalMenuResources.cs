/*
 * Keeps a digital menu's translation table: a reference language code and a set of items, each
 * pairing a language code and a reference text with a translation. SetItems merges an incoming
 * batch into the set, updating translations of matching language and text pairs, adding new pairs
 * and then dropping items whose language is absent from the batch or is the reference one.
 * Translate looks up one text for one language and returns an empty string when nothing matches.
 */
namespace CALVILIO.POS.Domain.Catalogue {
  using System;
  using System.Linq;
  using System.Collections.Generic;

  using CALVILIO.POS.Common;
  using CALVILIO.POS.Common.Extensions;
  using CALVILIO.Common.DBC;

  public class DigitalMenuResources : Entity<DigitalMenuResources> {
    private string referenceLanguageCode;
    private readonly ISet<DigitalMenuResourceItem> items;

    public DigitalMenuResources() {

      // Valores por defecto
      referenceLanguageCode = string.Empty;
      this.items = new HashSet<DigitalMenuResourceItem>();
    }

    /// <summary>
    /// Chains to the parameterless constructor so the item set exists before the code is checked
    /// and stored.
    /// </summary>
    public DigitalMenuResources(String referenceLanguageCode) : this() {

      // Validaciones
      Check.Require(!string.IsNullOrEmpty(referenceLanguageCode), "El código de idioma de referencia no puede ser nulo o vacío");

      this.referenceLanguageCode = referenceLanguageCode;
    }

    /// <summary>
    /// Returns a new array, so callers cannot change the set through it.
    /// </summary>
    public virtual IEnumerable<DigitalMenuResourceItem> Items => this.items.ToArray();

    /// <summary>
    /// Each language code appears once, however many items use it.
    /// </summary>
    public virtual IEnumerable<string> GetLanguageCodes() {
      return items.Select(x => x.LanguageCode).Distinct();
    }

    public virtual String ReferenceLanguageCode {
      get => referenceLanguageCode;
      set {
        Check.Require(!string.IsNullOrEmpty(value), "El código de idioma de referencia no puede ser nulo o vacío");
        referenceLanguageCode = value;
      }
    }

    public virtual void SetItems(IEnumerable<DigitalMenuResourceItem> newItems) {
      // Actualizamos o añadimos los items que han venido nuevos
      DigitalMenuResourceItem[] currentItems = newItems.Where(newItem => !items.Any(item => newItem.LanguageCode == item.LanguageCode && newItem.Text.Equals(item.Text))).ToArray();
      // The rest of the batch matches stored items by language and exact text, and only their
      // Translation is overwritten in place; for example an incoming en/Menu/Card with a stored
      // en/Menu/List leaves one item translated as Card.
      newItems.Except(currentItems)
              .ToList()
              .ForEach(item => items.First(x => x.LanguageCode == item.LanguageCode && x.Text.Equals(item.Text)).Translation = item.Translation);
      items.AddAll(currentItems);

      // Eliminamos los items que han venido en idiomas que ya no existen en la carta digital
      IEnumerable<string> currentLanguageCodes = newItems.Select(x => x.LanguageCode).Distinct();
      // Runs after the merge, so it also removes just-added items in the reference language; an
      // empty batch leaves no language codes and removes every item.
      items.RemoveAll(items.Where(x => x.LanguageCode == ReferenceLanguageCode || !currentLanguageCodes.Contains(x.LanguageCode)).ToArray());
    }

    public virtual String Translate(String text, String langCode) {

      // Both text and language code must match exactly, with case-sensitive comparison.
      DigitalMenuResourceItem item = items.FirstOrDefault(x => x.Text == text && x.LanguageCode == langCode);
      if (item == null) return String.Empty;

      return item.Translation;
    }

    public override String ToString() {
      return $"Recursos Carta Digital/{Id}";
    }
  }
}
