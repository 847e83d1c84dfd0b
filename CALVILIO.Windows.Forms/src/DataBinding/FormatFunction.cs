/*
 * Declares a callback that renders an object as its display string.
 */
namespace CALVILIO.Windows.Forms.DataBinding;

public delegate string FormatFunction(object obj);
