/*
 * Builds action buttons from two sources and reports which ones apply to a POS type and
 * visibility. Standard buttons are the concrete ActionButton subclasses found by reflection in
 * that class's assembly, keyed by the Id in their ActionButtonAttribute. Custom buttons come from
 * ActionButtonDefinitionDTO entries, each wrapped in a CustomActionButton. The module list, the
 * custom definitions and the type map are each built lazily on first use, and building the type
 * map reads the module list. A lookup by id tries standard types first, then custom definitions,
 * and otherwise returns a NullButton.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.ApplicationCore.UI.Actions;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Extensions;
using System.Reflection;

namespace CALVILIO.POS.ApplicationCore.Services.Impl
{
    public class ActionButtonFactory : IActionButtonFactory
    {
        private readonly Lazy<string[]> allModules;
        private readonly Lazy<ActionButtonDefinitionDTO[]> customButtons;
        /// <summary>
        /// Maps each action id to its button type. The map is built once per factory, so the module
        /// list in force at that moment decides the types for the life of this instance.
        /// </summary>
        private readonly Lazy<IDictionary<Guid, Type>> allActionButtonTypes;

        /// <summary>
        /// Each delegate is wrapped in a Lazy, so it runs at most once, on the first call that
        /// needs its data.
        /// </summary>
        internal ActionButtonFactory(Func<string[]> getAllModules, Func<ActionButtonDefinitionDTO[]> getCustomButtons)
        {
            allModules = new Lazy<string[]>(getAllModules);
            customButtons = new Lazy<ActionButtonDefinitionDTO[]>(getCustomButtons);
            // ToDictionary throws if two qualifying types declare the same Id. CustomActionButton
            // is excluded because its instances are built from definitions rather than discovered
            // by type.
            allActionButtonTypes = new Lazy<IDictionary<Guid, Type>>(
                () => typeof(ActionButton).Assembly
                .GetTypes()
                .Where(t =>
                {
                    return t.IsConcreteType() &&
                        typeof(ActionButton).IsAssignableFrom(t) &&
                        t.IsAvailable() &&
                        t != typeof(CustomActionButton) &&
                        IsRequiredModuleEnabled(t);
                })
                .ToDictionary(
                    GetActionId,
                    x => x));
        }

        public static ActionButtonFactory CreateFactory(string[] enabledModules, ActionButtonDefinitionDTO[] customButtons)
        {
            return new ActionButtonFactory(() => enabledModules, () => customButtons);
        }

        /// <summary>
        /// Sorts by display text across both sources, so standard and custom buttons end up
        /// interleaved.
        /// </summary>
        public ActionButton[] CreateAll(PosType posType, ActionButtonVisibility visibility)
        {
            var allButtons = CreateAllStandardButtons(posType, visibility)
                .Concat(CreateAllCustomButtons(posType, visibility))
                .OrderBy(t => t.Text);
            return allButtons.ToArray();
        }

        /// <summary>
        /// Each call builds new CustomActionButton instances, one for each definition that lists
        /// both the POS type and the visibility.
        /// </summary>
        private IEnumerable<ActionButton> CreateAllCustomButtons(PosType posType, ActionButtonVisibility visibility)
        {
            return customButtons.Value
                .Where(x => x.PosTypes.Contains(posType))
                .Where(x => x.Visibility.Contains(visibility))
                .Select(def => new CustomActionButton(def))
                .ToArray();
        }

        /// <summary>
        /// Every standard type is instantiated before filtering, so each one needs a public
        /// parameterless constructor.
        /// </summary>
        private IEnumerable<ActionButton> CreateAllStandardButtons(PosType posType, ActionButtonVisibility visibility)
        {
            return GetStandardButtonTypes()
                .Select(Activator.CreateInstance)
                .Cast<ActionButton>()
                .Where(x => ActionButton.IsConfigurable(x.GetType(), posType, visibility));
        }

        private IEnumerable<Type> GetStandardButtonTypes()
        {
            return this.allActionButtonTypes.Value.Values;
        }

        /// <summary>
        /// Create checks neither POS type nor visibility. A standard id shadows a custom definition
        /// with the same id, and SingleOrDefault throws if two custom definitions share an id.
        /// </summary>
        public ActionButton Create(Guid actionId)
        {
            if (allActionButtonTypes.Value.ContainsKey(actionId))
            {
                return (ActionButton)Activator.CreateInstance(allActionButtonTypes.Value[actionId])!;
            }

            var buttonDef = customButtons.Value.SingleOrDefault(def => def.ActionId == actionId);
            if (buttonDef != null)
            {
                return new CustomActionButton(buttonDef);
            }

            return new NullButton();
        }

        /// <summary>
        /// Unlike CreateAll, this does not filter custom ids by POS type or visibility, so every
        /// custom definition's id is included.
        /// </summary>
        public IEnumerable<Guid> GetAllIds(PosType posType, ActionButtonVisibility visibility)
        {
            var buttons = GetStandardButtonsIds(posType, visibility).Concat(GetCustomButtomsIds());
            return buttons.ToArray();
        }

        private IEnumerable<Guid> GetCustomButtomsIds()
        {
            return this.customButtons.Value.Select(x => x.ActionId);
        }

        private IEnumerable<Guid> GetStandardButtonsIds(PosType posType, ActionButtonVisibility visibility)
        {
            return GetStandardButtonTypes()
                .Where(x => ActionButton.IsConfigurable(x, posType, visibility))
                .Select(GetActionId);
        }

        private Guid GetActionId(Type actionType)
        {
            return actionType.GetAttribute<ActionButtonAttribute>().Id;
        }

        /// <summary>
        /// Rebuilds the whole id list on every call.
        /// </summary>
        public bool IsButtonEnabled(PosType posType, ActionButtonVisibility visibility, Guid actionId)
        {
            return this.GetAllIds(posType, visibility).Contains(actionId);
        }
        
        /// <summary>
        /// A null or empty Module means the button needs no module. Otherwise the name must exactly
        /// equal an enabled module: a button marked "Delivery" is kept only when "Delivery" is in
        /// the list.
        /// </summary>
        private bool IsRequiredModuleEnabled(Type actionType)
        {
            var attr = actionType.GetAttribute<ActionButtonAttribute>();
            return string.IsNullOrEmpty(attr.Module) || this.allModules.Value.Any(module => module == attr.Module);
        }
    }
}
