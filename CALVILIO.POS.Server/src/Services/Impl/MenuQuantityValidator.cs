/*
 * Validates quantity changes on restaurant menu lines against each menu group's item limit, which
 * scales with the quantity of the menu header line. The instance methods look up the Menu from the
 * header's sale format and call the public static Ensure methods, which callers that already hold
 * a Menu can use directly. Both build a MenuStats snapshot of the ticket lines owned by the
 * header. Counts are compared by absolute value, so negative menus are checked the same way as
 * positive ones. Failures throw a DomainException with a localized message.
 */
namespace CALVILIO.POS.Server.Services.Impl;

using CALVILIO.Common.DBC;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;

public class MenuQuantityValidator : IMenuQuantityValidator
{
    private readonly ISaleFormatRepository saleFormatRepository;

    public MenuQuantityValidator(ISaleFormatRepository saleFormatRepository)
    {
        this.saleFormatRepository = saleFormatRepository;
    }

    public void AssertMenuHeaderQuantityIsValid(Ticket ticket, TicketLine headerLine, decimal newQuantity)
    {
        EnsureMenuHeaderQuantityIsValid(GetMenu(headerLine), ticket, headerLine, newQuantity);
    }

    public void AssertMenuItemQuantityIsValid(Ticket ticket, TicketLine headerLine, string groupName, decimal oldQuantity, decimal newQuantity)
    {
        Check.Require(headerLine.Type == SoldProductType.MenuHeader, "La línea debe ser una cabecera de menú");
        EnsureMenuItemQuantityIsValid(GetMenu(headerLine), ticket, headerLine, groupName, oldQuantity, newQuantity);
    }

    public static void EnsureMenuItemQuantityIsValid(Menu menu, Ticket ticket, TicketLine headerLine, string groupName, decimal oldQuantity, decimal newQuantity)
    {
        EnsureQuantityIsInteger(newQuantity);

        var stats = new MenuStats(menu, ticket, headerLine);

        // On a menu with a positive header quantity, an item line cannot be set below zero.
        if (headerLine.Quantity > 0 && newQuantity < 0)
        {
            throw new DomainException(Localize.Text(Msg.MSG_CANNOT_SET_NEGATIVE_QUANTITY_IN_MENU_ITEM_LINE));
        }

        var currentItemsForGroup = stats.GetCurrentItems(groupName);
        var maxItemsForGroup = stats.GetMaxItems(groupName);
        // The group count already includes the line's old quantity, so only the difference is
        // added. Example: MaxItems 2 and a header quantity of 3 give a limit of 6; with 5 items
        // counted, changing a line from 1 to 3 adds 2, giving 7, which throws.
        var quantityToAdd = newQuantity - oldQuantity;
        if (Math.Abs(currentItemsForGroup + quantityToAdd) > Math.Abs(maxItemsForGroup))
        {
            throw new DomainException(Localize.Text(Msg.MSG_MENU_ITEM_INVALID_QTY, groupName, Math.Abs(maxItemsForGroup)));
        }
    }

    private static void EnsureQuantityIsInteger(decimal newQuantity)
    {
        // Only whole numbers pass; 1.5 leaves a remainder of 0.5 and throws.
        if (newQuantity % 1 != 0)
        {
            throw new DomainException(Localize.Text(Msg.MSG_MENU_INVALID_DECIMAL_QTY));
        }
    }

    public static void EnsureMenuHeaderQuantityIsValid(Menu menu, Ticket ticket, TicketLine headerLine, decimal newQuantity)
    {
        EnsureQuantityIsInteger(newQuantity);

        var stats = new MenuStats(menu, ticket, headerLine);
        // With no item lines yet, any whole header quantity is accepted.
        if (stats.IsEmpty)
        {
            return;
        }

        foreach (var group in stats.GetGroupNames())
        {
            var currentItemsForGroup = stats.GetCurrentItems(group);
            // Capacity of the group at the new header quantity. Example: MaxItems 2, 5 items
            // counted and a new quantity of 2 give a capacity of 4, so the error reports 1 item
            // too many for that group.
            var minItemsForGroup = menu[group].MaxItems * newQuantity;
            if (Math.Abs(minItemsForGroup) < Math.Abs(currentItemsForGroup))
            {
                throw new DomainException(Localize.Text(Msg.MSG_MENU_HEADER_INVALID_QTY, Math.Abs(currentItemsForGroup) - Math.Abs(minItemsForGroup), group));
            }
        }
    }

    private Menu GetMenu(TicketLine headerLine)
    {
        Check.Require(headerLine.Type == SoldProductType.MenuHeader, "La línea debe ser una cabecera de menú");
        // The sale format's product is cast to Menu, which throws if it is another product type.
        return (Menu)this.saleFormatRepository.FindById(headerLine.Product.SaleFormatId).Product;
    }

    private class MenuStats
    {
        private readonly Menu menu;
        private readonly TicketLine menuHeader;
        private readonly IEnumerable<TicketLine> menuLines;

        public MenuStats(Menu menu, Ticket ticket, TicketLine menuHeader)
        {
            Check.Require(menuHeader.Type == SoldProductType.MenuHeader, "La línea debe ser una cabecera de menú");
            this.menu = menu;
            this.menuHeader = menuHeader;
            // Captured once into a list, so later changes to the ticket are not seen by this
            // instance.
            this.menuLines = ticket.Lines.Where(x => x.Owner == menuHeader).ToList();
        }

        public bool IsEmpty => !this.menuLines.Any();

        public int GetMaxItems(string group)
        {
            // The (int) cast truncates the header quantity toward zero.
            return this.menu[group].MaxItems * (int)this.menuHeader.Quantity;
        }

        public int GetCurrentItems(string group)
        {
            // Sums the quantities of the header's lines in the group and truncates the total to
            // int.
            return (int)this.menuLines.Where(x => x.Product.GroupName == group).Sum(x => x.Quantity);
        }

        public string[] GetGroupNames()
        {
            return this.menu.Groups.Select(x => x.Name).ToArray();
        }
    }
}
