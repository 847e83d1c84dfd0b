/*
 * Describes a named delivery zone with a shipping cost, a shipping sale format, a minimum order
 * amount, an expected delivery time and a polygon of coordinates. The polygon is replaced as a
 * whole through SetCoordinates and read back as a copied array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Domain.Restaurant
{
    public class DeliveryArea : Entity<DeliveryArea>
    {
        private readonly IList<Coordinate> coordinates;
        /// <summary>
        /// Delivery time is stored as a time of day on the fixed date 1 Jan 1900.
        /// </summary>
        private DateTime deliveryTime;

        protected DeliveryArea()
        {
            Name = "";
            DeliveryTime = TimeSpan.FromMinutes(30);
            coordinates = new List<Coordinate>();
            ShippingCost = 0m;
            ShippingSaleFormatId = 0;
            MinOrderAmount = 0m;
        }

        public DeliveryArea(string name)
            : this()
        {
            Check.Require(!string.IsNullOrEmpty(name), "El nombre no puede ser nulo o vacío");

            Name = name;
        }

        public override string ToString()
        {
            return string.Format("Áre de Reparto/{0}-{1}", Id, Name);
        }

        public string Name { get; set; }
        public decimal ShippingCost { get; set; }
        public int ShippingSaleFormatId { get; set; }
        public decimal MinOrderAmount { get; set; }

        /// <summary>
        /// Only hours and minutes are kept: setting 1:30:45 reads back as 1:30:00, and whole days
        /// are dropped.
        /// </summary>
        public TimeSpan DeliveryTime
        {
            get { return deliveryTime.TimeOfDay; }
            set { deliveryTime = new DateTime(1900, 1, 1, value.Hours, value.Minutes, 0); }
        }

        public  Coordinate[] Coordinates
        {
            get { return coordinates.ToArray(); }
        }

        /// <summary>
        /// Accepts an empty array, which clears the area, or three or more points; one or two
        /// points fail the check.
        /// </summary>
        public void SetCoordinates(Coordinate[] newCoordinates)
        {
            Check.Require(!newCoordinates.Any() || !(newCoordinates.Count() < 3), "Un área al menos debe contener tres coordenadas");

            coordinates.Clear();

            newCoordinates.Each(coordinates.Add);
        }
    }
}
