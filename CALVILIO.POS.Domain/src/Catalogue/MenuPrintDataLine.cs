/*
 * Holds one group name and the products listed under it, as one entry of MenuPrintData; both are
 * stored as passed.
 */
namespace CALVILIO.POS.Domain.Catalogue;

public class MenuPrintDataLine
{
    private readonly string groupName;
    private readonly ProductBase[] products;

    public MenuPrintDataLine(string groupName, ProductBase[] products)
    {
        this.groupName = groupName;
        this.products = products;
    }

    public string GroupName => groupName;

    public ProductBase[] Products => products;
}
