/*
 * Describes one way a catalogue product is sold: its name, a quantity ratio against the product,
 * whether it can be sold as a main item or as an addin, its style and texts, addin roles,
 * preparation times and priority. The Base factories create the product's base format with ratio 1
 * and priority 0, and the Additional factories create further formats. Setters validate their
 * input and return the same instance so calls can be chained. Cost prices are the product's cost
 * scaled by the ratio. An extension lists the products that have at least one format saleable as
 * main.
 */
using System.Diagnostics.CodeAnalysis;
using JetBrains.Annotations;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using System;
using System.Collections.Generic;
using System.Linq;
using Res = CALVILIO.POS.Common.Localization.Res;
using CALVILIO.Common;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Catalogue
{
    public class SaleFormat : LogicalDeletionEntity<SaleFormat>, IStylable
    {
        /// <summary>
        /// Uses the product name for the name, both texts and the style, sets the format saleable
        /// as main only, and gives it no addin roles.
        /// </summary>
        public static SaleFormat Base(ProductBase product)
        {
            return Base(product, product.Name, true, false, new Style(product.Name), new AddinRole[0]);
        }

        /// <summary>
        /// Ratio 1, saleable both as main and as addin, no addin roles, caller-chosen priority.
        /// </summary>
        public static SaleFormat Additional(Product product, string name, int priority)
        {
            return Additional(product, name, 1, true, true, new Style(name), new AddinRole[0], priority);
        }

        /// <summary>
        /// Base formats always start with ratio 1 and priority 0, the values SetRatio and
        /// SetPriority later enforce for them.
        /// </summary>
        public static SaleFormat Base(ProductBase product, string name, bool saleableAsMain, bool saleableAsAddin,
            Style style, AddinRole[] addinRoles, int? preparationTimeInMinutes = null, int? overtimeAlertPreparationTimeInMinutes = null
            )
        {
            return new SaleFormat(product, name, 1,
                saleableAsMain, saleableAsAddin, style, addinRoles, true, name, name, preparationTimeInMinutes, overtimeAlertPreparationTimeInMinutes, 0);
        }

        public static SaleFormat Additional(Product product, string name, decimal ratio, bool saleableAsMain,
            bool saleableAsAddin, Style style, AddinRole[] addinRoles, int priority,
            int? preparationTimeInMinutes = null, int? overtimeAlertPreparationTimeInMinutes = null)
        {
            return new SaleFormat(product, name, ratio, saleableAsMain,
                saleableAsAddin, style, addinRoles, false, name, name, preparationTimeInMinutes, overtimeAlertPreparationTimeInMinutes, priority);
        }

        /// <summary>
        /// Creates the roles list so GetAddinRoles and SetAddinRoles never see null.
        /// </summary>
        [UsedImplicitly]
        private SaleFormat()
        {
            addinRoles = new List<AddinRole>();
        }

        private SaleFormat(ProductBase product, string name, decimal ratio, bool saleableAsMain, bool saleableAsAddin,
            Style style, AddinRole[] addinRoles, bool isBase, string documentText, string preparationText,
            int? preparationTimeInMinutes, int? preparationTimeWarningMinutes, int priority)
        {
            Check.Require(addinRoles != null, "La lista de roles de añadido no puede ser nula");
            // A warning time is allowed only together with a preparation time. Both absent, or
            // only a preparation time, also pass.
            Check.Require(preparationTimeInMinutes.HasValue || !preparationTimeWarningMinutes.HasValue, "Si hay tiempo de preaviso, debe existir tiempo de preparación");
            // The warning must be strictly below the preparation time: 10 and 8 pass, while 10 and
            // 10 fail.
            Check.Require(!preparationTimeWarningMinutes.HasValue || (preparationTimeInMinutes.GetValueOrDefault() > preparationTimeWarningMinutes.GetValueOrDefault() && preparationTimeInMinutes.HasValue && preparationTimeWarningMinutes.HasValue), "El tiempo de preparación tiene que ser mayor que el de preaviso");
            Product = product;
            Name = name;
            SaleableAsMain = saleableAsMain;
            SaleableAsAddin = saleableAsAddin;
            Ratio = ratio;
            Style = style;
            IsBase = isBase;
            // Every new format starts asking for addins, whatever the factory.
            AskForAddins = true;
            DocumentText = documentText;
            PreparationText = preparationText;
            // Copies the array into a new list, so later changes to the caller's array do not
            // reach this format.
            this.addinRoles = new List<AddinRole>(addinRoles);
            PreparationTimeInMinutes = preparationTimeInMinutes;
            PreparationTimeWarningMinutes = preparationTimeWarningMinutes;
            Priority = priority;
        }

        public ProductBase Product { get; private set; }

        public virtual string Name { get; set; }

        public virtual decimal Ratio { get; private set; }

        public virtual bool SaleableAsMain { get; private set; }

        public virtual bool SaleableAsAddin { get; private set; }

        public virtual bool AskForAddins { get; private set; }

        public virtual Style Style { get; private set; }

        public virtual bool IsBase { get; private set; }

        public virtual string DocumentText { get; private set; }

        public virtual string PreparationText { get; private set; }
        /// <summary>
        /// Returns the stored list without copying, so enumerating it later reflects any later
        /// SetAddinRoles call.
        /// </summary>
        public virtual IEnumerable<AddinRole> GetAddinRoles()
        {
            return addinRoles.AsEnumerable();
        }
        public virtual int? PreparationTimeInMinutes { get; private set; }

        public virtual int? PreparationTimeWarningMinutes { get; private set; }

        public virtual int Priority { get; private set; }

        private readonly IList<AddinRole> addinRoles;

        public SaleFormat SetName(string name)
        {
            // Trim is called before the check, so a null name throws a NullReferenceException, and
            // a whitespace-only name is rejected. An accepted name is stored untrimmed.
            Check.Require(!string.IsNullOrEmpty(name.Trim()), "El nombre no puede ser nulo o vacío");
            Name = name;
            return this;
        }

        public SaleFormat SetAddinRoles(params AddinRole[] roles)
        {
            Check.Require(roles != null, "La lista de roles no puede ser nula");

            // A role in UseSameAddinForAll mode is allowed only as the sole role and with Max at
            // most 1. For example, two roles where one uses that mode are rejected.
            if (roles.Any(x => (x.AdditionMode == AddinRoleAdditionMode.UseSameAddinForAll && (roles.Length > 1 || x.Max > 1))))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_ERROR_INVALID_ADDIN_ROLES_CONFIGURATION));
            }

            // Such a role is also rejected when it has exactly one addin and Min and Max are both
            // 1.
            if (roles.Any(x => x.AdditionMode == AddinRoleAdditionMode.UseSameAddinForAll && x.GetAddins().Count() == 1 && x.Max == 1 && x.Min == 1))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_PRODUCT_ADDIN_ROLE_ADDITIONAL_ADDIN_MODE_ONE_ADDIN_FOR_MAX_AND_MIN_IS_NOT_VALID));
            }

            // Clearing happens only after both checks pass, so a rejected call leaves the previous
            // roles in place.
            addinRoles.Clear();
            roles.Each(x => addinRoles.Add(x));

            return this;
        }

        public SaleFormat SetAskForAddins(bool askForAddins)
        {
            AskForAddins = askForAddins;

            return this;
        }

        public SaleFormat SetPreparationTime(int? preparationTimeInMinutes, int? preparationTimeWarningMinutes)
        {
            // Same rules as the constructor: the warning needs a preparation time and must be
            // strictly smaller than it.
            Check.Require(preparationTimeInMinutes.HasValue || !preparationTimeWarningMinutes.HasValue, "Si hay tiempo de preaviso, debe existir tiempo de preparación");
            Check.Require(!preparationTimeWarningMinutes.HasValue || (preparationTimeWarningMinutes.GetValueOrDefault() < preparationTimeInMinutes.GetValueOrDefault() && preparationTimeInMinutes.HasValue && preparationTimeWarningMinutes.HasValue), "El tiempo de preparación tiene que ser mayor que el de preaviso");
            PreparationTimeInMinutes = preparationTimeInMinutes;
            PreparationTimeWarningMinutes = preparationTimeWarningMinutes;
            return this;
        }

        /// <summary>
        /// Sets both flags with no check, so a format can end up saleable in neither role.
        /// </summary>
        public SaleFormat Saleable(bool asMain, bool asAddin)
        {
            SaleableAsMain = asMain;
            SaleableAsAddin = asAddin;

            return this;
        }

        public SaleFormat SetStyle(Style style)
        {
            Style = style;

            return this;
        }

        public SaleFormat SetRatio(decimal ratio)
        {
            // A base format keeps ratio 1. Every format needs a positive ratio, so 0.5 passes
            // while 0 or -1 fails.
            Check.Require(!IsBase || ratio == 1, "el ratio del formato base siempre debe ser 1");
            Check.Require(ratio > 0, "El ratio debe ser mayor que 0");

            Ratio = ratio;

            return this;
        }

        public SaleFormat SetPresentationText(string documentText, string preparationText)
        {
            // Both texts are trimmed for the check only. Null throws from Trim, and
            // whitespace-only text is rejected.
            Check.Require(!string.IsNullOrEmpty(documentText.Trim()), "El texto del documento no puede ser nulo o vacío");
            Check.Require(!string.IsNullOrEmpty(preparationText.Trim()), "El texto de preparación no puede ser nulo o vacío");

            DocumentText = documentText;
            PreparationText = preparationText;

            return this;
        }

        public SaleFormat SetPriority(int priority)
        {
            // A base format keeps priority 0. Additional formats accept any integer.
            Check.Require(!IsBase || priority == 0, "La prioridad del formato base siempre debe ser 0");

            Priority = priority;

            return this;
        }

        /// <summary>
        /// For example, a product average cost of 4.00 with ratio 0.5 gives 2.00.
        /// </summary>
        public decimal AvgCostPrice => Product.AvgCostPrice * Ratio;

        /// <summary>
        /// Takes the product's cost for the given warehouse with the removed ingredients and scales
        /// it by the ratio.
        /// </summary>
        public decimal GetCostPrice(int warehouseId, RemovedIngredient[] removedIngredients) => Product.GetCostPrice(warehouseId, removedIngredients) * Ratio;

        public override string ToString()
        {
            return $"Formato de Venta/{Id}: {Name} [{(IsBase ? "Base" : "Adicional")}]";
        }
    }

    public static class SaleFormatFilterExtensions
    {
        /// <summary>
        /// Groups by Product using its equality, keeps each product that has any format saleable as
        /// main, and yields each product once, in order of first appearance.
        /// </summary>
        public static IEnumerable<ProductBase> GetProductsSaleableAsMain(this IEnumerable<SaleFormat> saleFormats)
        {
            return saleFormats.GroupBy(sf => sf.Product)
                .Where(g => g.Any(sf => sf.SaleableAsMain))
                .Select(g => g.Key);
        }
    }
}
