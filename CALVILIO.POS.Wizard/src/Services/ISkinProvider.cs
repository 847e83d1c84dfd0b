/*
 * Contract for listing skins, reading the selected skin and saving a new choice.
 */
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.Wizard.Services
{
    public interface ISkinProvider
    {
        SkinInfo GetSelectedSkin();
        SkinInfo[] GetSkins();
        void SaveSelectedSkin(SkinInfo skin);
    }
}
