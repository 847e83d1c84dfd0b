using System;
using System.IO;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.ServerCfgApplication;
using CALVILIO.POS.ServerCfgApplication.Commands;
using CALVILIO.POS.ServerCfgApplication.IoC;
using Microsoft.Data.SqlClient;
using Xunit;

namespace ServerCfg.Tests
{
    /// <summary>
    /// Runs "--empty" as the program does (container from the arguments, command from the factory)
    /// against a database of its own on the local PostgreSQL (bash .ci/postgres).
    /// </summary>
    [Collection("Database")]
    public class CreateEmptyDBCommandTests
    {
        [Fact]
        public void EmptyCreatesTheDatabaseWithTheDefaultCompanyWorkplaceAndPaymentMethods()
        {
            var settings = new HibernateSettingsStore().Load();
            settings.DBName = "servercfg_" + Guid.NewGuid().ToString("N").Substring(0, 12);
            var file = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, settings.DBName + ".cfg.xml");
            File.Copy(HibernateSettingsStore.DefaultNHibernateConfigurationFile, file);
            new HibernateSettingsStore(file).Save(settings);
            try
            {
                var args = new CommandLineArgs("--hibernate-file", file, "--empty");
                new ContainerConfigurator().ConfigureContainer(args);

                CALVILIO.Stack.Castle.IoC.Resolve<ICommandFactory>().Create(args.CommandName).Execute(args);

                using (var connection = new SqlConnection(settings.ConnectionString))
                {
                    connection.Open();
                    Assert.Equal(1, Count(connection, "Company"));
                    Assert.Equal(1, Count(connection, "Workplace"));
                    Assert.Equal(2, Count(connection, "PaymentMethod"));
                }
            }
            finally
            {
                File.Delete(file);
                SqlConnection.ClearAllPools();
                using (var connection = new SqlConnection(settings.GetMasterDBConnectionString()))
                {
                    connection.Open();
                    using (var drop = new SqlCommand("drop database [" + settings.DBName + "]", connection))
                        drop.ExecuteNonQuery();
                }
            }
        }

        private static int Count(SqlConnection connection, string table)
        {
            using (var command = new SqlCommand("select count(*) from " + table, connection))
                return Convert.ToInt32(command.ExecuteScalar());
        }
    }
}
