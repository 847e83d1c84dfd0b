/*
 * Runs the IntegrationServices executable under mono against a server with the integration module
 * on. Input files and the exported file live in a temporary folder that is created per test and
 * deleted in Dispose. The constructor adds an in-memory IntegrationServices licence to the
 * server's container before any test runs. Imported rows are read back with SQL filtered to ids
 * above 9000, so only rows coming from the file are compared.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using CALVILIO.POS.Common.Licensing;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Licensing;
using CALVILIO.Stack.Persistence;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// IntegrationServices.exe against the server with its integration module on. The licence check
    /// stays in force: each test adds an IntegrationServices licence to the server's container itself.
    /// </summary>
    public class IntegrationImportTests : ServerOverHttp
    {
        /// <summary>
        /// Family 9002 appears before its parent 9001, so the import must resolve ParentFamilyId
        /// whatever the order. Customer 9102 has only a fiscal name, and its other columns are
        /// expected to be empty.
        /// </summary>
        private const string MasterData = @"<?xml version=""1.0"" encoding=""utf-8"" standalone=""yes""?>
<Export>
  <Families>
    <Family Id=""9002"" Name=""Zumos"" ParentFamilyId=""9001"" />
    <Family Id=""9001"" Name=""Bebidas"" />
  </Families>
  <Products>
    <Product Id=""9011"" Name=""Zumo de naranja"" FamilyId=""9002"" VatId=""1"" />
  </Products>
  <Customers>
    <Customer Id=""9101"" FiscalName=""Frutas Peña SL"" Cif=""B12345678"" Street=""Calle Mayor 1"" City=""Teruel"" Region=""Teruel"" ZipCode=""44001"" />
    <Customer Id=""9102"" FiscalName=""Ana López"" />
  </Customers>
</Export>";

        private readonly string folder = Path.Combine(Path.GetTempPath(), "is-import-" + Guid.NewGuid().ToString("N"));

        public IntegrationImportTests() : base(x => x.EnableIntegrationServicesModule = true)
        {
            Directory.CreateDirectory(folder);
            IoC.Container.Resolve<LicenseContainer>().Add(License.Classic("12345-12345-12345-12345-12345", "MACHINE-1", new LicenseOwner(), "IntegrationServices", 1, LicensingMode.Perpetual, null));
        }

        public override void Dispose()
        {
            // Removes the files before the server is disposed. The folder always exists here
            // because the constructor created it.
            Directory.Delete(folder, true);
            base.Dispose();
        }

        [Fact]
        public void A_master_file_validates_and_imports_with_its_ids_and_relations()
        {
            var file = Write("master.xml", MasterData);

            // Item1 is the exit code: 0 means the file validated.
            Assert.Equal(0, RunIntegrationServices("--validate", file).Item1);
            var import = RunIntegrationServices("--import", file);
            // The program's output serves as the failure message, so a failed import shows what it
            // printed.
            Assert.True(import.Item1 == 0, import.Item2);

            // Query rows are columns joined by "|", with a null column as empty text. A root
            // family therefore ends in "|".
            Assert.Equal(new[] { "9001|Bebidas|", "9002|Zumos|9001" }, Query("select Id, Name, ParentFamilyId from Family where Id > 9000 order by Id"));
            Assert.Equal(new[] { "9011|Zumo de naranja|9002" }, Query("select Id, Name, FamilyId from Product where Id > 9000"));
            Assert.Equal(new[] { "9101|Frutas Peña SL|Calle Mayor 1|Teruel|44001", "9102|Ana López|||" },
                Query("select Id, FiscalName, Street, City, ZipCode from Customer where Id > 9000 order by Id"));

            // The ids the database gives next follow the imported ones.
            using (UnitOfWork.Start())
            using (var tx = UnitOfWork.Current.BeginTransaction())
            {
                var family = new Family("Nueva");
                UnitOfWork.CurrentSession.Save(family);
                tx.Commit();
                // A family saved after the import must get an id above 9002, the highest imported
                // id, so new rows do not collide with imported ones.
                Assert.True(family.Id > 9002, family.Id.ToString());
            }
        }

        [Fact]
        public void The_master_export_validates_and_an_item_missing_a_required_attribute_is_reported()
        {
            var exported = Path.Combine(folder, "export.xml");
            // The current master data is exported and must validate as it is written.
            Assert.Equal(0, RunIntegrationServices("--export-master", exported).Item1);
            var validation = RunIntegrationServices("--validate", exported);
            Assert.True(validation.Item1 == 0, validation.Item2);

            // Removing VatId from the one product leaves an otherwise valid file. Validation must
            // then exit nonzero and name both the section and the attribute.
            var file = Write("bad.xml", MasterData.Replace(@" VatId=""1""", ""));
            validation = RunIntegrationServices("--validate", file);

            Assert.NotEqual(0, validation.Item1);
            Assert.Contains("Products", validation.Item2);
            Assert.Contains("VatId", validation.Item2);
        }

        private string Write(string name, string content)
        {
            var path = Path.Combine(folder, name);
            File.WriteAllText(path, content);
            return path;
        }

        /// <summary>IntegrationServices.exe as a user runs it (its own build); its exit code and what it printed.</summary>
        private static Tuple<int, string> RunIntegrationServices(params string[] args)
        {
            var exe = PartProgram("IntegrationServices", "IntegrationServices.exe");
            // Each argument is wrapped in double quotes, so paths containing spaces reach the
            // program as one argument. The working directory is the executable's own folder.
            var start = new ProcessStartInfo("mono", "\"" + exe + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(exe)
            };
            using (var process = Process.Start(start))
            {
                // Standard output is read to the end before waiting. Waiting first could block for
                // good once the pipe buffer fills.
                var output = process.StandardOutput.ReadToEnd();
                // The process gets at most 120000 ms, two minutes, to exit.
                Assert.True(process.WaitForExit(120000), "IntegrationServices did not end");
                return Tuple.Create(process.ExitCode, output);
            }
        }
    }
}
