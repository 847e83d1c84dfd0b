/*
 * Store of shopping carts; get, check and removal are keyed by ticket global id, while Add takes
 * the cart itself.
 */
namespace CALVILIO.POS.Server.SmartMenu;

public interface IShoppingCartProvider
{
    ShoppingCart Get(Guid ticketGlobalId);
    void Add(ShoppingCart preview);
    bool Contains(Guid ticketGlobalId);
    void Remove(Guid ticketGlobalId);
}
