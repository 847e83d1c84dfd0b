// Part of the ReportViewer stand-in (see LocalReport.cs): what a render lays out, namely the
// report's parameters, then the texts of the text boxes and one table per data set of the report
// and of its subreports, in that order, before it is written as PDF or as a workbook.

using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace Microsoft.Reporting.WinForms
{
    internal class ReportLayout
    {
        public readonly List<KeyValuePair<string, string>> Parameters = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// The text of a text box (a string) or the rows of a data set (a ReportTable).
        /// </summary>
        public readonly List<object> Items = new List<object>();

        /// <summary>
        /// Adds what a report definition holds: the text of each text box (its paragraphs one a
        /// line; values that are expressions are left out, as the stand-in evaluates none) and, for
        /// each data set, a table titled with its name after the prefix, of the rows of the data
        /// source given under that name; as the renderer does, it refuses a data set with none.
        /// </summary>
        public void Add(XDocument definition, IEnumerable<ReportDataSource> dataSources, string titlePrefix)
        {
            var ns = definition.Root.Name.Namespace;
            foreach(var textbox in definition.Descendants(ns + "Textbox"))
            {
                var text = string.Join("\n", textbox.Descendants(ns + "Paragraph")
                    .Select(p => string.Concat(p.Descendants(ns + "Value").Select(v => v.Value).Where(v => !v.TrimStart().StartsWith("=")))));
                if(text.Trim().Length > 0)
                    Items.Add(text);
            }
            foreach(var dataSet in definition.Descendants(ns + "DataSet"))
            {
                var name = (string)dataSet.Attribute("Name");
                var dataSource = dataSources.LastOrDefault(ds => ds.Name == name);
                if(dataSource == null)
                    throw new InvalidOperationException("A data source instance has not been supplied for the data source '" + name + "'.");
                Items.Add(ReportTable.Create(titlePrefix + name, dataSource, dataSet));
            }
        }
    }

    internal class ReportTable
    {
        public string Title { get; private set; }
        public string[] Columns { get; private set; }
        public List<object[]> Rows { get; private set; }

        /// <summary>
        /// Reads the data source's rows; the columns are the fields that the data set declares.
        /// </summary>
        public static ReportTable Create(string title, ReportDataSource dataSource, XElement dataSet)
        {
            var ns = dataSet.Name.Namespace;
            var columns = dataSet.Elements(ns + "Fields").Elements(ns + "Field")
                .Select(f => (string)f.Element(ns + "DataField") ?? (string)f.Attribute("Name"))
                .ToArray();

            return new ReportTable
            {
                Title = title,
                Columns = columns,
                Rows = dataSource.GetRows().Select(row => columns.Select(column => ValueOf(row, column, dataSource.Name)).ToArray()).ToList()
            };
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
