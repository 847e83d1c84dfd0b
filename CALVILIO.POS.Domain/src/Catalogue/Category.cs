using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Catalogue {
  /// <summary>Categoría de producto</summary>
  public class Category : ProductGroup<Category>, IAssignableToPosGroups, IDigitalMenuItem, IWithIdentity {
		/// <summary>
		/// A null field means "no parent"; the getter turns it into Category.Null, so callers never
		/// see null.
		/// </summary>
		private Category parentCategory;
		private readonly ISet<PosGroup> validPosGroups;
		private readonly ISet<SaleCenter> validSaleCenters;
		private readonly ISet<string> tags;
		private IList<Schedule> schedules;
		
		/// <summary>Null Patern</summary>
    public static readonly Category Null = new NullCategory();

    /// <summary> NullCategory </summary>
    private class NullCategory : Category {
      /// <summary>
      /// The null object has an empty name, is not valid for all POS groups, and ignores writes to
      /// Name, Style and ValidForAllPosGroups.
      /// </summary>
      public NullCategory() : base("") {}
      public override Style Style { get => base.Style; protected internal set { } }
      public override String Name { get => String.Empty; set {} }
      public override bool ValidForAllPosGroups { get => false; set {} }
    }
    
    /// <summary> Constructor </summary>
    public Category() : this(String.Empty) {}
    /// <summary> Constructor </summary>
    public Category(String name) : base(name) {
      ShowInPos = true;
      ShowInMenuConfiguration = true;
      this.validPosGroups = new HashSet<PosGroup>();
      this.validSaleCenters = new HashSet<SaleCenter>();
      this.tags = new HashSet<string>();
			// New categories start valid for every POS group and sale center; the explicit sets
			// are only consulted once these flags are cleared.
			ValidForAllPosGroups = true;
			ValidForAllSaleCenters = true;
      this.schedules = new List<Schedule>();
    }

    /// <summary>Categoría a la que pertenece esta subcategoría</summary>
		public virtual Category ParentCategory {
			get => parentCategory ?? Category.Null;
			set {
				// Only one level of nesting is allowed: the new parent must have no parent itself.
				// Null is accepted and clears the parent.
				Check.Require(value == null || value.ParentCategory == Category.Null, "No es posible crear una categoría que es subcategoría de otra subcategoría.");
				// Category.Null is stored as null, so the persisted parent is never the shared
				// null instance.
				parentCategory = ReferenceEquals(value, Category.Null) ? null : value;
			}
		}
		public override ProductGroupType Type => ProductGroupType.Category;

    public override bool ContainsPosGroup(int posGroupId) {
      // When the category is valid for all groups, the explicit group set is ignored, even if it
      // is empty.
      if (ValidForAllPosGroups) {
        return true;
      } else {
        return posGroupId.IsIn(ValidPosGroups.Select(x => x.Id).ToArray());
      }
    }

    /// <summary> Posgrupos válidos para esta categoría</summary>
    public virtual IEnumerable<PosGroup> ValidPosGroups => validPosGroups.AsEnumerable();

    /// <summary> Centros de venta válidos para esta categoría</summary>
    public virtual IEnumerable<SaleCenter> ValidSaleCenters => validSaleCenters.AsEnumerable();

    /// <summary>Horarios de la categoría fuera de los cuales no estará disponible</summary>
    public virtual IEnumerable<Schedule> Schedules => this.schedules.AsEnumerable();

    /// <summary>Asigna la lista de horarios de la categoría</summary>
    public virtual void SetSchedules(IEnumerable<Schedule> schedules) {
      Check.Require(schedules != null, "La lista de horarios no puede ser nula");
      // The list is replaced rather than merged. A null argument fails the check before anything
      // is cleared.
      this.schedules.Clear();
      schedules.Each(this.schedules.Add);
    }

    /// <summary>Tags de la categoria</summary>
    public override string[] Tags => tags.ToArray();

		/// <summary> Limpia que posgrupos son válidos para la categoría</summary>
		public virtual void ClearPosGroups() {
      validPosGroups.Clear();
    }

		/// <summary> Agrega posgrupos a la lista de válidos de esta categoria</summary>
		public virtual void AddPosGroups(IEnumerable<PosGroup> groups) {
      // Groups already present are kept once, since the backing store is a set.
      validPosGroups.AddAll(groups.ToList());
    }

		/// <summary> Limpia que centros de venta son válidos para la categoría</summary>
		public virtual void ClearSaleCenters() {
      validSaleCenters.Clear();
    }

		/// <summary> Agrega centros de venta a la lista de válidos de esta categoria</summary>
		public virtual void AddSaleCenters(IEnumerable<SaleCenter> groups) {
      validSaleCenters.AddAll(groups.ToList());
    }

    /// <summary>Asigna la lista de tags</summary>
    public virtual void SetTags(IEnumerable<string> nextTags) {
      // This replaces every existing tag. Duplicate tags collapse into one because the store is a
      // set.
      tags.Clear();
      tags.AddAll(nextTags.ToList());
    }

    /// <summary>Indica si esta categoría es para cualquier group</summary>
    public virtual bool ValidForAllPosGroups { get; set; }

    /// <summary>Indica si esta categoría es para cualquier centro de venta</summary>
    public virtual bool ValidForAllSaleCenters { get; set; }

    /// <summary>Representación en texto</summary>
    public override string ToString() {
      return $"Categoría/{Id}: {Name}";
    }
  }
}
