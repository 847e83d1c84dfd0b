namespace CALVILIO.POS.Domain.Services
{
    using CALVILIO.POS.Domain.Catalogue;

    /// <summary>
    /// Defines a mechanism to update the cost prices of <see cref="Product"/>s.
    /// </summary>
    /// <remarks>
    /// The interface allows for multiple implementations: *reactive* (some kind of caching) and *active* (like a nightly task).
    /// </remarks>
    public interface ICostPriceCalculator
    {
        /// <summary>
        /// Gets the precomputed cost for the <see cref="Product"/> whose identifier is the one passed as parameter.
        /// </summary>
        /// <param name="productId">Identifier of the <see cref="Product"/>.</param>
        /// <returns>Precomputed cost; never <c>null</c>.</returns>
        decimal GetPrecomputedCostPrice(int productId);

        /// <summary>
        /// Gets the updated cost for the <see cref="Product"/> passed as parameter.
        /// </summary>
        /// <param name="product">The <see cref="Product"/>.</param>
        /// <returns>Updated cost; never <c>null</c>.</returns>
        decimal GetUpdatedCostPrice(Product product);

        /// <summary>
        /// Prepare the necessary changes to the system after the cost price has changed.
        /// </summary>
        /// <param name="productId">Identifier of the <see cref="Product"/> whose cost price has been changed.</param>
        /// <remarks>
        /// Any change must be performed within the current session; it doesn't flush the session.
        /// </remarks>
        void SpreadChangesAfterCostPriceHasBeenUpdated(int productId);
    }
}
