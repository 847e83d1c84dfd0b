using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Catalogue {
  /// <summary>Familia de producto</summary>
  public class Family : ProductGroup<Family>, IAssignableToPosGroups {
    private MajorGroup majorGroup;
    private Family parentFamily; 
    private int invoicePrintOrder;
    private readonly ISet<PosGroup> validPosGroups;

    /// <summary> Null Familiy </summary>
    public static readonly Family Null = new NullFamily();
    
    /// <summary> NullFamilyy </summary>
    private class NullFamily : Family {
      /// <summary>
      /// The null family sorts last on invoices (int.MaxValue) and ignores writes to Name, Style
      /// and ValidForAllPosGroups.
      /// </summary>
      public NullFamily() : base("") {}            
      public override Style Style { get => base.Style; protected internal set { } }
      public override String Name { get => String.Empty; set {} }
      public override int InvoicePrintOrder => int.MaxValue;
      public override bool ValidForAllPosGroups { get => false; set {} }
    }

    /// <summary> Constructor </summary>
    public Family() : this(String.Empty) { }
    /// <summary> Constructor </summary>
    public Family(String name) : base(name) {
      ShowInPos = true;
      ShowInMenuConfiguration = true;
      this.majorGroup = null;
      this.invoicePrintOrder = 0;
      this.validPosGroups = new HashSet<PosGroup>();
			ValidForAllPosGroups = true;
    }

    /// <summary>Familia a la que pertenece esta subfamilia</summary>
    public virtual Family ParentFamily {
      get => parentFamily ?? Family.Null;
      set {
        // Only one level of subfamilies is allowed: the parent must not have a parent of its own.
        Check.Require(value == null || value.ParentFamily == Family.Null, "No es posible crear una familia que es subfamilia de otra subfamilia.");
        parentFamily = ReferenceEquals(value, Family.Null) ? null : value;
      }
    }

    /// <summary>Tags</summary>
    public override string[] Tags => new string[0];

    /// <summary>Tipo</summary>
    public override ProductGroupType Type => ProductGroupType.Family;

    public override bool ContainsPosGroup(int posGroupId) {
      if (ValidForAllPosGroups) {
        return true;
      } else {
        return posGroupId.IsIn(ValidPosGroups.Select(x => x.Id).ToArray());
      }
    }

    /// <summary>Grupo principal o departamento al que pertenece esta familia</summary>
    public virtual MajorGroup MajorGroup {
      get => majorGroup ?? MajorGroup.Null;
      set {
        // Assigning the current value returns early, which avoids removing and re-adding this
        // family.
        if((this.MajorGroup).Equals(value)) {
          return;
        }
        // The old group is captured before the field changes. The family is then removed from the
        // old group's Families and added to the new group, keeping both sides in step.
        // MajorGroup.Null also takes part in this.
        MajorGroup oldMajorGroup = this.MajorGroup;
        majorGroup = ReferenceEquals(value, MajorGroup.Null) ? null : value;
        oldMajorGroup.Families.Remove(this);
        this.MajorGroup.AddFamily(this);
      }
    }

    /// <summary> Posgrupos válidos para esta categoría</summary>
    public virtual IEnumerable<PosGroup> ValidPosGroups => validPosGroups.AsEnumerable();

		/// <summary> Limpia que posgrupos son válidos para la categoría</summary>
		public virtual void ClearPosGroups() {
      validPosGroups.Clear();
    }

		/// <summary> Agrega posgrupos a la lista de válidos de esta categoria</summary>
		public virtual void AddPosGroups(IEnumerable<PosGroup> groups) {
      validPosGroups.AddAll(groups.ToList());
    }

		/// <summary> Indica si esta categoría es para cualquier group</summary>
		public virtual bool ValidForAllPosGroups { get; set; }

		/// <summary>Orden de impresión en la factura</summary>
		public virtual int InvoicePrintOrder {
			get => invoicePrintOrder;
			set {
				Check.Require(value >= 0, "El orden de impresión en factura no puede ser negativo");
				invoicePrintOrder = value;
			}
		}
    /// <summary>Representación en texto</summary>
    public override string ToString() {
      return $"Familia/{Id}: {Name}";
    }
  }

  public static class AssignableToPosGroupsExtensions {
    /// <summary> Asegura que el usuario puede manejar el documento que indica el parámetro de manera unívoca</summary>
    public static void AssertCanHandle(this User user, params IAssignableToPosGroups[] entities) {
      // Every entity must share a POS group with the user. Otherwise a SecurityException lists all
      // the failing entities. An empty argument list always passes.
      IEnumerable<IAssignableToPosGroups> entitiesThatCantBeHandled = entities.Where(x => !user.HasACommonPosGroupWith(x));
      if (entitiesThatCantBeHandled.Any()) {
        throw new System.Security.SecurityException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_INVALID_DOCUMENT_FOR_CURRENT_USER, user.Name, string.Join(",", entitiesThatCantBeHandled.Select(x => x.ToString()).ToArray())));
      }
    }

    /// <summary> Asegura que el usuario puede manejar el documento que indica el parámetro de manera unívoca</summary>
    public static void AssertCanHandleAny(this User user, params IAssignableToPosGroups[] entities) {
      // Passes if at least one entity shares a group. An empty argument list always throws.
      bool atLeastOneCanBeHandled = entities.Any(x => user.HasACommonPosGroupWith(x));
      if (!atLeastOneCanBeHandled) {
        throw new System.Security.SecurityException(Common.Localization.Localize.Text(Common.Localization.Res.Msg.MSG_INVALID_DOCUMENT_FOR_CURRENT_USER_BECAUSE_THERE_ARE_NO_COMMON_GROUPS, user.Name));
      }
    }

    /// <summary> Indica si este elemento es válido para el posgrupo indicado </summary>
    public static bool IsValidForPosGroup(this IAssignableToPosGroups source, int posGroupId) {
      return IsValidForPosGroup(source.ValidForAllPosGroups, source.ValidPosGroups.Select(x => x.Id), posGroupId);
    }
    
    /// <summary> Indica si este elemento es válido para el posgrupo indicado </summary>
    public static bool IsValidForPosGroup(this bool validForAll, IEnumerable<int> validPosGroups, int posGroupId) {
      return validForAll || validPosGroups.Contains(posGroupId);
    }

		/// <summary> Indica si los posgrupos del elemento de origen son un subconjunto de los grupos del de destino </summary>
		public static bool PosGroupsAreASubsetOf(this IAssignableToPosGroups left, IAssignableToPosGroups right) {
			return IsPosGroupSubset(left.ValidForAllPosGroups, left.ValidPosGroups.Select(x => x.Id), right.ValidForAllPosGroups, right.ValidPosGroups.Select(x => x.Id));
		}

		/// <summary> Indica si los posgrupos del elemento de origen son un subconjunto de los grupos del de destino </summary>
		public static bool IsPosGroupSubset(this bool leftValidForAll, IEnumerable<int> leftPosGroups, bool rightValidForAll, IEnumerable<int> rightPosGroups) {
			// Valid-for-all on the left is only a subset when the right is also valid for all.
			if (leftValidForAll && rightValidForAll) {
				return true;
			} else if (leftValidForAll && !rightValidForAll) {
				return false;
			} else {
				// When the left has an explicit list, any right side marked valid for all contains
				// it.
				return rightValidForAll || leftPosGroups.IsASubsetOf(rightPosGroups);
			}
		}

    /// <summary> Indica si el elemento de origen comparte al menos un posgrupo con el elemento destino </summary>
    public static bool HasACommonPosGroupWith(this IAssignableToPosGroups source, IAssignableToPosGroups target) {
      // If either side is valid for all groups, they share a group. Otherwise the explicit sets
      // must intersect, so two empty sets share nothing.
      if (target.ValidForAllPosGroups) {
        return true;
      } else {
        return source.ValidForAllPosGroups || target.ValidPosGroups.Intersect(source.ValidPosGroups).Any();
      }
    }
  }
}
