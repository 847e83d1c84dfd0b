/*
 * Describes one action button: the action's Guid, its label, light and dark images as Base64 text,
 * and arrays of POS types and visibility values.
 */
using System;
using PosCommonRestaurant = CALVILIO.POS.Common.Restaurant;
using PosCommonDisplay = CALVILIO.POS.Common.Display;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class ActionButtonDefinitionDTO       
    {
        public ActionButtonDefinitionDTO()
        {
            ActionId = Guid.Empty;
			Text = string.Empty;
            LightImageAsBase64 = string.Empty;
            DarkImageAsBase64 = string.Empty;
            // ActionId starts at Guid.Empty and every string and array starts empty, so a fresh
            // instance has no null members.
            PosTypes = new PosCommonRestaurant.PosType[] { };            
            Visibility = new PosCommonDisplay.ActionButtonVisibility[] { };
        }

        public Guid ActionId { get; set; }
        public string Text { get; set; }
        public string LightImageAsBase64 { get; set; }
        public string DarkImageAsBase64 { get; set; }
        public PosCommonRestaurant.PosType[] PosTypes { get; set; }        
        public PosCommonDisplay.ActionButtonVisibility[] Visibility { get; set; }                
    }
}
