/*
 * Supplies the VAT table as ten slots. Rows come from a Vats.default file in the application
 * folder when it exists and is not blank, otherwise from four built-in localized rates, and unused
 * slots up to id 10 are padded with empty entries.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Infrastructure.System;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace CALVILIO.POS.ServerCfgApplication.Services.Impl
{
    public class DefaultVatProvider : IDefaultVatProvider
    {
        private const string VAT_FILE = "Vats.default";

        private readonly IFileSystem fileSystem;
        private readonly ISystemEnvironment environment;

        public DefaultVatProvider(IFileSystem fileSystem, ISystemEnvironment environment)
        {
            this.fileSystem = fileSystem;
            this.environment = environment;
        }

        public IEnumerable<Vat> GetDefaultVats()
        {
            string vatFile = Path.Combine(this.environment.ApplicationLocation, VAT_FILE);
            if (this.fileSystem.ExistsFile(vatFile))
            {
                return LoadVats(this.fileSystem.ReadAllLines(vatFile));
            }

            return CreateDefaultVats();
        }

        private IEnumerable<Vat> LoadVats(string[] lines)
        {
            // Blank lines are dropped before Select numbers the rows, so ids run 1, 2, 3 without
            // gaps. Each line is a name and two decimals separated by semicolons, such as
            // Reduced;0.10;0.014, and ToArray parses them all here, so a line with fewer than
            // three fields throws at this point.
            Vat[] vats = lines.Where(x => !string.IsNullOrEmpty(x)).Select((line, index) =>
            {
                string[] columns = line.Split(';');
                return new Vat(
                    index + 1,
                    columns[0],
                    GetDecimal(columns[1]),
                    GetDecimal(columns[2]));
            }).ToArray();
            if (vats.Length == 0)
            {
                return this.CreateDefaultVats();
            }

            // Padding starts after the last id read: three rows give empty ids 4 to 10, and ten or
            // more rows add none.
            return vats.Concat(CreateEmptyVats(vats.Count() + 1, 10));
        }

        private IEnumerable<Vat> CreateDefaultVats()
        {
            return new[]
                   {
                   new Vat(1, Localize.Text(Res.Const.DEFAULT_DATA_LOADER_VAT1), 0, 0, true),
                   new Vat(2, Localize.Text(Res.Const.DEFAULT_DATA_LOADER_VAT2), 0.04m, 0.005m, true),
                   new Vat(3, Localize.Text(Res.Const.DEFAULT_DATA_LOADER_VAT3), 0.10m, 0.014m, true),
                   new Vat(4, Localize.Text(Res.Const.DEFAULT_DATA_LOADER_VAT4), 0.21m, 0.052m, true),
               }.Concat(CreateEmptyVats(5, 10));
        }

        private static IEnumerable<Vat> CreateEmptyVats(int fromId, int toId)
        {
            for (int i = fromId; i <= toId; i++)
            {
                yield return new Vat(i, string.Empty, 0, 0, false);
            }
        }

        private static decimal GetDecimal(string value)
        {
            // Invariant culture makes the dot the decimal separator whatever the machine's
            // regional settings.
            return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }
    }
}
