/*
 * Wraps the static SkinManager to list skins and to save the chosen skin by its name; the skin
 * reported as selected is the first one listed.
 */
using System.Linq;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.Wizard.Services.Impl
{
    using System.Linq;


    public class SkinProvider : ISkinProvider
    {
        public SkinInfo GetSelectedSkin()
        {
            // First throws when no skins exist.
            return GetSkins()
                .First();
        }

        public SkinInfo[] GetSkins()
        {
            return SkinManager.GetAllSkins().ToArray();
        }

        public void SaveSelectedSkin(SkinInfo skin)
        {
            SkinManager.SaveSelectedSkin(skin.Name);
        }
    }
}
