/*
 * Keeps shopping carts in memory, keyed by the global id of each cart's order, so a stored cart
 * can later be fetched, checked for or dropped by that id.
 */
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.SmartMenu.Impl
{
    public class ShoppingCartProvider : IShoppingCartProvider
    {
        private readonly IDictionary<Guid, ShoppingCart> cache;

        public ShoppingCartProvider()
        {
            cache = new Dictionary<Guid, ShoppingCart>();
        }

        public void Add(ShoppingCart preview)
        {
            // Dictionary.Add throws if a cart for the same order id is already stored.
            cache.Add(preview.Order.GlobalId, preview);
        }

        public ShoppingCart Get(Guid ticketGlobalId)
        {
            // The indexer throws KeyNotFoundException for an unknown id, so check Contains first.
            return cache[ticketGlobalId];
        }

        public bool Contains(Guid ticketGlobalId)
        {
            return cache.ContainsKey(ticketGlobalId);
        }

        public void Remove(Guid ticketGlobalId)
        {
            cache.Remove(ticketGlobalId);
        }
    }
}
