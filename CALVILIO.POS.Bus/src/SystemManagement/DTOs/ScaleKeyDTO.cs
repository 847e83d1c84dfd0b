/*
 * Holds one key position on a scale, addressed by table, row and column numbers, together with the
 * sale format bound to it; all three numbers start at 0.
 */
namespace CALVILIO.POS.Bus.SystemManagement.DTOs;

public class ScaleKeyDTO
{
    public ScaleKeyDTO()
    {
        Table = 0;
        Row = 0;
        Column = 0;
        SaleFormat = new SaleFormatForKeyDTO();
    }
    public int Table { get; set; }
    public int Row { get; set; }
    public int Column { get; set; }
    public SaleFormatForKeyDTO SaleFormat { get; set; }
}
