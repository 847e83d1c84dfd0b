namespace CALVILIO.POS.Domain.Services
{
    using System.Collections.Generic;

    using CALVILIO.POS.Common.Warehouse;
    using CALVILIO.POS.Domain.Warehouse;

    /// <summary>
    /// Data access object that allows the management of <see cref="SerialNumberMovement"/>.
    /// </summary>
    public interface ISerialNumberMovementDAO
    {
        /// <summary>
        /// Adds a range of SerialNumberMovements
        /// </summary>
        /// <param name="movements">The movements.</param>
        void AddRange(IEnumerable<SerialNumberMovement> movements);

        /// <summary>
        /// Deletes the serial number movements from the specified source identifier.
        /// </summary>
        /// <param name="sourceId">The source identifier.</param>
        /// <param name="movementType">Type of the movement.</param>
        void DeleteSerialNumberMovementsFrom(int sourceId, MovementType movementType);
        
        /// <summary>
        /// Gets a list of serial numbers which have stock on hand of a product in a warehouse until a specific date.
        /// </summary>
        /// <param name="warehouseId">The warehouse identifier.</param>
        /// <param name="productId">The product identifier.</param>
        /// <param name="upTo">The most recent date to consider.</param>
        /// <returns>A list serial numbers which have stock on hand of a product in a warehouse until a specific date.</returns>
        string[] GetSerialNumbersInStockProduct(int warehouseId, int productId, System.DateTime upTo);
    }
}
