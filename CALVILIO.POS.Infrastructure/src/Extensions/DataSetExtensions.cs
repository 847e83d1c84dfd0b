using System.Data;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.Extensions;

public static class DataSetExtensions
{
  public static void RemoveTable(this DataSet dataSet, string tableName)
  {
    dataSet.Tables.Remove(tableName);
  }

  public static void RemoveColumn(this DataSet dataSet, string tableName, string columnName)
  {
    dataSet.Tables[tableName].Columns.Remove(columnName);
  }

  public static void AddPrimaryKey(this DataSet dataSet, string tableName, params string[] columns)
  {
    // An empty column list is rejected; unknown names are skipped without error, so the key may
    // have fewer columns than asked for.
    Check.Require(columns != null && columns.Any(), "Al menos una columna debe ser PrimaryKey");

    var table = dataSet.Tables[tableName];

    table.PrimaryKey = table.Columns.Cast<DataColumn>().Where(x => columns.Contains(x.ColumnName)).ToArray();
  }

  public static void RemoveRows(this DataSet dataSet, string tableName, Func<DataRow, bool> where)
  {
    // Rows are copied to a list first because removing them while enumerating the collection would
    // fail.
    GetRows(dataSet, tableName).Where(where).ToList().ForEach(row => dataSet.Tables[tableName].Rows.Remove(row));
  }

  public static void RenameColumn(this DataSet dataSet, string tableName, string columnName, string newColumnName)
  {
    dataSet.Tables[tableName].Columns[columnName].ColumnName = newColumnName;
  }

  public static void RenameTable(this DataSet dataSet, string tableName, string newTableName)
  {
    dataSet.Tables[tableName].TableName = newTableName;
  }

  /// <summary>
  /// Añade una columna que no estará rellena y permitirá valor nulos
  /// </summary>
  public static DataColumn AddNullColumn<TColumnType>(this DataSet dataSet, string tableName, string columnName)
  {
    if (!dataSet.Tables.Contains(tableName))
    {
      throw new ArgumentException("El dataset no contiene la tabla {0} por lo que no se puede añadir la columna {1}".F(tableName, columnName));
    }

    var column = dataSet.Tables[tableName].Columns.Add(columnName, typeof(TColumnType));
    column.AllowDBNull = true;
    return column;
  }

  /// <summary>
  /// Añade una tabla vacía al dataset
  /// </summary>
  public static void AddEmptyTable(this DataSet dataSet, string tableName)
  {
    dataSet.Tables.Add(tableName);
  }

  /// <summary>
  /// Añade una columna con el valor indicado para todas las filas.
  /// Por eso no se permiten nulos y si la tabla tiene alguna fila se intentará ejecutar la función para cada una
  /// </summary>
  public static DataColumn AddNotNullColumn<TColumnType>(this DataSet dataSet, string tableName, string columnName, Func<DataRow, TColumnType> getValue)
  {
    // The column starts nullable so the existing rows can be filled one by one before the not-null
    // rule is applied.
    var column = AddNullColumn<TColumnType>(dataSet, tableName, columnName);
    foreach (var row in GetRows(dataSet, tableName))
    {
      row[column] = getValue(row);
    }

    // With no rows this succeeds at once; if getValue returned null for a row, setting AllowDBNull
    // to false throws.
    column.AllowDBNull = false;
    return column;
  }

  /// <summary>
  /// Añade una columna con el valor indicado para todas las filas.
  /// Por eso no se permiten nulos y si la tabla tiene alguna fila se pondrá el valor indicado
  /// </summary>
  public static DataColumn AddNotNullColumn<TColumnType>(this DataSet dataSet, string tableName, string columnName, TColumnType value)
  {
    var column = AddNullColumn<TColumnType>(dataSet, tableName, columnName);
    foreach (var row in GetRows(dataSet, tableName))
    {
      row[column] = value;
    }

    column.AllowDBNull = false;
    return column;
  }

  ///<summary>
  ///Obtiene las filas desde un DataSet
  ///</summary>
  public static IEnumerable<DataRow> GetRows(this DataSet dataSet, string tableName)
  {
    return dataSet.Tables[tableName].Rows.Cast<DataRow>();
  }

  ///<summary>
  ///Obtiene las filas desde un DataSet
  ///</summary>
  public static IEnumerable<DataRow> GetRows(this DataTable table)
  {
    return table.Rows.Cast<DataRow>();
  }

  ///<summary>
  ///Devuelve <code>true</code> si existe la columna
  ///</summary>
  public static bool ExistsColumn(this DataSet data, string tablename, string columnName)
  {
    // The column indexer returns null for an unknown name, but an unknown table throws instead of
    // returning false.
    return data.Tables[tablename].Columns[columnName] != null;
  }

  ///<summary>
  ///Devuelve <code>true</code> si la fila tiene la columna
  ///</summary>
  public static bool HasColumn(this DataRow row, string column)
  {
    return row.Table.Columns.Contains(column);
  }

  ///<summary>
  ///Devuelve el contenido de la columna nullable si existe
  ///</summary>
  public static bool? GetNullableBool(this DataRow row, string column)
  {
    var value = row[column];
    // A null column value gives null; any non-bool value fails the cast.
    return value != DBNull.Value ? (bool)value : null;
  }

  ///<summary>
  ///Devuelve el contenido de la columna como String
  ///</summary>
  public static string GetString(this DataRow row, string column)
  {
    return Convert.ToString(row[column]);
  }

  ///<summary>
  ///Devuelve el contenido de la columna como Guid
  ///</summary>
  public static Guid GetGuid(this DataRow row, string column)
  {
    return (Guid)row[column];
  }

  ///<summary>
  ///Devuelve el contenido de la columna como Int32
  ///</summary>
  public static int GetInt(this DataRow row, string column)
  {
    return (int)row[column];
  }

  ///<summary>
  ///Devuelve el contenido de la columna como DateTime
  ///</summary>
  public static DateTime GetDate(this DataRow row, string column)
  {
    return (DateTime)row[column];
  }

  /// <summary>
  /// Devuelve el contenido de la columna nullable si existe
  /// </summary>
  public static DateTime? GetNullableDate(this DataRow row, string column)
  {
    object value = row[column];
    return value != DBNull.Value ? (DateTime?)value : null;
  }

  ///<summary>
  ///Devuelve el contenido de la columna como Int64
  ///</summary>
  public static long GetLong(this DataRow row, string column)
  {
    return (long)row[column];
  }

  ///<summary>
  ///Devuelve el contenido de la columna nullable si existe
  ///</summary>
  public static int? GetNullableInt(this DataRow row, string column)
  {
    var value = row[column];
    return value != DBNull.Value ? (int)value : null;
  }

  ///<summary>
  ///Devuelve el contenido de la columna como Decimal
  ///</summary>
  public static decimal GetDecimal(this DataRow row, string column)
  {
    return (decimal)row[column];
  }

  ///<summary>
  ///Devuelve el contenido de la columna como Boolean
  ///</summary>
  public static bool GetBool(this DataRow row, string column)
  {
    return (bool)row[column];
  }

  ///<summary>
  ///Devuelve el contenido de la columna nullable si existe
  ///</summary>
  public static decimal? GetNullableDecimal(this DataRow row, string column)
  {
    var value = row[column];
    return value != DBNull.Value ? (decimal)value : null;
  }

  /// <summary>
  /// Configura cada DataColumn de la tabla con MappingType.Attribute y, en columnas
  /// DateTime, DateTimeMode.Unspecified.
  /// </summary>
  private static void ConfigureColumnMappings(DataTable table)
  {
    foreach (DataColumn column in table.Columns)
    {
      // Every column is written as an XML attribute instead of a child element, which keeps rows
      // compact.
      column.ColumnMapping = MappingType.Attribute;
      if (column.DataType == typeof(DateTime))
      {
        // El XML generado se consume en multitud de máquinas con una zona horaria distinta de
        // la del emisor; con Unspecified se guardan tal cual (hora wall-clock) sin reinterpretar.
        column.DateTimeMode = DataSetDateTime.Unspecified;
      }
    }
  }

  private static readonly Regex MsdataAttr = new(@"msdata:DataType\s*=\s*""([^""]+)""", RegexOptions.Compiled | RegexOptions.CultureInvariant);
  // Solo los atributos asamblados de System.Private.CoreLib (tipos .NET base). NO se elimina
  // el ", Version=" de ensamblados de usuario, p. ej. "CALVILIO.Common.SimpleType, CALVILIO.Common,
  // Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", para poder re-resolver el tipo.
  private static readonly Regex AssemblyQualifier = new(@",\s*(?:System\.Private\.CoreLib)(?:\s*,[^""\]\)]*)?", RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);

  /// <summary>
  /// Las columnas de tipos del framework generan un atributo msdata:DataType con el nombre
  /// asamblado del ensamblado donde se serializa; en .NET Core / .NET 5+ es
  /// System.Private.CoreLib, que .NET Framework no sabe resolver.
  /// Esta función elimina ese calificador de ensamblado en los tipos "System.*", dejando el
  /// nombre corto (p. ej. "System.Int32"). Los tipos de otros ensamblados no se tocan.
  /// </summary>
  private static string MakeMsdataDataTypesPortable(string xml)
  {
    return MsdataAttr.Replace(xml, m =>
    {
      var typeName = m.Groups[1].Value;
      // Si es un tipo del SDK (empieza por "System.") quita solo el atributo de ensamblado
      // de System.Private.CoreLib, de forma que ambos frameworks lean el mismo string CLR.
      if (typeName.StartsWith("System.", StringComparison.Ordinal))
      {
        // E.g. "System.Int32, System.Private.CoreLib, Version=…" becomes "System.Int32".
        typeName = AssemblyQualifier.Replace(typeName, "");
      }

      return "msdata:DataType=\"" + typeName + "\"";
    });
  }

  /// <summary>
  /// Escribe el DataTable como XML y normaliza los atributos msdata:DataType
  /// (ver MakeMsdataDataTypesPortable) para que el XML sea legible en .NET Framework y .NET Core/.NET 5+.
  /// </summary>
  public static string ToXml(this DataTable dataTable)
  {
    ConfigureColumnMappings(dataTable);

    using var writer = new StringWriter();
    // Mappings are set first so the DateTime mode and attribute layout apply to the written XML.
    dataTable.WriteXml(writer);
    return MakeMsdataDataTypesPortable(writer.ToString());
  }

  /// <summary>
  /// Escribe el DataSet como XML y normaliza los atributos msdata:DataType
  /// (ver MakeMsdataDataTypesPortable) para que el XML sea legible tanto en .NET Framework
  /// como en .NET Core/.NET 5+.
  /// Antes de escribir se llama a ConfigureColumnMappings en cada tabla.
  /// </summary>
  public static string ToXml(this DataSet dataSet, bool includeSchema = false)
  {
    foreach (DataTable table in dataSet.Tables)
    {
      ConfigureColumnMappings(table);

      // Repeats the Unspecified mode already applied by ConfigureColumnMappings; it has no further
      // effect.
      foreach (DataColumn column in table.Columns)
      {
        if (column.DataType == typeof(DateTime))
        {
          column.DateTimeMode = DataSetDateTime.Unspecified;
        }
      }
    }

    using var writer = new StringWriter();
    // Without includeSchema the reader has to infer column types, so everything comes back as
    // strings.
    dataSet.WriteXml(writer, includeSchema ? XmlWriteMode.WriteSchema : XmlWriteMode.IgnoreSchema);
    return MakeMsdataDataTypesPortable(writer.ToString());
  }

  /// <summary>
  /// Reconstruye un DataSet a partir de su representación XML
  /// </summary>
  public static DataSet ToDataSet(this string serializedDataSet)
  {
    using StringReader sr = new(serializedDataSet);
    DataSet dataSet = new();
    // The schema is inferred from the XML unless it was written with an inline schema.
    dataSet.ReadXml(sr);
    return dataSet;
  }
}
