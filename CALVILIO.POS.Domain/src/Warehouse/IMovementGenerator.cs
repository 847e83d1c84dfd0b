namespace CALVILIO.POS.Domain.Warehouse
{
    using System;
    using System.Collections.Generic;

    using CALVILIO.POS.Common.Warehouse;
    using CALVILIO.POS.Domain.Factories;

    /// <summary>
    /// Generates <see cref="Movement"/>s for a <see cref="Domain.Movement"/>.
    /// </summary>
    public interface IMovementGenerator
    {
        /// <summary>
        /// Gets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        int Id { get; }

        /// <summary>
        /// Gets the movement date.
        /// </summary>
        /// <returns>The date of the movement.</returns>
        DateTime GetMovementDate();

        /// <summary>
        /// Gets the type of the movement.
        /// </summary>
        /// <returns>The type of the movement being generated.</returns>
        MovementType GetMovementType();

        /// <summary>
        /// Gets the movements.
        /// </summary>
        /// <param name="factory">The factory.</param>
        /// <returns>The list of generated movements.</returns>
        IList<Movement> GetMovements(IMovementFactory factory);
    }
}
