namespace CALVILIO.POS.Domain.Warehouse
{
    using System;

    using CALVILIO.Common;
    using CALVILIO.Common.DBC;

    /// <summary>
    /// Object that describes the Stock variations in serial numbers
    /// </summary>
    public class SerialNumberMovement : IWithIdentity
    {
        /// <summary>
        /// The identifier
        /// </summary>
        private readonly int id;

        /// <summary>
        /// The source of the movement.
        /// </summary>
        private readonly MovementSource source;

        /// <summary>
        /// The product that has moved.
        /// </summary>
        private readonly MovementProduct product;

        /// <summary>
        /// The serial number.
        /// </summary>
        private readonly string serialNumber;

        /// <summary>
        /// The quantity.
        /// </summary>
        private readonly decimal quantityInSaleUnit;

        /// <summary>
        /// The original document date.
        /// </summary>
        private readonly DateTime date;

        /// <summary>
        /// The warehouse where the Product has moved.
        /// </summary>
        private readonly int warehouseId;

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialNumberMovement"/> class.
        /// </summary>
        internal SerialNumberMovement()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SerialNumberMovement" /> class.
        /// </summary>
        /// <param name="warehouseId">The warehouse identifier.</param>
        /// <param name="date">The original document date.</param>
        /// <param name="source">The source of the movement.</param>
        /// <param name="product">The product that has moved.</param>
        /// <param name="serialNumber">The serial number.</param>
        /// <param name="quantityInSaleUnit">The quantity in sale unit.</param>
        public SerialNumberMovement(int warehouseId, DateTime date, MovementSource source, MovementProduct product, string serialNumber, decimal quantityInSaleUnit)
        {
            // The warehouse id must be positive, so 0 and negative ids fail.
            Check.Require(warehouseId > 0, "WarehouseId > 0");
            // Each movement covers exactly one unit of one serial number. Only 1 or -1 is allowed,
            // so 0 and fractional quantities fail.
            Check.Require(
                quantityInSaleUnit == 1 || quantityInSaleUnit == -1,
                "La cantidad no puede ser distinta de 1 ó -1");

            // Source, product and serial number must be non-null. An empty serial number is still
            // accepted.
            Check.Require(source != null, "Source debe ser distinto de null");
            Check.Require(product != null, "Product debe ser distinto de null");
            Check.Require(serialNumber != null, "SerialNumbers debe ser distinto de null");

            // default(int) is 0, so a movement built here reports Id 0 until some other code
            // assigns an id.
            this.id = default(int);
            this.warehouseId = warehouseId;
            this.source = source;
            // Only the calendar day is kept. A document at 14:35 is recorded at midnight of the
            // same day, so movements from one day share the same Date.
            this.date = date.Date;
            this.product = product;
            this.serialNumber = serialNumber;
            this.quantityInSaleUnit = quantityInSaleUnit;
        }

        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        public virtual int Id
        {
            get { return this.id; }
        }

        /// <summary>
        /// Gets the source.
        /// </summary>
        /// <value>
        /// The source.
        /// </value>
        public virtual MovementSource Source
        {
            get { return this.source; }
        }

        /// <summary>
        /// Gets the warehouse identifier.
        /// </summary>
        /// <value>
        /// The warehouse identifier.
        /// </value>
        public virtual int WarehouseId
        {
            get { return this.warehouseId; }
        }

        /// <summary>
        /// Gets the product.
        /// </summary>
        /// <value>
        /// The product.
        /// </value>
        public virtual MovementProduct Product
        {
            get { return this.product; }
        }

        /// <summary>
        /// Gets the quantity in sale unit.
        /// </summary>
        /// <value>
        /// The quantity in sale unit.
        /// </value>
        public virtual decimal QuantityInSaleUnit
        {
            get { return this.quantityInSaleUnit; }
        }

        /// <summary>
        /// Gets the original document date.
        /// </summary>
        /// <value>
        /// The <see cref="Date"/>.
        /// </value>
        public virtual DateTime Date
        {
            get { return this.date; }
        }

        /// <summary>
        /// Gets the serial number.
        /// </summary>
        /// <value>
        /// The serial number.
        /// </value>
        public virtual string SerialNumber
        {
            get { return this.serialNumber; }
        }
    }
}
