namespace CALVILIO.UI.SkinnableControls
{
    /// <summary>
    /// Container panel of the skinned screens, double-buffered so that the skinned controls on it
    /// repaint without flicker. The screens set its colours themselves.
    /// </summary>
    public class Panel : System.Windows.Forms.Panel
    {
        public Panel()
        {
            DoubleBuffered = true;
        }
    }
}
