/*
 * Turns server functionality on or off and reports whether it is currently enabled.
 */
namespace CALVILIO.POS.Infrastructure.Configuration
{
    public interface IServerFunctionalityEnabler
    {
        void EnableServerFunctionality();
        
        void DisableServerFunctionality();
        
        bool IsServerFunctionalityEnabled();
    }
}
