/*
 * Remote support presenter that its view drives through Connect and Cancel.
 */
using CALVILIO.POS.ApplicationCore.Presenters;

namespace CALVILIO.POS.ApplicationCore.RemoteSupport
{
	public interface IRemoteSupportPresenter : IPresenter<Result>
	{
		void Cancel();
		void Connect();
	}
}
