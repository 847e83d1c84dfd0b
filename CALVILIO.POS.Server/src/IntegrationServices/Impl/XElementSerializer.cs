/*
 * Converts model objects to and from LINQ to XML trees by reflecting over their public properties.
 * Deserialize creates an instance through its parameterless constructor and fills each writable
 * property through GetValue, which first asks the nested custom deserializers, then takes the
 * array, primitive or composite path, recursing into Deserialize for nested objects and array
 * items. Serialize builds an element named by InferName and writes each readable property through
 * SerializeProperty, which likewise tries the custom serializers before its own paths. Optional
 * wrapper types decide whether a missing value throws, is reported as NotFound, is skipped, or is
 * written empty.
 */
using System;
using System.Data;
using System.Xml.Linq;
using System.Linq;
using System.Reflection;
using System.Drawing;
using System.Globalization;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
   // This class is NOT generic.
   // It only works with AGORA.
   // This class attempts to
   // - be an extremely lightweight replacement for Json or XML deserializers, but with more flexibility
   // - based on the LINQ to XML engine
   // - turning objects into XML and viceversa
   // - allow you to set properties as XAttributes or XElements, that's what offers the higher flexibility
   // - offers support for almost all AGORA classes alright with no extra code
   // - explicitly mark properties as "Optional/OptionalNullable/Null" so we know what to do depending on the state
   //   action when marked as null, or not set, etc...

   public static class XElementSerializer
   {
      // If a type is found in this list, use the custom deserializer instead (allows for extra customization)
      private static readonly ICustomDeserializer[] CUSTOM_DESERIALIZERS = (
             from x in typeof(XElementSerializer).GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic)
             where x.IsConcreteType() && CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<ICustomDeserializer>(x)
             select Activator.CreateInstance(x)
             ).Cast<ICustomDeserializer>()
              .ToArray();

      /// <summary>
      /// Every nested class that implements this interface is instantiated once into
      /// CUSTOM_DESERIALIZERS. Deserialize receives the element that owns the property, not a child
      /// named after it, so implementations read attributes or the element's own name directly.
      /// </summary>
      private interface ICustomDeserializer
      {
         bool CanDeserialize(PropertyInfo property);
         object Deserialize(XElement element, PropertyInfo property);
      }

      /// <summary>
      /// Serialize receives the owning element and the object that holds the property, not the
      /// property's value, so implementations call property.GetValue themselves and may add
      /// attributes to the element or rename it.
      /// </summary>
      private interface ICustomSerializer
      {
         bool CanSerialize(PropertyInfo property);
         void Serialize(XElement element, PropertyInfo property, object value);
      }

      // If a type is found in this list, use the custom serializer instead (allows for extra customization)
      private static readonly ICustomSerializer[] CUSTOM_SERIALIZERS = (
             from x in typeof(XElementSerializer).GetNestedTypes(BindingFlags.Public | BindingFlags.NonPublic)
             where x.IsConcreteType() && CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<ICustomSerializer>(x)
             select Activator.CreateInstance(x)
            ).Cast<ICustomSerializer>()
             .ToArray();
      private class TicketTypeDeserializer : ICustomDeserializer
      {
         public bool CanDeserialize(PropertyInfo property)
         {
            // Matches any property of type TicketType, whatever class declares it.
            return property.PropertyType == typeof(TicketType);
         }

         public object Deserialize(XElement element, PropertyInfo property)
         {
            // The attribute holds a boolean: "true" maps to VatIncluded, anything parsed as false
            // maps to VatNotIncluded. A missing attribute throws on .Value.
            return Convert.ToBoolean(element.Attribute(property.Name).Value, CultureInfo.InvariantCulture) ? TicketType.VatIncluded : TicketType.VatNotIncluded;
         }
      }

      private class DocumentTypeDeserializer : ICustomDeserializer
      {
         public bool CanDeserialize(PropertyInfo property)
         {
            return property.PropertyType == typeof(DocumentType);
         }

         public object Deserialize(XElement element, PropertyInfo property)
         {
            // Falls back to the element's own name when no attribute is present, which mirrors
            // DocumentTypeSerializer renaming the element to the enum value. Enum.Parse ignores
            // case here and throws on a name that is not a DocumentType member.
            string value = element.Attribute(property.Name) != null ? element.Attribute(property.Name).Value : element.Name.ToString();
            return (DocumentType)Enum.Parse(typeof(DocumentType), value, ignoreCase: true);
         }
      }

      private class TicketDocumentReferenceDeserializer : ICustomDeserializer
      {
         public bool CanDeserialize(PropertyInfo property)
         {
            return property.DeclaringType == typeof(TicketModel) && property.Name == "DocumentReference";
         }

         public object Deserialize(XElement element, PropertyInfo property)
         {
            // Starts at the given element and climbs through its parents until one carries a Serie
            // or a Number attribute. Some ancestor-or-self must have one of them, or the loop
            // steps past the root to null.
            XElement parent = element;
            while (parent.Attribute("Serie") == null && parent.Attribute("Number") == null)
               parent = parent.Parent;
            string serie = parent.Required<string>("Serie", false);
            int number = parent.Required<int>("Number", false);
            // For example, Serie "A" and Number 12 produce "A-12".
            return string.Format("{0}-{1}", serie, number);
         }
      }

      private class InlineDeserializer : ICustomDeserializer
      {
         public bool CanDeserialize(PropertyInfo property)
         {
            // Properties marked SerializeInline are read from the owning element itself rather
            // than from a child. This mirrors AddSerializedObject, which merges the inline
            // object's attributes and elements into its parent.
            return property.HasAttribute<SerializeInline>();
         }

         public object Deserialize(XElement element, PropertyInfo property)
         {
            return XElementSerializer.Deserialize(element, property.PropertyType);
         }
      }

      private class ColorSerializer : ICustomSerializer
      {
         public bool CanSerialize(PropertyInfo property)
         {
            // Matches a plain Color or an Optional wrapper whose underlying type is Color.
            if (property.PropertyType == typeof(Color))
               return true;
            if (property.PropertyType.IsOptional())
               return property.PropertyType.GetUnderlyingType() == typeof(Color);
            return false;
         }

         public void Serialize(XElement element, PropertyInfo property, object value)
         {
            object valueAsObject = property.GetValue(value, null);
            if (property.PropertyType.IsOptional())
            {
               XOptional<Color> optionalColor = (XOptional<Color>)valueAsObject;
               if (!optionalColor.IsPresent)
                  return;
               valueAsObject = optionalColor.Value;
            }
            Color color = (Color)valueAsObject;
            // Only the RGB channels are written, as uppercase hex. For example, R=255, G=128, B=0
            // gives "#FF8000". Alpha is dropped.
            element.Add(new XAttribute(property.Name, String.Format("#{0:X2}{1:X2}{2:X2}", color.R, color.G, color.B)));
         }
      }

      private class TicketTypeSerializer : ICustomSerializer
      {
         public bool CanSerialize(PropertyInfo property)
         {
            return property.PropertyType == typeof(TicketType);
         }

         public void Serialize(XElement element, PropertyInfo property, object value)
         {
            TicketType ticketType = (TicketType)property.GetValue(value, null);
            // Written as a boolean attribute, true only for VatIncluded, to mirror
            // TicketTypeDeserializer.
            element.Add(new XAttribute(property.Name, ticketType == TicketType.VatIncluded));
         }
      }

      private class IsMenuSerializer : ICustomSerializer
      {
         public bool CanSerialize(PropertyInfo property)
         {
            return property.DeclaringType == typeof(ProductModel) && property.Name == "IsMenu";
         }

         public void Serialize(XElement element, PropertyInfo property, object value)
         {
            // No attribute is written; the owning element is renamed instead. When the model is
            // serialized as a nested property or as an array item, the caller sets the element's
            // name afterwards, so this name lasts only on a root element.
            element.Name = (bool)property.GetValue(value, null) ? "Menu" : "Product";
         }
      }

      private class DocumentTypeSerializer : ICustomSerializer
      {
         public bool CanSerialize(PropertyInfo property)
         {
            return property.DeclaringType == typeof(SerieModel) && property.Name == "DocumentType";
         }

         public void Serialize(XElement element, PropertyInfo property, object value)
         {
            // Like IsMenuSerializer, this replaces the element name with the enum value's name.
            // DocumentTypeDeserializer reads that name back when no attribute is present.
            element.Name = property.GetValue(value, null).ToString();
         }
      }

      /// <summary>
      /// The target type needs a public parameterless constructor because Deserialize uses
      /// Activator.CreateInstance.
      /// </summary>
      public static T Deserialize<T>(this XElement element)
      {
         return (T)Deserialize(element, typeof(T));
      }

      private static object Deserialize(XElement element, Type type)
      {
         object obj = Activator.CreateInstance(type);
         // Every public writable property is filled. A required value that cannot be found throws,
         // so the XML must cover all non-optional properties of the type.
         type.GetProperties().Where(x => x.CanWrite).ToList().ForEach(property =>
            {
               object value = GetValue(element, property);
               property.SetValue(obj, value, null);
            });
         return obj;
      }

      private static object GetValue(XElement element, PropertyInfo property)
      {
         // Custom deserializers take precedence over the built-in paths, and the first one whose
         // CanDeserialize returns true is used.
         ICustomDeserializer customDeserializer = CUSTOM_DESERIALIZERS.FirstOrDefault(x => x.CanDeserialize(property));
         if (customDeserializer != null)
            return customDeserializer.Deserialize(element, property);
         if (property.PropertyType.IsArray())
            return GetArrayValue(element, property);
         if (property.PropertyType.IsPrimitive())
            return GetPrimitiveValue(element, property);
         return GetCompositeValue(element, property);
      }

      private static object GetArrayValue(XElement element, PropertyInfo property)
      {
         // The array is a child element named after the property. Each of its child elements
         // becomes one item, whatever that child's name is. For example, a container with two
         // children yields a two-item array, and an empty container yields a zero-length array.
         XElement xArray = element.Element(property.Name);
         if (xArray == null)
         {
            // Only an absent container counts as missing: an Optional property gets NotFound, and
            // any other property throws.
            if (property.PropertyType.IsOptional())
               return property.NotFound();
            throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_GET_VALUE_OF_ATTRIBUTE_BECAUSE_IT_IS_NOT_PRESENT, property.Name));
         }
         XElement[] xItems = xArray.Elements().ToArray();
         Type arrayItemType = (property.PropertyType.IsOptional() ? property.PropertyType.GetUnderlyingType() : property.PropertyType).GetArrayElementType();

         Array arrayValue = Array.CreateInstance(arrayItemType, xItems.Length);
         for (int i = 0; i < arrayValue.Length; i++)
            arrayValue.SetValue(GetArrayItem(xItems[i], arrayItemType), i);
         if (property.PropertyType.IsOptional())
            return property.Found(arrayValue);
         return arrayValue;
      }

      private static object GetArrayItem(XElement xItem, Type itemType)
      {
         if (itemType.IsPrimitive())
            return Convert.ChangeType(String.IsNullOrEmpty(xItem.Value) ? xItem.Attributes().Single().Value : xItem.Value, itemType, CultureInfo.InvariantCulture);
         return Deserialize(xItem, itemType);
      }

      private static object GetCompositeValue(XElement element, PropertyInfo property)
      {
         XElement xChild = element.Element(property.Name);
         // For Optional and OptionalNullable properties, a missing child element becomes NotFound.
         // A present child is deserialized as the underlying type and wrapped with Found.
         if (property.PropertyType.IsOptional() || property.PropertyType.IsOptionalNullable())
         {
            if (xChild == null)
               return property.NotFound();
            object found = Deserialize(xChild, property.PropertyType.GetUnderlyingType());
            return property.Found(found);
         }
         else
         {
            // A non-optional composite property must have its child element, or the call throws.
            if (xChild == null)
               throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_GET_VALUE_OF_ATTRIBUTE_BECAUSE_IT_IS_NOT_PRESENT, property.Name));
            return Deserialize(element.Element(property.Name), property.PropertyType);
         }
      }

      private static object GetPrimitiveValue(XElement element, PropertyInfo property)
      {
         // The name of the XDocumentExtensions method to call follows from the wrapper type:
         // Required for plain types, and Optional or OptionalNullable for the wrappers, each
         // closed over the underlying type.
         string nullModifier = "Required";
         Type targetType = property.PropertyType;
         if (property.PropertyType.IsOptional())
         {
            nullModifier = "Optional";
            targetType = property.PropertyType.GetUnderlyingType();
         }
         else if (property.PropertyType.IsOptionalNullable())
         {
            nullModifier = "OptionalNullable";
            targetType = property.PropertyType.GetUnderlyingType();
         }
         // The third argument passed to the helper is true exactly when the property carries
         // SerializeAsChild.
         var ignoreCase = property.HasAttribute<SerializeAsChild>();

         // The lookup needs an overload with the parameters (XElement, string, bool) under each of
         // the three names. If one is missing, GetMethod returns null and MakeGenericMethod fails.
         MethodInfo method = typeof(XDocumentExtensions).GetMethod(nullModifier, new[] { typeof(XElement), typeof(string), typeof(bool) });
         MethodInfo genericMethod = method.MakeGenericMethod(new[] { targetType });
         return genericMethod.Invoke(null, new object[] { element, property.Name, ignoreCase });
      }



      public static string SerializeToString<T>(T value)
      {
         // XDocument.ToString omits the declaration, so the string is produced by
         // ToStringWithDeclaration after the UTF-8, standalone declaration is set.
         XDocument response = new XDocument(Serialize(value));
         response.Declaration = new XDeclaration("1.0", "utf-8", "yes");
         return response.ToStringWithDeclaration();
      }

      public static XElement Serialize<T>(T value)
      {
         // Uses the static type T rather than the runtime type. When a derived instance is passed
         // as its base type, only the base type's properties are written.
         return Serialize(value, typeof(T));
      }

      private static XElement Serialize(object value, Type type)
      {
         // The root element is named by InferName, and the properties are then written in the
         // order GetProperties returns them.
         XElement xret = new XElement(InferName(type));
         type.GetProperties()
             .Where(x => x.CanRead && !x.HasAttribute<SerializeAsNoWrite>())
             .ToList()
             .ForEach(property => SerializeProperty(xret, property, value));
         return xret;
      }

      private static void SerializeProperty(XElement element, PropertyInfo property, object value)
      {
         // Custom serializers take precedence over the built-in paths. Primitives are checked
         // before arrays here, while deserialization checks arrays first.
         ICustomSerializer customSerializer = CUSTOM_SERIALIZERS.FirstOrDefault(x => x.CanSerialize(property));
         if (customSerializer != null)
         {
            customSerializer.Serialize(element, property, value);
            return;
         }
         if (property.PropertyType.IsPrimitive())
            SerializePrimitive(element, value, property);
         else if (property.PropertyType.IsArray())
            SerializeArray(element, value, property);
         else
            SerializeComposite(element, value, property);
      }

      private static string InferName(Type type)
      {
         SerializeAs attribute = type.GetAttribute<SerializeAs>();
         if (attribute != null)
            return attribute.ElementName;
         // Backticks are not valid in XML names, so a generic type name such as "List`1" becomes
         // "List1".
         return type.Name.Replace("`", "");
      }

      private static void SerializeComposite(XElement element, object obj, PropertyInfo property)
      {
         object value = property.GetValue(obj, null);
         // A null composite, or an Optional that is absent or has no value, writes nothing at all.
         // A primitive, by contrast, is written as an empty value when it has no value.
         if (value == null)
            return;
         var optioner = value as IXOptional;
         if (optioner == null)
         {
            AddSerializedObject(element, property, value);
            return;
         }
         if (!optioner.IsPresent || !optioner.HasValue) return;
         AddSerializedObject(element, property, optioner.Value);
      }

      private static void AddSerializedObject(XElement element, PropertyInfo property, object propertyValue)
      {
         // The child is serialized by the property's declared (underlying) type and then renamed
         // to the property name. The root name from InferName is therefore never kept for nested
         // objects.
         XElement xChild = Serialize(propertyValue, property.PropertyType.GetUnderlyingType());
         xChild.Name = property.Name;
         if (property.HasAttribute<SerializeInline>())
         {
            foreach (XAttribute xAttribute in xChild.Attributes())
            {
               // When merging inline, an attribute or element whose name already exists on the
               // parent is skipped, so values written by earlier properties win.
               if (element.Attribute(xAttribute.Name) == null)
                  element.Add(xAttribute);
            }
            foreach (XElement xElement in xChild.Elements())
            {
               if (element.Element(xElement.Name) == null)
                  element.Add(xElement);
            }
         }
         else
            element.Add(xChild);
      }

      private static void SerializeArray(XElement element, object obj, PropertyInfo property)
      {
         SerializeAsArray attribute = property.GetAttribute<SerializeAsArray>();
         // Every array property must carry SerializeAsArray, because it supplies the item element
         // name and the optional attribute name.
         if (attribute == null)
            throw new InvalidOperationException("No se puede serializar la propiedad {0}.{1} porque no está decorada con el atributo SerializeAsArray".F(property.DeclaringType.Name, property.Name));

         object value = property.GetValue(obj, null);
         var optional = value as IXOptional;
         if (optional != null)
         {
            // An Optional array that is absent or has no value produces no container. On reading,
            // GetArrayValue then returns NotFound.
            if (!optional.IsPresent || !optional.HasValue)
               return;
            value = optional.Value;
         }
         Array arrayPropertyValue = (Array)value;
         // With IgnoreIfEmpty, an empty array is omitted. Without it, an empty container is
         // written and reads back as a zero-length array.
         if (arrayPropertyValue.Length == 0 && attribute.IgnoreIfEmpty)
            return;
         XElement xArray = new XElement(property.Name);
         Type arrayItemType = (property.PropertyType.IsOptional()
            ? property.PropertyType.GetUnderlyingType()
            : property.PropertyType)
            .GetArrayElementType();
         string elementName = attribute.ElementName;
         string attributeName = attribute.AttributeName;
         for (int i = 0; i < arrayPropertyValue.Length; i++)
            SerializeArrayItem(xArray, arrayPropertyValue.GetValue(i), elementName, attributeName, arrayItemType, property);
         element.Add(xArray);
      }

      private static void SerializeArrayItem(XElement xArray, object itemValue, string elementName, string attributeName, Type arrayItemType, PropertyInfo property)
      {
         // A primitive item is written with the array property's format, either as element text
         // or, when AttributeName is set, as that single attribute. These are the two forms
         // GetArrayItem reads.
         if (arrayItemType.IsPrimitive())
         {
            if (String.IsNullOrEmpty(attributeName))
               xArray.Add(new XElement(elementName, ApplyFormat(property, itemValue)));
            else
               xArray.Add(new XElement(elementName, new XAttribute(attributeName, ApplyFormat(property, itemValue))));
         }
         else
         {
            // A composite item is serialized by the declared element type and renamed to
            // ElementName, which overrides any name a custom serializer set.
            XElement xChild = Serialize(itemValue, arrayItemType);
            xChild.Name = elementName;
            xArray.Add(xChild);
         }
      }

      private static void SerializePrimitive(XElement element, object obj, PropertyInfo property)
      {
         object value = property.GetValue(obj, null);
         if (property.PropertyType.IsOptional() || property.PropertyType.IsOptionalNullable())
         {
            // An Optional wrapper must never be a null reference, because absent and null are
            // encoded differently. NotFound omits the value, and a present wrapper without a value
            // writes an empty string.
            if (value == null)
            {
               throw new InvalidOperationException(String.Format("La propiedad {0} es de tipo Optional y tiene el valor null. Una propiedad Optional nunca puede tener valor null. Si no está definida, habrá que indicarlo como un NotFound o como un Empty, porque hace falta distinguir entre el caso de que sea Null o NotPresent", property));
            }
         }
         var optional = value as IXOptional;
         if (optional == null)
            value = ApplyFormat(property, value);
         else
         {
            if (!optional.IsPresent) return;
            if (!optional.HasValue)
               value = "";
            else
               value = ApplyFormat(property, optional.Value);
         }
         if (property.HasAttribute<SerializeAsChild>())
         {
            // String values written as child elements go into CDATA so their text is kept
            // literally. A null value becomes empty CDATA.
            bool castToCData = property.PropertyType == typeof(string) || property.PropertyType.IsOptional() && property.PropertyType.GetUnderlyingType() == typeof(string);
            element.Add(new XElement(property.Name, castToCData ? new XCData((value ?? "").ToString()) : value));
         }
         else
         {
            element.Add(new XAttribute(property.Name, value));
         }
      }

      private static object ApplyFormat(PropertyInfo property, object propertyValue)
      {
         // SingleOrDefault throws if a property carries more than one format attribute. When one
         // is present, it alone decides the text.
         ISerializationFormatAttribute formatAttribute = property
          .GetCustomAttributes(true)
          .OfType<ISerializationFormatAttribute>()
          .SingleOrDefault();
         if (formatAttribute != null)
            return formatAttribute.Format(propertyValue);
         if (propertyValue is decimal)
            return ((decimal)propertyValue).ToString("0.00######", CultureInfo.InvariantCulture);
         // Null becomes an empty string, so XAttribute and XElement never receive a null value
         // from this method.
         return propertyValue ?? String.Empty;
      }
   }
}
