/*
 * Read-only pair of the current skin and the skins on offer, handed to the skin-selection
 * presenter. The array is stored as given, not copied.
 */
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
    public class SelectSkinContext
    {
        private readonly SkinInfo currentSkin;
        private readonly SkinInfo[] availableSkins;

        public SelectSkinContext(SkinInfo currentSkin, SkinInfo[] availableSkins)
        {
            this.currentSkin = currentSkin;
            this.availableSkins = availableSkins;
        }

        public SkinInfo CurrentSkin => this.currentSkin;

        public SkinInfo[] AvailableSkins => this.availableSkins;
    }
}
