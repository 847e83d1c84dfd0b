/*
 * Checks how CommandLineArgs splits arguments into a command name, its options and its parameters,
 * and how CommandFactory maps a command name to a command type.
 */
using System;
using CALVILIO.POS.ServerCfgApplication;
using CALVILIO.POS.ServerCfgApplication.Commands.Impl;
using Xunit;

namespace ServerCfg.Tests
{
    public class CommandLineArgsTests
    {
        [Fact]
        public void RetailTakesTheStoreAndTheFilesResolveAgainstTheApplicationFolder()
        {
            // Options may come before the command, and the relative hibernate file name comes back
            // rooted and ending in the name given.
            var args = new CommandLineArgs("--hibernate-file", "other.cfg.xml", "--retail", "Toystore");

            Assert.Equal(CommandLineArgs.CMD_RETAIL, args.CommandName);
            Assert.Equal("Toystore", args.StoreName);
            Assert.EndsWith("other.cfg.xml", args.HibernateFile);
            Assert.True(System.IO.Path.IsPathRooted(args.HibernateFile));
        }

        [Fact]
        public void XmlKeepsItsValueRightAfterTheFlag()
        {
            // The value that follows --xml stays paired with it in the command's parameters, even
            // though it looks like markup.
            var args = new CommandLineArgs("--workplace", "--xml", "<workplace/>");

            Assert.Equal(new[] { "--xml", "<workplace/>" }, args.CommandParams);
        }

        [Fact]
        public void ASecondCommandOrAnUnknownTokenIsRefused()
        {
            // A repeated command and an unknown token both make the constructor throw
            // ArgumentException.
            Assert.Throws<ArgumentException>(() => new CommandLineArgs("--empty", "--empty"));
            Assert.Throws<ArgumentException>(() => new CommandLineArgs("--bogus"));
        }

        [Fact]
        public void EachCommandNameMapsToItsCommandAndNoneOpensTheMonitor()
        {
            var factory = new CommandFactory();

            // With no arguments the command name maps to the server monitor; an unknown name maps
            // to the help command.
            Assert.Equal(typeof(ShowServerMonitorCommand), factory.GetCommandType(new CommandLineArgs().CommandName));
            Assert.Equal(typeof(CreateEmptyDBCommand), factory.GetCommandType("--empty"));
            Assert.Equal(typeof(CreateRetailDBCommand), factory.GetCommandType("--retail"));
            Assert.Equal(typeof(ShowHelpCommand), factory.GetCommandType("--unknown"));
        }
    }
}
