/*
 * Parses the process arguments as flag/value pairs into three properties, and throws
 * ArgumentException with the usage text on any unrecognised token.
 */
using System;

namespace CALVILIO.POS.NativeBridge
{
    public class CommandLineArgs
    {
        public string ConfigFile { get; private set; }
        public string EndpointTsFile { get; private set; }
        public string Id { get; private set; }
        
        public CommandLineArgs(string[] args)
        {
            // Both paths start empty rather than null, so callers can test them with
            // string.IsNullOrEmpty. Id stays null when --id is absent.
            ConfigFile = "";
            EndpointTsFile = "";

            for (int i = 0; i < args.Length;  i++)
            {
                switch (args[i])
                {
                    case "--generate-ts-endpoints":
                        // The value is the following argument, and i++ skips it. A flag in last
                        // position has no following argument, so the indexing throws. A repeated
                        // flag overwrites the earlier value.
                        EndpointTsFile = args[i + 1];
                        i++;
                        break;
                    case "--config-file":
                        ConfigFile = args[i + 1];
                        i++;
                        break;
                    case "--id":
                        Id = args[i + 1];
                        i++;
                        break;
                    default:
                        throw new ArgumentException("Usage: NativeBridge --generate-ts-endpoints <filePath.ts>\n" +
                                                    "Usage: NativeBridge --config-file <configFilePath.json> --id <guid>");
                }
            }
        }
    }
}
