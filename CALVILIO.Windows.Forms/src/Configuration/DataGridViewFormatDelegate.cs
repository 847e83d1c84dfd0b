/*
 * Declares a callback type that turns a value of any type into its display string.
 */
namespace CALVILIO.Windows.Forms.Configuration;

public delegate string DataGridViewFormatDelegate(object value);
