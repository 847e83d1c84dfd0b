/*
 * Turns a command name from the command line into the command object that runs it.
 */
namespace CALVILIO.POS.ServerCfgApplication.Commands
{
    public interface ICommandFactory
    {
        ICommand Create(string commandName);
    }
}
