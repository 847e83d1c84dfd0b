using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
    /// <summary>
    /// Takes the current skin and the ones offered, and returns the chosen skin when accepted.
    /// </summary>
    public interface ISelectSkinPresenter : IPresenterWithContext<SelectSkinContext, Result<SkinInfo>>
    {
    }
}
