namespace CALVILIO.POS.Domain.Repositories
{
    using System;
    using System.Collections.Generic;

    using CALVILIO.POS.Domain.Ordering;
    using CALVILIO.POS.Domain.Zapper;

    /// <summary>
    /// Defines the repository for <see cref="ZapperOperation"/>s.
    /// </summary>
    public interface IZapperOperationRepository
    {
        /// <summary>
        /// Adds a new <see cref="ZapperOperation"/> to the repository.
        /// </summary>
        /// <param name="operation">The new operation.</param>
        void Add(ZapperOperation operation);

        /// <summary>
        /// Gets the pending operations.
        /// </summary>
        /// <value>
        /// A list of pending <see cref="ZapperOperation"/>s.
        /// </value>
        IEnumerable<ZapperOperation> GetPendingOperations();

        /// <summary>
        /// Gets the operation by its external reference.
        /// </summary>
        /// <param name="posReference">The reference.</param>
        /// <returns>The matching <see cref="ZapperOperation"/>.</returns>
        ZapperOperation GetByPosReference(string posReference);

        /// <summary>
        /// Gets <see cref="ZapperOperation"/>s if status is <see cref="ZapperOperationStatus.PendingToSend"/>.
        /// </summary>
        /// <returns>List of <see cref="ZapperOperation"/>s </returns>
        IEnumerable<ZapperOperation> GetOperationsToSend();

        /// <summary>
        /// Deletes the operations of the specified ticket.
        /// </summary>
        /// <param name="ticket">The ticket.</param>
        void DeleteByTicket(Ticket ticket);

        /// <summary>
        /// Deletes the operations created before the specified date.
        /// </summary>
        /// <param name="businessDay">The business day date.</param>
        void DeleteBefore(DateTime businessDay);
    }
}
