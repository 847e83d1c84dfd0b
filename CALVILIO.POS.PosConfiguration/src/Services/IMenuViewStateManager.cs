/*
 * Lifecycle of a component started with the menu presenter: start, stop, pause, resume.
 */
using CALVILIO.POS.PosConfiguration.Menu;

namespace CALVILIO.POS.PosConfiguration.Services
{
    public interface IMenuViewStateManager {
        void Start(IMenuViewPresenter presenter);
        void Stop();
        void Pause();
        void Resume();
    }
}
