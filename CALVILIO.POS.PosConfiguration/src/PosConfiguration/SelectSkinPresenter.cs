/*
 * Shows a modal dialog seeded with the context's current and available skins, and completes the
 * presenter with the chosen skin only when the user confirms.
 */
using CALVILIO.POS.ApplicationCore.Presenters;
using CALVILIO.POS.ApplicationCore.UI.Controls;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.PosConfiguration.PosConfiguration
{
	public class SelectSkinPresenter : PresenterWithContext<SelectSkinContext, SkinInfo>, ISelectSkinPresenter
	{
		public override void Execute()
		{
			using (SelectSkinConfigurationDialog selectSkinDialog = new SelectSkinConfigurationDialog { SelectedSkin = this.Context.CurrentSkin, AvailableSkins = this.Context.AvailableSkins })
			{
				// Any result other than OK skips SetCompleted, so cancelling leaves the presenter
				// uncompleted.
				if (selectSkinDialog.ShowOwnedDialog() == System.Windows.Forms.DialogResult.OK)
				{
					this.SetCompleted(selectSkinDialog.SelectedSkin);
				}
			}
		}
	}
}
