/*
 * Runs each command of the integration services program against a local HTTP listener that acts as
 * the admin bus, then checks the request the listener received, the exit code and any file
 * written. The constructor saves POS settings that point the bus at the loopback address and a
 * free port. Each test starts Answer before running the command, so the listener is up when the
 * command posts, and waits on it afterwards, so the received request is set before the asserts.
 * Commands are built from options parsed as on the command line, and the shared received field
 * holds the test's single request.
 */
using System.Net;
using System.Net.Sockets;
using System.Text;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Bus.Common.Errors;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.IntegrationServices.Messages;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System.Impl;
using log4net;
using Xunit;

namespace IntegrationServices.Tests
{
    /// <summary>
    /// Each command posts its request to the admin bus named in pos.settings.xml; here that bus is
    /// a loopback listener that answers one request.
    /// </summary>
    public class CommandTests : IDisposable
    {
        /// <summary>
        /// Each instance gets its own temporary folder for input and output files; Dispose deletes
        /// it with its contents.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "is-tests-" + Guid.NewGuid().ToString("N"));
        private readonly int port = FreePort();
        /// <summary>
        /// Set on the listener's task and read only after that task has been waited on, so the test
        /// sees the value the task wrote.
        /// </summary>
        private AbstractMessage received;

        public CommandTests()
        {
            Directory.CreateDirectory(folder);
            // The settings go to the store's default file, which is why Dispose deletes
            // PosSettingsStore.DefaultSettingsFile.
            new PosSettingsStore().Save(new PosSettings { Server = "127.0.0.1", HttpAdminPort = port });
        }

        public void Dispose()
        {
            File.Delete(PosSettingsStore.DefaultSettingsFile);
            Directory.Delete(folder, true);
        }

        [Fact]
        public void Validate_sends_the_file_and_reports_the_servers_format_error()
        {
            var file = Write("data.xml", "<Data><Products/></Data>");
            // A reply with Success false makes the command end with VALIDATE_ERROR; the request
            // must still carry the file's text unchanged and name the sender as a POS.
            var bus = Answer(new ValidateDataResponse { Success = false, ErrorMessage = "Línea 1: falta Customers" });

            var result = Run(new ValidateCommand(), "--validate", file);
            bus.Wait();

            Assert.Equal(ExitCode.VALIDATE_ERROR, result);
            var request = Assert.IsType<ValidateDataRequest>(received);
            Assert.Equal("<Data><Products/></Data>", request.Data);
            Assert.Equal(MachineType.POS, request.Sender.MachineType);
        }

        [Fact]
        public void Import_sends_the_file_read_as_utf8_and_ends_ok_when_the_server_imports_it()
        {
            // The ñ checks that the file is read as UTF-8; Write saves it without a byte order
            // mark.
            var file = Write("data.xml", "<Data><Customer Name=\"Peña\"/></Data>");
            var bus = Answer(new ImportDataResponse { Success = true });

            var result = Run(new ImportCommand(), "--import", file);
            bus.Wait();

            Assert.Equal(ExitCode.OK, result);
            Assert.Equal("<Data><Customer Name=\"Peña\"/></Data>", Assert.IsType<ImportDataRequest>(received).Data);
        }

        [Fact]
        public void Export_asks_for_the_business_day_and_types_and_writes_the_reply_to_the_file()
        {
            var file = Path.Combine(folder, "out.xml");
            // The reply holds a non-ASCII character, so reading the written file back as UTF-8
            // checks the encoding of the output too.
            var bus = Answer(new ExportDataResponse { Data = "<Export>año</Export>" });

            var result = Run(new ExportCommand(), "--export", file, "2018-06-07", "invoices,deliverynotes");
            bus.Wait();

            Assert.Equal(ExitCode.OK, result);
            var request = Assert.IsType<ExportDataRequest>(received);
            // The date argument becomes the request's business day, and the types keep the order
            // given.
            Assert.Equal(new DateTime(2018, 6, 7), request.Params.BusinessDay);
            Assert.Equal(new[] { "invoices", "deliverynotes" }, request.Params.Types);
            Assert.Equal("<Export>año</Export>", File.ReadAllText(file, Encoding.UTF8));
        }

        [Fact]
        public void Export_master_writes_the_reply_to_the_file()
        {
            var file = Path.Combine(folder, "master.xml");
            var bus = Answer(new ExportMasterDataResponse { Data = "<Export><Customers/></Export>" });

            var result = Run(new ExportMasterCommand(), "--export-master", file, "customers");
            bus.Wait();

            Assert.Equal(ExitCode.OK, result);
            Assert.Equal(new[] { "customers" }, Assert.IsType<ExportMasterDataRequest>(received).Params.Types);
            Assert.Equal("<Export><Customers/></Export>", File.ReadAllText(file));
        }

        [Fact]
        public void Export_master_refused_by_the_server_ends_with_its_code_and_writes_no_file()
        {
            var file = Path.Combine(folder, "master.xml");
            // A ServerError reply instead of an export response ends with EXPORT_MASTER_ERROR, and
            // the command creates no output file.
            var bus = Answer(new ServerError { Message = "No autorizado" });

            var result = Run(new ExportMasterCommand(), "--export-master", file);
            bus.Wait();

            Assert.Equal(ExitCode.EXPORT_MASTER_ERROR, result);
            Assert.False(File.Exists(file));
        }

        [Fact]
        public void Import_without_a_server_ends_with_the_import_error_code()
        {
            // No listener is started, so the post to the free port fails and the command must turn
            // that into IMPORT_ERROR.
            var file = Write("data.xml", "<Data/>");

            Assert.Equal(ExitCode.IMPORT_ERROR, Run(new ImportCommand(), "--import", file));
        }

        private ExitCode Run(ICommand command, params string[] args)
        {
            // Parsing is asserted so that a bad argument list fails here rather than inside the
            // command.
            Assert.True(CommandLineOptions.TryParse(args, out var options));
            // The Context pairs the options with a Reporter that logs through log4net.
            var context = new Context(options, new Reporter(LogManager.GetLogger(typeof(CommandTests))));
            return command.Execute(context);
        }

        private string Write(string name, string content)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, content, new UTF8Encoding(false));
            return path;
        }

        /// <summary>
        /// Listens on the admin bus URL, keeps the request it gets and answers it with the reply.
        /// </summary>
        private Task Answer(AbstractMessage reply)
        {
            // The listener is started before the task is returned, so its prefix is registered
            // before the command sends anything.
            var listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/bus/");
            listener.Start();
            return Task.Run(() =>
            {
                try
                {
                    // GetContext blocks until a request arrives, and the task serves exactly that
                    // one request.
                    var httpContext = listener.GetContext();
                    var serializer = new JsonSerializer();
                    // The request body is read as UTF-8 with the same serializer that writes the
                    // reply.
                    received = serializer.Deserialize(httpContext.Request.InputStream, Encoding.UTF8);
                    var body = Encoding.UTF8.GetBytes(serializer.Serialize(reply));
                    httpContext.Response.ContentType = "application/json";
                    httpContext.Response.OutputStream.Write(body, 0, body.Length);
                    // Closing the response sends it to the command.
                    httpContext.Response.Close();
                }
                finally
                {
                    // The listener is stopped even if handling fails, which frees the port.
                    listener.Stop();
                }
            });
        }

        private static int FreePort()
        {
            // Binding to port 0 lets the system pick a free loopback port, which is read back and
            // released for the listener to use.
            var tcp = new TcpListener(IPAddress.Loopback, 0);
            tcp.Start();
            var port = ((IPEndPoint)tcp.LocalEndpoint).Port;
            tcp.Stop();
            return port;
        }
    }
}
