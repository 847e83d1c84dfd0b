namespace CALVILIO.POS.Common.Localization;

public static partial class Res
{
    /// <summary>
    /// Captions of the point-of-sale customer display. Each field's name is its key.
    /// </summary>
    public static class Pos
    {
        public static readonly LocalizableString ADDED_LINE_DISPLAY_LBL = L(nameof(ADDED_LINE_DISPLAY_LBL), "{0} x {1} {2}");
        public static readonly LocalizableString CHANGE_DISPLAY_LBL = L(nameof(CHANGE_DISPLAY_LBL), "Entregado: {0} Cambio: {1}");
        public static readonly LocalizableString TOTAL_DISPLAY_LBL = L(nameof(TOTAL_DISPLAY_LBL), "Total: {0}");
    }
}
