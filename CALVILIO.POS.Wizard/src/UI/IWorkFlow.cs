/*
 * Generic step sequence over items of type T that moves forward, back or to the last item, given
 * state S.
 */
using CALVILIO.POS.Wizard.ViewModel;

namespace CALVILIO.POS.Wizard.UI
{
    public interface IWorkFlow<T, S> where T : class where S : class
    {
        T Current { get; }

        T MoveNext(S state);

        T MoveBack(S state);
        T Last(S state);

        bool IsFirst { get; }

        bool IsLast { get; }
    }
}
