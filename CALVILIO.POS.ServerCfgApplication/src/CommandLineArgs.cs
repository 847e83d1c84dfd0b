/*
 * Parses the process arguments into the settings and NHibernate file paths, at most one command
 * name, an optional store name and extra load-tool parameters. Defaults come from the stores, and
 * each recognised flag overrides one of them as the loop walks the arguments once, consuming the
 * following argument where the flag takes a value.
 */
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System.Impl;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace CALVILIO.POS.ServerCfgApplication
{
    public class CommandLineArgs
    {
        public const string HIBERNATE_FILE = "--hibernate-file";
        public const string SERVER_SETTINGS_FILE = "--server-settings-file";
        
        public const string CMD_EMPTY = "--empty";
        public const string CMD_WORKPLACE = "--workplace";
        public const string CMD_LOAD_TEST = "--load-test";
        public const string CMD_RESTAURANT = "--restaurant";
        public const string CMD_RETAIL = "--retail";
        public const string CMD_HELP = "--help";
        public const string CMDARG_E2E = "--e2e";
        public const string CMDARG_XML = "--xml";

        public CommandLineArgs(params string[] args)
        {
            var systemEnvironment = new SystemEnvironment();
            // Both paths start from the store defaults, so leaving out the flags keeps them, and
            // CommandName stays empty when no command flag is given.
            this.SettingsFile = ServerSettingsStore.DefaultSettingsFile;
            this.HibernateFile = HibernateSettingsStore.DefaultNHibernateConfigurationFile;
            this.CommandName = string.Empty;
            this.CommandParams = new List<string>();

            for (int i = 0; i < args.Length; i++)
            {
                string param = args[i];
                switch (param)
                {
                    case HIBERNATE_FILE:
                        // The value is joined to the application folder, so a relative name
                        // resolves there while Path.Combine keeps a rooted path as given; the
                        // index skip stops the value from being parsed as a flag.
                        this.HibernateFile = Path.Combine(systemEnvironment.ApplicationLocation, args[i + 1]);
                        i++;
                        break;
                   
                    case SERVER_SETTINGS_FILE:
                        this.SettingsFile = Path.Combine(systemEnvironment.ApplicationLocation, args[i + 1]);
                        i++;
                        break;


                    case CMD_EMPTY:
                    case CMD_LOAD_TEST:
                    case CMD_WORKPLACE:
                    case CMD_RESTAURANT:
                    case CMD_RETAIL:
                    case CMD_HELP:
                        // A second command flag anywhere in the list, for example --empty --help,
                        // throws.
                        if (this.CommandName != string.Empty)
                        {
                            throw new ArgumentException("No se puede más de un comando");
                        }
                        this.CommandName = args[i];
                        if (args[i] == CMD_RETAIL)
                        {
                            // The next argument becomes the store name whatever it is, even a
                            // flag; past the end ElementAtOrDefault gives null and the default
                            // name is used.
                            this.StoreName = args.ElementAtOrDefault(i + 1) ?? "UnknownStore";
                            i++;
                        }

                        break;

                    // Arguments for the load tool
                    case CMDARG_E2E:
                        CommandParams.Add(args[i]);
                        break;
                    case CMDARG_XML:
                        CommandParams.Add(args[i]);
                        // The flag and its value are both kept, in order, so the load tool sees
                        // them as a pair.
                        CommandParams.Add(args[i + 1]);
                        i++;
                        break;

                    // Any other token throws, so a stray value is rejected.
                    default:
                        throw new ArgumentException($"Parámetro desconocido {args[i]}");
                }
            }
        }

        public string SettingsFile { get; private set; }
        public string HibernateFile { get; private set; }
        public string CommandName { get; private set; }
        public string StoreName { get; private set; }
        public List<string> CommandParams { get; private set; }
    }
}
