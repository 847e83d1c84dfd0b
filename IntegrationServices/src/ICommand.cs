/*
 * Contract each command fulfils: run against the shared context and return the process exit code.
 */
namespace IntegrationServices
{
    public interface ICommand
    {
        ExitCode Execute(Context context);
    }
}
