/*
 * Models a group of add-in sale formats offered with a product, with a min/max selection range, a
 * preparation mode, a display style and an addition mode. The add-ins live in a private mutable
 * list. The constructor copies the input into it, and SetAddins replaces it wholesale after
 * validation. GetAddins prunes entries that no longer pass IsValidAddin before returning them. The
 * setters return the same instance so calls can be chained.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class AddinRole : Entity<AddinRole>
    {
        private string name;
        private Style style;
        private int min;
        private int max;
        private UsePreparationType usePreparationType;
        private readonly IList<SaleFormat> addins;
        private AddinRoleAdditionMode additionMode;

        /// <summary>
        /// This parameterless private constructor seeds an empty add-in list and the
        /// ChooseDifferentAddinPerUnit mode. The other fields keep their defaults: name null, and
        /// min and max 0.
        /// </summary>
        private AddinRole()
        {
            additionMode = AddinRoleAdditionMode.ChooseDifferentAddinPerUnit;
            addins = new List<SaleFormat>();
        }

        /// <summary>
        /// Unlike SetAddins and Range, it only checks that the sequence is non-null and non-empty.
        /// It copies the sequence into a new list, so later changes to the caller's sequence do not
        /// reach this role.
        /// </summary>
        public AddinRole(string name, int min, int max, UsePreparationType usePreparationType, Style style, IEnumerable<SaleFormat> addins, AddinRoleAdditionMode additionMode)
        {
            Check.Require(addins != null, "La lista de añadidos no puede ser nula");
            Check.Require(addins.Any(), "No puede haber un grupo sin ningún añadido");
            this.name = name;
            this.min = min;
            this.max = max;
            this.usePreparationType = usePreparationType;
            this.style = style;
            this.addins = new List<SaleFormat>(addins);
            this.additionMode = additionMode;
        }

        public AddinRole SetName(string name)
        {
            this.name = name;
            return this;
        }

        /// <summary>
        /// Rewrites the stored list in place so that it keeps only the entries passing
        /// IsValidAddin, then returns the live list. For example, three formats where one has since
        /// been deleted leave two stored and two returned. Because of the pruning, calling this
        /// getter changes the entity's state.
        /// </summary>
        public virtual IEnumerable<SaleFormat> GetAddins()
        {
            var addinsToBeKept = addins.Where(IsValidAddin).ToList();
            addins.Clear();
            addinsToBeKept.Each(x => addins.Add(x));
            return addins.AsEnumerable();
        }

        public virtual AddinRole SetAddins(params SaleFormat[] newValues) //Nos exponemos con la colección materializada para controlar los addins borrados
        {
            Check.Require(newValues != null, "La lista de nuevos valores no puede ser nula");
            Check.Require(newValues.All(IsValidAddin), "Hay addins que no son válidos");
            // Uniqueness is judged by Product.Id. Two formats of the same product, such as two
            // sizes, are rejected even though they are different formats.
            Check.Require(!newValues.GroupBy(x => x.Product.Id).Any(x => x.Count() > 1), "No se pueden establecer como añadidos dos formatos de venta de un mismo producto");
            Check.Require(newValues.Any(), "No se puede dejar el grupo sin añadidos");
            // The list is cleared only after every check has passed, so a rejected call leaves the
            // previous add-ins intact.
            addins.Clear();
            newValues.Each(x => addins.Add(x));
            return this;
        }

        /// <summary>
        /// An add-in is usable only when the format exists, is flagged SaleableAsAddin and is not
        /// logically deleted. Both GetAddins and SetAddins rely on this test.
        /// </summary>
        public static bool IsValidAddin(SaleFormat format)
        {
            return format != null && format.SaleableAsAddin && !format.IsDeleted;
        }

        public virtual AddinRole UsePreparation(UsePreparationType type)
        {
            usePreparationType = type;
            return this;
        }

        /// <summary>
        /// Accepts Range(0, 0) or Range(2, 2) but rejects Range(-1, 3) and Range(3, 2). Neither
        /// value is assigned unless both checks pass.
        /// </summary>
        public virtual AddinRole Range(int min, int max)
        {
            Check.Require(min >= 0, "El valor mínimo no puede ser negativo");
            Check.Require(max >= min, "El valor máximo no puede ser menor que el mínimo");
            this.min = min;
            this.max = max;
            return this;
        }

        public virtual AddinRole SetStyle(Style style)
        {
            this.style = style;
            return this;
        }

        public virtual AddinRole SetAdditionMode(AddinRoleAdditionMode additionMode)
        {
            this.additionMode = additionMode;
            return this;
        }

        public virtual string Name
        {
            get { return name; }
        }

        public virtual Style Style
        {
            get { return style; }
        }

        public virtual int Min
        {
            get { return min; }
        }

        public virtual int Max
        {
            get { return max; }
        }

        public virtual AddinRoleAdditionMode AdditionMode
        {
            get { return additionMode; }
        }

        public virtual UsePreparationType UsePreparationType
        {
            get { return usePreparationType; }
        }

        public override string ToString()
        {
            return string.Format("Grupo de añadidos/{0}: {1}", Id, Name);
        }
    }
}
