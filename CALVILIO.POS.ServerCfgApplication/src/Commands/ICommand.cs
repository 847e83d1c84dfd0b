/*
 * Contract for one runnable action, given the parsed command-line arguments.
 */
namespace CALVILIO.POS.ServerCfgApplication.Commands
{

    public interface ICommand
    {
        void Execute(CommandLineArgs commandLineArgs);
    }
}
