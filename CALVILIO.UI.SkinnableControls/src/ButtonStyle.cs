namespace CALVILIO.UI.SkinnableControls
{
    /// <summary>
    /// Look of a skinned button; the current skin gives each style its colours. Configurable keeps
    /// the button's own BackColor and ForeColor, and Transparent draws no background.
    /// </summary>
    public enum ButtonStyle
    {
        Default,
        Basic,
        Configurable,
        Danger,
        Emphesized,
        Highlighted_No_Icon,
        Neutral,
        Secondary,
        Skeleton,
        Tertiary,
        Transparent
    }
}
