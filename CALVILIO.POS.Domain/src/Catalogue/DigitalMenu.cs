/*
 * Holds the configuration of a digital menu: texts, colours, a header image, a main price list
 * with two optional extra ones, a suggested category, display flags and the list of categories
 * shown. The parameterless constructor gives every member a default and creates fresh GlobalId and
 * Token values, and the other constructors chain to it. The optional references are stored as null
 * but read back as the PriceList.Null or Category.Null sentinels, so their getters do not return
 * null.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Restaurant;
using System.Linq;
using System.Collections.Generic;

namespace CALVILIO.POS.Domain.Catalogue {
  using System.Drawing;
  using CALVILIO.Common;
  using CALVILIO.Common.Extensions;

  public class DigitalMenu : Entity<DigitalMenu> {
    private readonly IList<Category> categories;

    private string ownerMachineId;

    private Domain.Restaurant.PriceList additionalPriceList1;

    private Domain.Restaurant.PriceList additionalPriceList2;

    private Category suggestedCategory;

    /// <summary>
    /// Accent colour given to Color by the parameterless constructor; BackColor defaults to white
    /// instead.
    /// </summary>
    public static readonly System.Drawing.Color DEFAULT_COLOR = System.Drawing.Color.FromArgb(108, 201, 199);

    public DigitalMenu() {
      Name = string.Empty;
      Description = string.Empty;
      FooterText = string.Empty;
      HeaderImage = new byte[0];
      this.categories = new List<Category>();
      // An empty PriceList is created so a freshly built menu has one; the full constructor
      // replaces it with the one passed in.
      PriceList = new Domain.Restaurant.PriceList();
      Color = DEFAULT_COLOR;
      BackColor = System.Drawing.Color.White;
      // GlobalId and Token each get their own newly created id; Token has a protected setter, so
      // after construction only subclasses can change it.
      GlobalId = CALVILIO.POS.Common.GlobalId.Create();
      Token = CALVILIO.POS.Common.GlobalId.Create();
      // These go through the setters, which store null; the getters then return PriceList.Null.
      AdditionalPriceList1 = null;
      AdditionalPriceList2 = null;
      ShowAddins = true;
      ShowAllergens = true;
      PaymentConfirmationText = string.Empty;
      // The setter turns Category.Null into a null field, and the getter turns it back into
      // Category.Null.
      SuggestedCategory = Catalogue.Category.Null;
      SuggestedCategoryInfoText = string.Empty;
      TermsAndConditions = string.Empty;
      CSSContent = string.Empty;
      this.ownerMachineId = string.Empty;
      ISOCode = string.Empty;
    }

    /// <summary>
    /// Chains to the parameterless constructor for all defaults, then replaces only the owner
    /// machine id.
    /// </summary>
    public DigitalMenu(string ownerMachineId) : this() {
      this.ownerMachineId = ownerMachineId;
    }

    /// <summary>
    /// Both chained constructors run first, so defaults are already set when the checks below run;
    /// footerText is not checked and is stored as given.
    /// </summary>
    public DigitalMenu(string name, string description, string footerText, System.Drawing.Color color, System.Drawing.Color backColor, byte[] headerImage, Restaurant.PriceList priceList, string ownerMachineId) : this(ownerMachineId) {
      Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser nulo o vacío");
      Check.Require(description != null, "La descripción no puede ser nula");
      Check.Require(headerImage != null, "La imagen de cabecera no puede ser nula");
      Check.Require(priceList != null, "La lista de precios no puede ser nula");
      Name = name;
      Description = description;
      FooterText = footerText;
      HeaderImage = headerImage;
      PriceList = priceList;
      Color = color;
      BackColor = backColor;
    }

    public virtual string GlobalId { get; set; }

    public virtual string Token { get; protected set; }

    public virtual string Name { get; set; }

    public virtual System.Drawing.Color Color { get; set; }

    public virtual System.Drawing.Color BackColor { get; set; }

    public virtual string Description { get; set; }

    public virtual string FooterText { get; set; }

    public virtual byte[] HeaderImage { get; set; }

    public virtual Restaurant.PriceList PriceList { get; set; }

    public virtual bool ShowAddins { get; set; }

    public virtual bool ShowAllergens { get; set; }

    public virtual string SuggestedCategoryInfoText { get; set; }

    public virtual string PaymentConfirmationText { get; set; }

    public virtual string TermsAndConditions { get; set; }

    public virtual string CSSContent { get; set; }

    public virtual string ISOCode { get; set; }

    /// <summary>
    /// Read-only here; it changes only through the constructors or SetOwnerMachineId.
    /// </summary>
    public virtual string OwnerMachineId {
      get => ownerMachineId;
    }

    /// <summary>
    /// The setter maps PriceList.Null to a null field and the getter maps null back, so assigning
    /// PriceList.Null and then reading returns PriceList.Null.
    /// </summary>
    public virtual Domain.Restaurant.PriceList AdditionalPriceList1 {
      get => additionalPriceList1 ?? Domain.Restaurant.PriceList.Null;
      set {
        this.additionalPriceList1 = ReferenceEquals(value, Domain.Restaurant.PriceList.Null) ? null : value;
      }
    }

    public virtual Domain.Restaurant.PriceList AdditionalPriceList2 {
      get => additionalPriceList2 ?? Domain.Restaurant.PriceList.Null;
      set {
        this.additionalPriceList2 = ReferenceEquals(value, Domain.Restaurant.PriceList.Null) ? null : value;
      }
    }

    /// <summary>
    /// Same sentinel mapping as the additional price lists, with Category.Null.
    /// </summary>
    public virtual Category SuggestedCategory {
      get => suggestedCategory ?? Category.Null;
      set {
        this.suggestedCategory = ReferenceEquals(value, Category.Null) ? null : value;
      }
    }

    /// <summary>
    /// Returns a new array each call, so changing it does not change the menu; SetCategories
    /// replaces the list.
    /// </summary>
    public virtual Category[] Categories => this.categories.ToArray();

    public virtual void SetOwnerMachineId(string ownerMachineId) {
      this.ownerMachineId = ownerMachineId;
    }

    /// <summary>
    /// Clears and refills the list, keeping the incoming order and any duplicates; an empty
    /// sequence leaves the menu with no categories.
    /// </summary>
    public virtual void SetCategories(IEnumerable<Category> newCategories) {
      this.categories.Clear();
      newCategories.Each(x => {
        this.categories.Add(x);
        return;
      });
    }

    public override string ToString() {
      return $"Carta Digital/{Id}: {Name}";
    }
  }
}
