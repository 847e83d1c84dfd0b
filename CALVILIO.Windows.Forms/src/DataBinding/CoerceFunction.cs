/*
 * Declares a callback that converts a raw value into the given property type.
 */
using System;

namespace CALVILIO.Windows.Forms.DataBinding;

public delegate object CoerceFunction(Type propertyType, object rawValue);
