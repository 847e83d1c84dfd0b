/*
 * Checks CommandLineOptions.TryParse, which maps a switch to a process type and reads a file name,
 * an optional date and an optional comma-separated list of export types. It also runs the program
 * itself with bad arguments. Parsing returns false rather than throwing on an unknown switch, a
 * wrong number of values, a date in another form or a type it doesn't accept.
 */
using System.Diagnostics;
using Xunit;

namespace IntegrationServices.Tests
{
    public class CommandLineOptionsTests
    {
        [Fact]
        public void Export_with_date_and_types_reads_the_date_and_lower_cases_the_types()
        {
            // Types are split at the comma and lower-cased, so mixed case is accepted; the date is
            // given in year-month-day form.
            Assert.True(CommandLineOptions.TryParse(new[] { "--export", "data.xml", "2018-06-07", "DeliveryNotes,salesorders" }, out var options));

            Assert.Equal(CommandLineOptions.ProcessType.Export, options.Type);
            Assert.Equal("data.xml", options.FileName);
            Assert.Equal(new DateTime(2018, 6, 7), options.BusinessDate);
            Assert.Equal(new[] { "deliverynotes", "salesorders" }, options.ExportTypes);
        }

        [Fact]
        public void Export_without_date_uses_today_and_every_type()
        {
            Assert.True(CommandLineOptions.TryParse(new[] { "--export", "data.xml" }, out var options));

            // Without a date the business date is today, and without types the list holds all nine
            // export types.
            Assert.Equal(DateTime.Today, options.BusinessDate);
            Assert.Equal(9, options.ExportTypes.Length);
        }

        /// <summary>
        /// The cases, in order: a date with slashes, a list with a type export doesn't accept, a
        /// master export with a type it doesn't accept, an extra value after an import's file,
        /// validate without a file, and an unknown switch.
        /// </summary>
        [Theory]
        [InlineData("--export", "data.xml", "07/06/2018")]
        [InlineData("--export", "data.xml", "2018-06-07", "invoices,tickets")]
        [InlineData("--export-master", "data.xml", "customers,tickets")]
        [InlineData("--import", "data.xml", "extra")]
        [InlineData("--validate")]
        [InlineData("--unknown", "data.xml")]
        public void Rejects_a_wrong_date_an_unknown_type_a_wrong_count_or_switch(params string[] args)
        {
            Assert.False(CommandLineOptions.TryParse(args, out _));
        }

        [Fact]
        public void Export_master_all_stands_for_every_master_type()
        {
            // "all" and an empty list must give the same types, and those include
            // customerspecialprices.
            Assert.True(CommandLineOptions.TryParse(new[] { "--export-master", "data.xml", "all" }, out var all));
            Assert.True(CommandLineOptions.TryParse(new[] { "--export-master", "data.xml" }, out var none));

            Assert.Equal(CommandLineOptions.ProcessType.ExportMaster, all.Type);
            Assert.Contains("customerspecialprices", all.ExportTypes);
            Assert.Equal(none.ExportTypes, all.ExportTypes);
        }

        [Fact]
        public void The_program_shows_usage_and_exits_with_its_code_on_bad_arguments()
        {
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IntegrationServices.exe");
            // --import with no file name is a wrong argument count, so the program prints its
            // usage and exits.
            var start = new ProcessStartInfo("mono", $"\"{exe}\" --import")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetTempPath()
            };

            using var process = Process.Start(start);
            // Reading all output before waiting keeps a full pipe from blocking the program.
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            Assert.Contains("Parámetros de línea de comandos incorrectos.", output);
            Assert.Contains("ais --validate <file_name>", output);
            // An exit code reaches the parent process only as its low eight bits, so the enum
            // value is masked with 0xff before comparing.
            Assert.Equal((int)ExitCode.INVALID_COMMAND_LINE_ARGUMENTS & 0xff, process.ExitCode);
        }
    }
}
