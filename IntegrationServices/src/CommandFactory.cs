/*
 * Maps each parsed process type to a command class and builds a fresh instance through reflection
 * on every call, so each mapped command class needs a public parameterless constructor.
 */
using System;
using System.Collections.Generic;

namespace IntegrationServices
{
    public class CommandFactory
    {
        public ICommand CreateFor(CommandLineOptions.ProcessType type)
        {
            // Indexing throws KeyNotFoundException for a type with no entry; all four ProcessType
            // values are mapped below.
            var instance = Activator.CreateInstance(processToCommand[type]);

            return (ICommand)instance;
        }

        private readonly IDictionary<CommandLineOptions.ProcessType, Type> processToCommand =
            new Dictionary<CommandLineOptions.ProcessType, Type>
            {
                { CommandLineOptions.ProcessType.Export, typeof(ExportCommand) },
                { CommandLineOptions.ProcessType.ExportMaster, typeof(ExportMasterCommand) },
                { CommandLineOptions.ProcessType.Import, typeof(ImportCommand) },
                { CommandLineOptions.ProcessType.Validate, typeof(ValidateCommand) }
            };
    }
}
