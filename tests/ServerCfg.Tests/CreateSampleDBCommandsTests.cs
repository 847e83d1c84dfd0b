/*
 * Runs the database commands the way the program does: it writes a hibernate file with a fresh
 * database name, builds a container from the arguments, takes a command from the factory and then
 * checks row counts on that database. The helper always deletes its configuration file and drops
 * the database, even when the command or the check fails. The tests share the Database collection,
 * so xUnit runs them one at a time rather than in parallel.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.ServerCfgApplication;
using CALVILIO.POS.ServerCfgApplication.Commands;
using CALVILIO.POS.ServerCfgApplication.IoC;
using Microsoft.Data.SqlClient;
using Xunit;

namespace ServerCfg.Tests
{
    /// <summary>
    /// Runs the database commands as the program does (container from the arguments, command
    /// from the factory), each against a database of its own on the local PostgreSQL, and closes
    /// the message box a sample command shows when it is done.
    /// </summary>
    [Collection("Database")]
    public class CreateSampleDBCommandsTests
    {
        [Fact]
        public void EmptyCreatesTheDatabaseWithTheDefaultCompanyWorkplaceAndPaymentMethods()
        {
            RunOnNewDatabase(connection =>
            {
                // Even an empty database gets one company, one workplace and two payment methods.
                Assert.Equal(1, Count(connection, "Company"));
                Assert.Equal(1, Count(connection, "Workplace"));
                Assert.Equal(2, Count(connection, "PaymentMethod"));
            }, "--empty");
        }

        [Fact]
        public void RetailCreatesTheStoreWithItsTillOnTheWebPosProfile()
        {
            RunOnNewDatabase(connection =>
            {
                // One till, joined to its display profile through ActionDisplayProfileId, shows
                // that the till has its profile; the store also gets products.
                Assert.Equal(1, Count(connection, "Pos"));
                Assert.Equal(1, Count(connection, "Pos p join DisplayProfile d on d.Id = p.ActionDisplayProfileId"));
                Assert.True(Count(connection, "Product") > 0);
            }, "--retail", "Toystore");
        }

        [Fact]
        public void LoadTestOpensTheTicketsThatDataRangesAsksFor()
        {
            // The load test reads its limits from DataRanges.txt in the current directory, one
            // name,value pair per line; the file is deleted afterwards.
            var ranges = Path.Combine(Environment.CurrentDirectory, "DataRanges.txt");
            File.WriteAllLines(ranges, new[] { "MAX_PRODUCTS,5", "MAX_CUSTOMERS,3", "MAX_SALE_LOCATIONS,2", "MAX_TICKETS,3", "MAX_TICKET_LINES,2" });
            try
            {
                RunOnNewDatabase(connection =>
                {
                    // Three tickets of two lines each give six ticket lines.
                    Assert.Equal(3, Count(connection, "Ticket"));
                    Assert.Equal(6, Count(connection, "TicketLine"));
                }, "--load-test");
            }
            finally
            {
                File.Delete(ranges);
            }
        }

        [Fact]
        public void RestaurantCreatesTheTillsTabletAndSmartphoneWithTheirProfilesAndTheSampleOffers()
        {
            RunOnNewDatabase(connection =>
            {
                // Three tills, each joined to a display profile, plus two offers and one kitchen
                // display.
                Assert.Equal(3, Count(connection, "Pos p join DisplayProfile d on d.Id = p.ActionDisplayProfileId"));
                Assert.Equal(2, Count(connection, "Offer"));
                Assert.Equal(1, Count(connection, "KitchenDisplay"));
            }, "--restaurant");
        }

        private static void RunOnNewDatabase(Action<SqlConnection> check, params string[] command)
        {
            // The default settings are loaded and only the database name is changed, to one of its
            // own for each test.
            var settings = new HibernateSettingsStore().Load();
            settings.DBName = "servercfg_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.DBName + ".cfg.xml");
            // The default file is copied and the settings are saved into the copy, so the
            // program's own configuration is left untouched.
            File.Copy(HibernateSettingsStore.DefaultNHibernateConfigurationFile, file);
            new HibernateSettingsStore(file).Save(settings);
            try
            {
                // --hibernate-file comes first, then the command and its parameters.
                var args = new CommandLineArgs(new[] { "--hibernate-file", file }.Concat(command).ToArray());
                new ContainerConfigurator().ConfigureContainer(args);

                // A Windows Forms timer fires only while a message loop runs on this thread, such
                // as that of a modal window the command shows; every 200 ms it closes every open
                // form.
                using (var closer = new System.Windows.Forms.Timer { Interval = 200 })
                {
                    // ToList copies the open forms first, because closing a form removes it from
                    // the collection being walked.
                    closer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(form => form.Close());
                    closer.Start();
                    CALVILIO.Stack.Castle.IoC.Resolve<ICommandFactory>().Create(args.CommandName).Execute(args);
                }

                // A new connection to the created database runs the checks.
                using (var connection = new SqlConnection(settings.ConnectionString))
                {
                    connection.Open();
                    check(connection);
                }
            }
            finally
            {
                File.Delete(file);
                // Clearing the pools releases connections that would keep the database in use and
                // make the drop fail.
                SqlConnection.ClearAllPools();
                // The drop runs on master, because a database can't be dropped while connected to
                // it.
                using (var connection = new SqlConnection(settings.GetMasterDBConnectionString()))
                {
                    connection.Open();
                    using (var drop = new SqlCommand("drop database [" + settings.DBName + "]", connection))
                        drop.ExecuteNonQuery();
                }
            }
        }

        private static int Count(SqlConnection connection, string from)
        {
            // The from argument is inserted as it is, so it may be a table or a join.
            using (var command = new SqlCommand("select count(*) from " + from, connection))
                return Convert.ToInt32(command.ExecuteScalar());
        }
    }
}
