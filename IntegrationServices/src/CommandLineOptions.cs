/*
 * Turns the raw argument array into typed options. TryParse picks one of four parsers from the
 * first argument; each parser checks the argument count and sets Type and FileName, and the two
 * export modes also fill ExportTypes. Only the plain export parser sets BusinessDate. The setters
 * are private, so only these parsers fill an instance. ShowUsage prints the help text that Program
 * shows after a failed parse.
 */
using System;
using System.Linq;

namespace IntegrationServices
{
    public class CommandLineOptions
    {
        /// <summary>
        /// Each value selects a command class in CommandFactory and the parser that fills the other
        /// properties; Import is the default value because it comes first.
        /// </summary>
        public enum ProcessType
        {
            Import,
            Export,
            ExportMaster,
            Validate
        }

        public ProcessType Type { get; private set; }

        /// <summary>
        /// Input path for import and validate, output path for both export modes.
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Set only by the export parser; for the other modes it keeps the default DateTime value.
        /// </summary>
        public DateTime BusinessDate { get; private set; }

        /// <summary>
        /// Lowercased type names checked against the parser's allowed list; left null for import
        /// and validate.
        /// </summary>
        public string[] ExportTypes { get; private set; }

        /// <summary>
        /// Writes help to standard output only, not to the log; the type names listed mirror the
        /// arrays the two export parsers accept, with all as an extra keyword for master data.
        /// </summary>
        public static void ShowUsage()
        {
            Console.Out.WriteLine("");
            Console.Out.WriteLine("Uso:");
            Console.Out.WriteLine("");
            Console.Out.WriteLine("* Importar un fichero con los datos maestros");
            Console.Out.WriteLine("    ais --import <file_name>");
            Console.Out.WriteLine("    Parámetros:");
            Console.Out.WriteLine("    <file_name>: nombre del fichero a importar (obligatorio)");
            Console.Out.WriteLine("");
            Console.Out.WriteLine("* Exportar a un fichero ventas y movimientos de caja");
            Console.Out.WriteLine("    ais --export <file_name> [date | types]");
            Console.Out.WriteLine("    Parámetros:");
            Console.Out.WriteLine("    <file_name>: nombre del fichero generado (obligatorio)");
            Console.Out.WriteLine("    [date]: fecha de negocio cuyos datos se desea exportar.");
            Console.Out.WriteLine("            El formato debe ser aaaa-mm-dd, ej: 2012-12-28");
            Console.Out.WriteLine("            Si no se indica fecha, se usará la fecha actual.");
            Console.Out.WriteLine("    [types]: datos que se quieren exportar. Si se omite se");
            Console.Out.WriteLine("             exportarán todos los datos maestros.");
            Console.Out.WriteLine("             Si se indica, debe de indicarse también el parámetro [date].");
            Console.Out.WriteLine("             Puede limitar los datos a exportar incluyendo los valores que desee");
            Console.Out.WriteLine("             separados por comas. Los valores disponibles son:");
            Console.Out.WriteLine("             - cashtransactions: movimientos de caja");
            Console.Out.WriteLine("             - deliverynotes: albaranes");
            Console.Out.WriteLine("             - salesorders: pedidos");
            Console.Out.WriteLine("             - invoices: facturas");
            Console.Out.WriteLine("             - poscloseouts: cierres de caja");
            Console.Out.WriteLine("             - systemcloseouts: cierres de sistema");
            Console.Out.WriteLine("             - purchaseorders: pedidos a proveedor");
            Console.Out.WriteLine("             - incomingdeliverynotes: albaranes de entrada");
            Console.Out.WriteLine("             - purchaseinvoices: facturas de proveedor");
            Console.Out.WriteLine("    Ejemplo: Exportar solo albaranes y pedidos de venta del día 7 de Junio de 2018");
            Console.Out.WriteLine("             ais --export data.xml 2018-06-07 deliverynotes,salesorders");
            Console.Out.WriteLine("");
            Console.Out.WriteLine("* Exportar a un fichero los datos maestros");
            Console.Out.WriteLine("    ais --export-master <file_name> [types]");
            Console.Out.WriteLine("    Parámetros:");
            Console.Out.WriteLine("    <file_name>: nombre del fichero generado (obligatorio)");
            Console.Out.WriteLine("    [types]: datos que se quieren exportar. Si se omite se");
            Console.Out.WriteLine("             exportarán todos los datos maestros. Puede limitar");
            Console.Out.WriteLine("             los datos a exportar incluyendo los valores que desee");
            Console.Out.WriteLine("             separados por comas. Los valores disponibles son:");
            Console.Out.WriteLine("             - all: incluye todos los datos exportables");
            Console.Out.WriteLine("             - products: productos");
            Console.Out.WriteLine("             - menus: menús");
            Console.Out.WriteLine("             - customers: clientes");
            Console.Out.WriteLine("             - families: familias");
            Console.Out.WriteLine("             - users: usuarios");
            Console.Out.WriteLine("             - vats: tipos de impuestos");
            Console.Out.WriteLine("             - pricelists: tarifas");
            Console.Out.WriteLine("             - customerspecialprices: precios especiales por cliente");
            Console.Out.WriteLine("             - salecenters: centros de venta");
            Console.Out.WriteLine("             - series: series de documentos");
            Console.Out.WriteLine("             - paymentmethods: formas de pago");
            Console.Out.WriteLine("             - preparationtypes: tipos de preparación");
            Console.Out.WriteLine("             - preparationorders: órdenes de preparación");
            Console.Out.WriteLine("             - offers: promociones");
            Console.Out.WriteLine("             - predefinednotes: notas predefinidas");
            Console.Out.WriteLine("             - suppliers: proveedores");
            Console.Out.WriteLine("             - warehouses: almacenes");
            Console.Out.WriteLine("             - stocks: stock por producto y almacén");
            Console.Out.WriteLine("             - workplacessummary: estructura de locales, tpvs y almacenes");
            Console.Out.WriteLine("    Ejemplo: Exportar sólo clientes y usuarios:");
            Console.Out.WriteLine("             ais --export-master data.xml customers,users");
            Console.Out.WriteLine("");
            Console.Out.WriteLine("* Validar un fichero");
            Console.Out.WriteLine("    ais --validate <file_name>");
            Console.Out.WriteLine("    Parámetros:");
            Console.Out.WriteLine("    <file_name>: nombre del fichero a validar (obligatorio)");
        }

        /// <summary>
        /// The out value is always a new instance, even on failure, so callers must check the
        /// return value before using it; after a false result Type may still be Import, its
        /// default, with no file name.
        /// </summary>
        public static bool TryParse(string[] args, out CommandLineOptions options)
        {
            options = new CommandLineOptions();

            // Every mode needs at least a flag and a file name, so an empty array or a lone flag
            // fails before any flag is examined.
            if (args.Length < 2)
            {
                return false;
            }

            // Flags are compared exactly and case-sensitively; an unknown first argument falls
            // through to the final false.
            if (args[0] == "--import")
            {
                return TryParseImport(args, options);
            }
            if (args[0] == "--export")
            {
                return TryParseExport(args, options);
            }
            if (args[0] == "--export-master")
            {
                return TryParseExportMaster(args, options);
            }
            if (args[0] == "--validate")
            {
                return TryParseValidate(args, options);
            }

            return false;
        }

        private static bool TryParseImport(string[] args, CommandLineOptions options)
        {
            // Extra trailing arguments are rejected rather than ignored.
            if (args.Length != 2)
            {
                return false; // 2 arguments needed: --import <file_name>
            }

            options.Type = ProcessType.Import;
            options.FileName = args[1];

            return true;
        }

        private static bool TryParseValidate(string[] args, CommandLineOptions options)
        {
            if (args.Length != 2)
            {
                return false; // 2 arguments needed: --validate <file_name>
            }

            options.Type = ProcessType.Validate;
            options.FileName = args[1];

            return true;
        }

        private static bool TryParseExport(string[] args, CommandLineOptions options)
        {
            // Default set used when no types are given; any list the user supplies must be a
            // subset of it.
            var allTypes = new[] { "cashtransactions", "deliverynotes", "salesorders", "invoices", "poscloseouts", "systemcloseouts", "purchaseorders", "incomingdeliverynotes", "purchaseinvoices" };

            // Accepts two, three or four arguments: flag and file, then an optional date, then an
            // optional type list that is only reachable after a date.
            if (args.Length is < 2 or > 4)
            {
                return false;
            }

            // Type and FileName are written before the date and types are checked, so a false
            // return can still leave a partly filled object.
            options.Type = ProcessType.Export;
            options.FileName = args[1];

            // Starts true so the two-argument case, which parses no date, succeeds.
            var validDate = true;
            //No hay fecha de negocio  ni tipos -> Fecha de negocio hoy, y se exportan todos los datos
            if (args.Length == 2)
            {
                // DateTime.Today is local time with a zero time of day.
                options.BusinessDate = DateTime.Today;
                options.ExportTypes = allTypes;
            }
            //Hay fecha de negocio y no hay tipos -> Fecha de negocio indicada y se exportan todos los datos
            else if (args.Length == 3)
            {
                // The format is exact and culture-independent, so a single-digit month or day or
                // any time part makes parsing fail; on failure the default DateTime is still
                // stored and false is returned at the end.
                validDate = DateTime.TryParseExact(args[2], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out DateTime date);
                options.BusinessDate = date;
                options.ExportTypes = allTypes;
            }
            //Hay fecha de negocio y hay tipos -> Fecha de negocio indicada y se exportan los escogidos
            else
            {
                // Same exact-format parse as the three-argument branch; its result is only
                // returned after the type list has been checked.
                validDate = DateTime.TryParseExact(args[2], "yyyy-MM-dd", System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.AssumeLocal, out DateTime date);
                options.BusinessDate = date;

                // Splits the fourth argument on commas and lowercases each piece, so
                // Invoices,SalesOrders becomes invoices and salesorders; pieces are not trimmed,
                // so a space after a comma or an empty piece from a trailing comma does not match
                // an allowed name.
                var types = args[3].Split(',')
                                   .Select(x => x.ToLower())
                                   .ToArray();

                // check all include types are valid
                if (types.Any(type => !allTypes.Contains(type)))
                {
                    // Reached when any name is outside allTypes, so one unknown name rejects the
                    // whole list; duplicates pass and are kept as given.
                    return false;
                }

                options.ExportTypes = types;
            }

            // A bad date makes the result false only here, after the other fields have been
            // filled.
            return validDate;
        }

        private static bool TryParseExportMaster(string[] args, CommandLineOptions options)
        {
            // Allowed master data names; the same array is the default when no list is given and
            // the expansion for the all keyword.
            var allMasterTypes = new[]
            {
                "vats",
                "series",
                "pricelists",
                "customers",
                "products",
                "menus",
                "users",
                "families",
                "salecenters",
                "series",
                "paymentmethods",
                "preparationtypes",
                "preparationorders",
                "offers",
                "predefinednotes",
                "suppliers",
                "warehouses",
                "stocks",
                "workplacessummary",
                "customerspecialprices"
            };

            // Only flag and file, or flag, file and one type list; this mode takes no date.
            if (args.Length is not 2 and not 3)
            {
                return false;
            }

            options.Type = ProcessType.ExportMaster;
            options.FileName = args[1];

            //Export all if no tyoes indicated
            // or just the types indicated
            if (args.Length == 3)
            {
                //Special types: all -> means all the master types
                if (args[2] == "all")
                {
                    // The exact keyword all is replaced in the argument array itself by the
                    // comma-joined master list, so it goes through the same split and check as a
                    // user list and selects every master type.
                    args[2] = string.Join(",", allMasterTypes);
                }
                // Same split-and-lowercase step as the export parser, without trimming; for
                // example customers,USERS gives customers and users.
                var types = args[2].Split(',')
                                   .Select(x => x.ToLower())
                                   .ToArray();

                // check all include types are valid
                if (types.Any(type => !allMasterTypes.Contains(type)))
                {
                    // One unknown name rejects the whole list before ExportTypes is set.
                    return false;
                }

                options.ExportTypes = types;
            }
            else
            {
                // Without a list the full array is used as it stands.
                options.ExportTypes = allMasterTypes;
            }

            // No date is involved here, so reaching this point always means success.
            return true;
        }
    }
}
