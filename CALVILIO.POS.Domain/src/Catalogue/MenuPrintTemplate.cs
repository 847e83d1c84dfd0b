/*
 * Builds a printable menu for a 48-column printer. CreateTemplate turns a menu name and its
 * products per group into a list of text elements. BuildTemplate then joins each element's own
 * template between a fixed header and footer. Centring and padding are done by Align while the
 * list is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;

namespace CALVILIO.POS.Domain.Catalogue;

public class MenuPrintTemplate
{
    private const int COLUMNS = 48;
    private const string TEMPLATE_HEADER = "<cpp10>";
    private const string TEMPLATE_FOOTER = "\r\n\r\n\r\n</cpp10><pcut/>";

    public MenuPrintTemplate()
    {
        Name = string.Empty;
        Elements = new ListElement();
    }

    public int NumberOfColumns => COLUMNS;

    private string Name { get; set; }

    private ListElement Elements { get; set; }

    public string BuildTemplate()
    {
        var printText = new StringBuilder().Append(TEMPLATE_HEADER);

        // Each element goes on its own line, and the footer's three line breaks come after the
        // last one.
        foreach (ITemplateElement element in Elements) printText.AppendLine(element.BuildTemplate());

        printText.Append(TEMPLATE_FOOTER);

        return printText.ToString();
    }

    public static MenuPrintTemplate CreateTemplate(string menu, Dictionary<string, ProductBase[]> productsgroup)
    {
        var content = new ListElement
        {
            new TextElement { Text = Align(menu, COLUMNS, 'C').ToUpperInvariant(), Format = { Bold = true, DoubleHeight = true } },
            new TextElement { Text = new('=', COLUMNS) },
            new TextElement { Text = "" }
        };


        foreach (var item in productsgroup)
        {
            content.Add(new TextElement { Text = "" });
            content.Add(new TextElement { Text = Align($" --- {item.Key} --- ", COLUMNS, 'C'), Format = { Bold = true, DoubleHeight = true } });
            content.Add(new TextElement { Text = "" });
            // Width 0 pads nothing, so product names print as they are, and a null name prints as
            // an empty line.
            item.Value.ToList().ForEach(v => content.Add(new TextElement { Text = Align(v.Name ?? "", 0) }));
            content.Add(new TextElement { Text = "" });
        }

        return new()
        {
            Name = Localize.Text(Res.Const.MENU_PRINT_TEMPLATE),
            Elements = content
        };
    }

    private static string Align(string text, int width, char alignment = 'L')
    {
        if (string.IsNullOrEmpty(text)) text = string.Empty;


        switch (alignment)
        {
            case 'L':
                return text.PadRight(width);
            case 'C':
                // Centres by left-padding to half of width plus length. For "MENU" at width 48,
                // (48 + 4) / 2 = 26 gives 22 spaces before it, and PadRight(48) adds 22 after it.
                // Text longer than the width is returned unchanged, not cut.
                return text.PadLeft((width + text.Length) / 2).PadRight(width);
            case 'R':
                return text.PadLeft(width);
        }

        return text;
    }
}
