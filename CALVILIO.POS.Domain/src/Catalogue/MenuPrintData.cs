/*
 * Pairs a menu's name with its print lines, each holding a group name and that group's products.
 */
namespace CALVILIO.POS.Domain.Catalogue;

public class MenuPrintData
{
    private readonly MenuPrintDataLine[] lines;
    private readonly string menu;

    public MenuPrintData(string menu, MenuPrintDataLine[] lines)
    {
        this.menu = menu;
        this.lines = lines;
    }

    public string MenuName => menu;

    public MenuPrintDataLine[] Lines => lines;
}
