/*
 * Maps a command-line switch to a command type, then resolves that type from the Castle-based IoC
 * container so the command gets its constructor dependencies injected. Create calls
 * GetCommandType, so the fallback rules below decide every resolution.
 */
using CALVILIO.Stack.Castle;
using System;
using System.Collections.Generic;  
using CALVILIO.POS.ServerCfgApplication.DataLoaders;

namespace CALVILIO.POS.ServerCfgApplication.Commands.Impl
{
    public class CommandFactory : ICommandFactory
    {
        /// <summary>
        /// Keys are matched exactly with the default string comparer, so a differently cased switch
        /// such as "--Empty" is not found and falls back to help.
        /// </summary>
        private readonly Dictionary<string, Type> commandTypes;

        public CommandFactory()
        {
            commandTypes = new Dictionary<string, Type>
                               {
                                   {"--empty", typeof (CreateEmptyDBCommand)},
                                   {"--load-test", typeof (CreateLoadTestDBCommand)},
                                   {"--restaurant", typeof (CreateRestaurantDBCommand)},
                                   {"--retail", typeof (CreateRetailDBCommand)},
                                   {"--workplace", typeof (CreateWorkplaceDBCommand)},
                                   {"--help", typeof (ShowHelpCommand)}
                               };
        }

        public Type GetCommandType(string commandName)
        {
            // An empty name, meaning no switch was given, opens the server monitor. The name must
            // not be null, since Length is read directly.
            if (commandName.Length == 0)
            {
                return typeof(ShowServerMonitorCommand);
            }

            // Any other unknown switch, for example "--foo", yields ShowHelpCommand instead of an
            // error.
            return commandTypes.ContainsKey(commandName) ? commandTypes[commandName] : typeof(ShowHelpCommand);
        }

        public ICommand Create(string commandName)
        {
            // The container must have every mapped type registered, including
            // ShowServerMonitorCommand. The cast requires each of them to implement ICommand.
            return (ICommand)CALVILIO.Stack.Castle.IoC.Resolve(GetCommandType(commandName));
        }
    }
}
