// Part of the ReportViewer stand-in (see LocalReport.cs): what a render lays out, namely the
// report's parameters and one table per dataset, before it is written as PDF or as a workbook.

using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    internal class ReportLayout
    {
        public readonly List<KeyValuePair<string, string>> Parameters = new List<KeyValuePair<string, string>>();
        public readonly List<ReportTable> Tables = new List<ReportTable>();
    }

    internal class ReportTable
    {
        public string Title { get; private set; }
        public string[] Columns { get; private set; }
        public List<object[]> Rows { get; private set; }

        /// <summary>
        /// Reads the dataset's rows. The columns are the fields that the definition declares for a
        /// dataset of that name, or else the readable public properties of the first row.
        /// </summary>
        public static ReportTable Create(string title, ReportDataSource dataSource, XDocument definition)
        {
            var rows = dataSource.GetRows().ToList();
            var columns = DeclaredFields(definition, dataSource.Name);
            if(columns.Length == 0 && rows.Count > 0)
                columns = IsPlainValue(rows[0])
                    ? new[] { dataSource.Name }
                    : rows[0].GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .Where(p => p.CanRead && p.GetIndexParameters().Length == 0)
                        .Select(p => p.Name).ToArray();

            return new ReportTable
            {
                Title = title,
                Columns = columns,
                Rows = rows.Select(row => columns.Select(column => ValueOf(row, column, dataSource.Name)).ToArray()).ToList()
            };
        }

        private static string[] DeclaredFields(XDocument definition, string dataSetName)
        {
            if(definition == null || definition.Root == null)
                return new string[0];
            var ns = definition.Root.Name.Namespace;
            return definition.Descendants(ns + "DataSet")
                .Where(ds => (string)ds.Attribute("Name") == dataSetName)
                .Elements(ns + "Fields").Elements(ns + "Field")
                .Select(f => (string)f.Element(ns + "DataField") ?? (string)f.Attribute("Name"))
                .ToArray();
        }

        private static object ValueOf(object row, string column, string dataSourceName)
        {
            if(row == null)
                return null;
            if(IsPlainValue(row))
                return column == dataSourceName ? row : null;
            var property = row.GetType().GetProperty(column, BindingFlags.Public | BindingFlags.Instance);
            return property == null || property.GetIndexParameters().Length > 0 ? null : property.GetValue(row, null);
        }

        private static bool IsPlainValue(object value)
        {
            return value is string || value is IFormattable || value.GetType().IsPrimitive;
        }

        /// <summary>
        /// A value as the report shows it as text: numbers and dates in the current culture, binary
        /// data (images) by its size, collections of plain values as their items and collections of
        /// rows by their count.
        /// </summary>
        public static string Format(object value)
        {
            if(value == null)
                return "";
            if(value is byte[] bytes)
                return "[" + bytes.Length + " bytes]";
            if(value is IFormattable formattable)
                return formattable.ToString(null, CultureInfo.CurrentCulture);
            if(value is IEnumerable items && !(value is string))
            {
                var list = items.Cast<object>().ToList();
                return list.All(item => item == null || IsPlainValue(item))
                    ? string.Join(", ", list.Select(Format))
                    : "[" + list.Count + " rows]";
            }
            return value.ToString();
        }
    }
}
