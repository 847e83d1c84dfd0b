/*
 * Take-out settings of the delivery type, holding the list of delivery areas.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Delivery;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class DeliverySettings : TakeOutSettings
    {
        private readonly IList<DeliveryArea> areas;

        public DeliverySettings() {
            areas = new List<DeliveryArea>();
        }

        public override SmartMenuOrderSettingsType Type
        {
            get { return SmartMenuOrderSettingsType.Delivery; }
        }

        /// <summary>
        /// Replaces the area list. An incoming area whose Id matches an existing one updates that
        /// existing object in place, keeping its identity; any other area is inserted as given. Old
        /// areas absent from the input are dropped, and at least one area is required.
        /// </summary>
        public virtual void SetAreas(DeliveryArea[] newAreas)
        {
            Check.Require(newAreas.Any(), "Debe haber al menos un área nueva");

            var oldAreas = areas.ToArray();
            areas.Clear();

            foreach (var newArea in newAreas)
            {
                var areaToInsert = oldAreas.FirstOrDefault(v => v.Id == newArea.Id)
                                   ?? newArea;

                areaToInsert.DeliveryTime = newArea.DeliveryTime;
                areaToInsert.MinOrderAmount = newArea.MinOrderAmount;
                areaToInsert.Name = newArea.Name;
                areaToInsert.ShippingCost = newArea.ShippingCost;
                areaToInsert.ShippingSaleFormatId = newArea.ShippingSaleFormatId;
                // Coordinates returns a fresh array, so this also works when areaToInsert is
                // newArea itself.
                areaToInsert.SetCoordinates(newArea.Coordinates);
                areas.Add(areaToInsert);
            }
        }

        /// <summary>
        /// Returns a copy; changes go through SetAreas.
        /// </summary>
        public DeliveryArea[] Areas
        {
            get { return areas.ToArray(); }
        }
    }
}
