/*
 * Builds an action button at run time from an ActionButtonDefinitionDTO instead of an attribute.
 * The definition supplies the action id, POS types, caption and image. Both click paths pass the
 * whole definition to ExecuteCustomAction on their view model.
 */
using CALVILIO.Common.DBC;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Restaurant;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Boton de acción configurable
    /// </summary>
    public class CustomActionButton : ActionButton
    {
        private readonly ActionButtonDefinitionDTO definition;
        /// <summary>
        /// Loaded once in the constructor, so GetImage returns the same Image object on every call.
        /// </summary>
        private readonly Image image;

        public CustomActionButton(ActionButtonDefinitionDTO definition)
        {
            // The definition is checked for null before it is stored, which lets ActionId and
            // PosTypes read it directly.
            Check.Require(definition != null, "La definición del botón no puede ser nula");

            this.definition = definition;
            // Must run before Image is assigned below, because GetImage only returns this field.
            image = ActionButtonExtensions.LoadImage(definition);
            // Text and Image are set right away, since the definition is already known when the
            // object is built.
            Text = GetText();
            Image = GetImage();
        }

        public override Guid ActionId
        {
            get { return definition.ActionId; }
        }

        public override PosType[] PosTypes
        {
            get { return definition.PosTypes; }
        }

        protected override string GetText()
        {
            if (definition == null)
            {
                return String.Empty;
            }
            return definition.Text;
        }

        protected override Image GetImage()
        {
            return image;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ExecuteCustomAction(definition);
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.ExecuteCustomAction(definition);
        }
    }
}
