/*
 * Converts model objects to and from Json.NET JObject trees by reflecting over their public
 * properties, with no Json.NET contract attributes involved. Reading starts at Deserialize<T>,
 * which builds an instance and fills each writable property through GetValue. GetValue offers the
 * property to the nested custom converters first, and otherwise dispatches on whether the type is
 * an array, a primitive or a composite. Writing mirrors this: Serialize walks readable properties
 * not marked SerializeAsNoWrite and offers each to the nested custom serializers before the
 * primitive, array or composite paths. Both converter lists are found by reflection over this
 * class's nested types, so adding a nested implementation registers it.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Server.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
    /// <summary>
    /// Serializador y deserializador de objetos a estructuras JSON (mediante el tipo JObject)
    /// </summary>
    public static class JObjectSerializer
    {
        #region Deserialización
        /// <summary>
        /// Entry point for reading a model; the untyped overload does the work and its result is
        /// cast to T.
        /// </summary>
        public static T Deserialize<T>(this JObject token)
        {
            return (T) Deserialize(token, typeof(T));
        }

        /// <summary>
        /// Activator.CreateInstance needs a parameterless constructor on the type. Only properties
        /// with a setter are filled. Each one is looked up in the JSON, so a required member that
        /// is absent makes the whole object fail. Nested composites and array items come back
        /// through here, so the walk is recursive.
        /// </summary>
        private static object Deserialize(JObject element, Type type)
        {
            var result = Activator.CreateInstance(type);

            (from property in type.GetProperties() where property.CanWrite select property)
                .ToList().ForEach(property =>
                {
                    var propertyValue = GetValue(element, property);
                    property.SetValue(result, propertyValue);
                });

            return result;
        }

        /// <summary>
        /// Any failure is rethrown as an ArgumentException naming the property. Because nested
        /// objects pass through here too, the messages nest, e.g. a bad Price inside Lines gives
        /// "...propiedad Lines: ...propiedad Price: ...". When more than one custom converter
        /// accepts a property, the first in CUSTOM_CONVERTERS wins.
        /// </summary>
        private static object GetValue(JObject token, PropertyInfo property)
        {
            try
            {
                var customConverter = CUSTOM_CONVERTERS.FirstOrDefault(x => x.CanConvert(property));
                if (customConverter != null)
                {
                    return customConverter.ToModel(token, property);
                }

                if (property.PropertyType.IsArray())
                {
                    return GetArrayValue(token, property);
                }

                if (property.PropertyType.IsPrimitive())
                {
                    return GetPrimitiveValue(token, property);
                }

                return GetCompositeValue(token, property);
            }
            catch(Exception e)
            {
                throw new ArgumentException("No ha sido posible deserializar la propiedad {0}: {1}".F(property.Name, e.Message), e);
            }
        }

        /// <summary>
        /// Reads scalar values through the Required, Optional or OptionalNullable generic extension
        /// methods of XDocumentExtensions. Each is the overload taking (JObject, string), closed
        /// over the real value type by reflection. For an XOptional&lt;Color&gt; property named
        /// Tint, for example, this invokes Optional&lt;Color&gt;(token, "Tint").
        /// </summary>
        private static object GetPrimitiveValue(JToken token, PropertyInfo property)
        {
            string genericMethodName = "Required";
            Type realType = property.PropertyType;
            if (property.PropertyType.IsOptional())
            {
                genericMethodName = "Optional";
                realType = property.PropertyType.GetUnderlyingType();
            }
            else if (property.PropertyType.IsOptionalNullable())
            {
                genericMethodName = "OptionalNullable";
                realType = property.PropertyType.GetUnderlyingType();
            }
            // For optional wrappers realType is the wrapped type, so the generic argument is the
            // value type and not the wrapper.
            var extensionMethod = typeof(XDocumentExtensions).GetMethod(genericMethodName, new[] { typeof(JObject), typeof(string) });
            var closeMethod = extensionMethod.MakeGenericMethod(realType);
            return closeMethod.Invoke(null, new object[] { token, property.Name });
        }

        /// <summary>
        /// Nested objects are read from the member named after the property. An optional property
        /// reports NotFound when that member is missing, while a non-optional one throws. Either
        /// way the value is cast to JObject, so a JSON scalar or array in that place fails the
        /// cast.
        /// </summary>
        private static object GetCompositeValue(JObject token, PropertyInfo property)
        {
            var element = token.Property(property.Name);

            if (property.PropertyType.IsOptional() || property.PropertyType.IsOptionalNullable())
            {
                if (element == null)
                {
                    return property.NotFound();
                }
                var optionalParsed = Deserialize((JObject) element.Value, property.PropertyType.GetUnderlyingType());
                return property.Found(optionalParsed);
            }

            if (element == null)
            {
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_GET_VALUE_OF_ATTRIBUTE_BECAUSE_IT_IS_NOT_PRESENT, property.Name));
            }
            return Deserialize((JObject) element.Value, property.PropertyType);
        }

        /// <summary>
        /// Array properties check for the member before reading it: a missing member becomes
        /// NotFound for an optional array and throws otherwise. The wrapper type is peeled off to
        /// find the element type. Each child token is converted by GetArrayItem, so [1,2,3] for an
        /// int[] gives a three-item array.
        /// </summary>
        private static object GetArrayValue(JObject token, PropertyInfo property)
        {
            var element = token.Property(property.Name);

            if (element == null)
            {
                if (property.PropertyType.IsOptional())
                {
                    return property.NotFound();
                }
                throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_CANNOT_GET_VALUE_OF_ATTRIBUTE_BECAUSE_IT_IS_NOT_PRESENT, property.Name));
            }

            var tokens = element.Value.ToArray();

            var arrayType = property.PropertyType.IsOptional() ? property.PropertyType.GetUnderlyingType() : property.PropertyType;
            var elementType = arrayType.GetArrayElementType();

            var array = Array.CreateInstance(elementType, tokens.Length);
            for (var i = 0; i < array.Length; i++)
            {
                var value = tokens[i].GetArrayItem(elementType);
                array.SetValue(value, i);
            }

            if (property.PropertyType.IsOptional())
            {
                return property.Found(array);
            }

            return array;
        }

        /// <summary>
        /// A primitive item may be a bare JSON value or an object with exactly one member. The
        /// single-member form is what SerializeArrayItem writes when an attribute name is set; the
        /// member's name is not checked and Single() throws if there are zero or several members.
        /// Conversion uses the invariant culture.
        /// </summary>
        private static object GetArrayItem(this JToken token, Type itemType)
        {
            if (itemType.IsPrimitive())
            {
                var value = token is JValue tokenJValue ?
                    tokenJValue.Value :
                    ((JObject) token).Properties().Single().Value;
                return System.Convert.ChangeType(value, itemType, CultureInfo.InvariantCulture);
            }
            if (token is JObject tokenJObject)
            {
                return Deserialize(tokenJObject, itemType);
            }
            throw new InvalidCastException("Formato incorrecto al intentar deserializar un elemento de un array con tipo {0}".F(itemType.Name));
        }
        #endregion

        #region Serialización
        /// <summary>
        /// Null members are kept in the text as JSON null. The output is indented.
        /// </summary>
        public static string SerializeToFormattedJsonString(object value)
        {
            var jObject = Serialize(value);
            var jsonSerializerSettings = new JsonSerializerSettings
            {
                Formatting = Formatting.Indented,
                NullValueHandling = NullValueHandling.Include
            };
            return JsonConvert.SerializeObject(jObject, jsonSerializerSettings);
        }

        /// <summary>
        /// The root object is described by its runtime type. Nested objects are described by the
        /// property type instead, through AddSerializedObject.
        /// </summary>
        public static JObject Serialize(this object value)
        {
            return Serialize(value, value.GetType());
        }

        private static JObject Serialize(object value, Type type)
        {
            var obj = new JObject();

            (from property in type.GetProperties()
             where property.CanRead && !property.HasAttribute<SerializeAsNoWrite>()
                select property)
                .ToList()
                .ForEach(property => SerializeProperty(obj, property, value));

            return obj;
        }

        /// <summary>
        /// The order of checks differs from reading: primitive is tested before array here, while
        /// GetValue tests array first.
        /// </summary>
        private static void SerializeProperty(JObject element, PropertyInfo property, object value)
        {
            var customSerializer = CUSTOM_SERIALIZERS.FirstOrDefault(x => x.CanSerialize(property));
            if (customSerializer != null)
            {
                customSerializer.Serialize(element, property, value);
                return;
            }

            if (property.PropertyType.IsPrimitive())
            {
                SerializePrimitive(element, value, property);
            }
            else if (property.PropertyType.IsArray())
            {
                SerializeArray(element, value, property);
            }
            else
            {
                SerializeComposite(element, value, property);
            }
        }

        /// <summary>
        /// Scalar rules: an optional wrapper must never itself be null. An optional that is not
        /// present leaves the member out entirely. An optional that is present but empty is written
        /// as JSON null. Any other value goes through ApplyFormat before conversion to a token.
        /// </summary>
        private static void SerializePrimitive(JObject element, object obj, PropertyInfo property)
        {
            var propertyValue = property.GetValue(obj);

            if (property.PropertyType.IsOptional() || property.PropertyType.IsOptionalNullable())
            {
                if (propertyValue == null)
                {
                    throw new InvalidOperationException($"La propiedad {property} es de tipo Optional y tiene el valor null. Una propiedad Optional nunca puede tener valor null. Si no está definida, habrá que indicarlo como un NotFound o como un Empty, porque hace falta distinguir entre el caso de que sea Null o NotPresent");
                }
            }

            if (propertyValue is IXOptional xOptional)
            {
                if (!xOptional.IsPresent) return;
                propertyValue = xOptional.HasValue ? xOptional.Value.ApplyFormat(property) : null;
            }
            else
            {
                propertyValue = propertyValue.ApplyFormat(property);
            }

            element.Add(property.Name, propertyValue != null ? JToken.FromObject(propertyValue) : JValue.CreateNull());
        }

        /// <summary>
        /// Only properties carrying SerializeAsArray can be written as arrays; the attribute also
        /// supplies IgnoreIfEmpty and the item naming used by SerializeArrayItem. An optional array
        /// that is absent or has no value is omitted.
        /// </summary>
        private static void SerializeArray(JObject element, object obj, PropertyInfo property)
        {
            var arrayAttribute = property.GetAttribute<SerializeAsArray>();
            if (arrayAttribute == null)
            {
                throw new InvalidOperationException(
                    $"No se puede serializar la propiedad {property.DeclaringType.Name}.{property.Name} porque no está decorada con el atributo SerializeAsArray");
            }

            var propertyValue = property.GetValue(obj);
            if (propertyValue is IXOptional xOptional)
            {
                if (!xOptional.IsPresent || !xOptional.HasValue) return;
                propertyValue = xOptional.Value;
            }

            var array = (Array)propertyValue;

            if (array.Length == 0 && arrayAttribute.IgnoreIfEmpty)
            {
                // Si está puesto IgnoreIfEmpty, la propiedad se ignora si el array está vacío
                return;
            }

            var jArray = new JArray();

            var arrayType = property.PropertyType.IsOptional() ? property.PropertyType.GetUnderlyingType() : property.PropertyType;
            var elementType = arrayType.GetArrayElementType();

            var elementName = arrayAttribute.ElementName;
            var attributeName = arrayAttribute.AttributeName;

            for (var i = 0; i < array.Length; i++)
            {
                SerializeArrayItem(jArray, array.GetValue(i), elementName, attributeName, elementType, property);
            }

            element.Add(property.Name, jArray);
        }

        /// <summary>
        /// Primitive items are written bare when attributeName is empty. Otherwise each is wrapped
        /// in a one-member object keyed by elementName + attributeName, e.g. "Code" and "Id" give
        /// {"CodeId": 5}. Composite items are serialized by the declared element type.
        /// </summary>
        private static void SerializeArrayItem(JArray jArray, object itemValue, string elementName, string attributeName, Type arrayItemType, PropertyInfo property)
        {
            if (arrayItemType.IsPrimitive())
            {
                if (string.IsNullOrEmpty(attributeName))
                {
                    jArray.Add(JToken.FromObject(itemValue.ApplyFormat(property)));
                }
                else
                {
                    jArray.Add(new JObject { { elementName + attributeName, JToken.FromObject(itemValue.ApplyFormat(property)) } });
                }
            }
            else
            {
                var itemJObject = Serialize(itemValue, arrayItemType);
                jArray.Add(itemJObject);
            }
        }

        /// <summary>
        /// A null composite, or an optional one that is absent or empty, adds nothing, so the
        /// member is simply missing from the output.
        /// </summary>
        private static void SerializeComposite(JObject element, object obj, PropertyInfo property)
        {
            var propertyValue = property.GetValue(obj);
            if (propertyValue == null)
            {
                return;
            }
            if (propertyValue is IXOptional xOptional)
            {
                // Si la propiedad es de tipo Optional, sólo se serializa si está presente y además no es null
                if (!xOptional.IsPresent || !xOptional.HasValue) return;
                AddSerializedObject(element, property, xOptional.Value);
            }
            else
            {
                AddSerializedObject(element, property, propertyValue);
            }
        }

        /// <summary>
        /// With SerializeInline the child's members are merged into the parent object. A name
        /// already present in the parent is kept and the child's member of that name is dropped.
        /// This flattening is what InlineConverter reverses on read. Without the attribute the
        /// child becomes a nested member under the property name.
        /// </summary>
        private static void AddSerializedObject(JObject element, PropertyInfo property, object propertyValue)
        {
            var jObject = Serialize(propertyValue, property.PropertyType.GetUnderlyingType());
            if (property.HasAttribute<SerializeInline>())
            {
                foreach (var prop in jObject.Properties())
                {
                    if (element.Properties().All(p => p.Name != prop.Name))
                    {
                        element.Add(prop.Name, prop.Value);
                    }
                }
            }
            else
            {
                element.Add(property.Name, JToken.FromObject(jObject));
            }
        }

        /// <summary>
        /// At most one ISerializationFormatAttribute may decorate a property, since SingleOrDefault
        /// throws on two. Without one, enums are written by name, which EnumConverter parses back
        /// case-insensitively, and other values pass through unchanged.
        /// </summary>
        private static object ApplyFormat(this object propertyValue, PropertyInfo property)
        {
            var formatAttribute = property.GetCustomAttributes(true).OfType<ISerializationFormatAttribute>()
                .SingleOrDefault();
            if (formatAttribute != null)
            {
                return formatAttribute.Format(propertyValue);
            }
            return property.PropertyType.GetUnderlyingType().IsEnum ? propertyValue.ToString() : propertyValue;
        }
        #endregion

        #region Convertidores personalizados
        /// <summary>
        /// Contract for read-side hooks: CanConvert claims a property, and ToModel builds its value
        /// from the enclosing JSON object.
        /// </summary>
        private interface ICustomConverter
        {
            bool CanConvert(PropertyInfo property);
            object ToModel(JObject element, PropertyInfo property);
        }

        /// <summary>
        /// Convierte un campo true/false en un ticket de tipo ticket/factura al leer y lo serializa como booleano
        /// </summary>
        private class TicketTypeConverter : ICustomConverter
        {
            public bool CanConvert(PropertyInfo property)
            {
                return property.PropertyType == typeof(TicketType);
            }

            public object ToModel(JObject element, PropertyInfo property)
            {
                // The JSON field is a boolean, where true means VatIncluded and anything false means
                // VatNotIncluded; this mirrors TicketTypeSerializer.
                return Convert.ToBoolean(element.Property(property.Name).ToObject(property.PropertyType), CultureInfo.InvariantCulture)
                    ? TicketType.VatIncluded
                    : TicketType.VatNotIncluded;
            }
        }

        /// <summary>
        /// Convierte los enums al valor del mismo nombre
        /// </summary>
        private class EnumConverter : ICustomConverter
        {
            public bool CanConvert(PropertyInfo property)
            {
                return property.PropertyType.IsEnum;
            }

            /// <summary>
            /// Reads the member as a string and matches it to an enum name ignoring case, e.g.
            /// "vatincluded" or "VatIncluded". A missing member gives a null string, which
            /// Enum.Parse rejects.
            /// </summary>
            public object ToModel(JObject element, PropertyInfo property)
            {
                var value = element.Value<string>(property.Name);
                return Enum.Parse(property.PropertyType, value, true);
            }
        }

        /// <summary>
        /// Obtiene la factura a partir de sus campos Serie y Number
        /// </summary>
        private class TicketDocumentReferenceConverter : ICustomConverter
        {
            public bool CanConvert(PropertyInfo property)
            {
                return property.DeclaringType == typeof(TicketModel) && property.Name == "DocumentReference";
            }

            /// <summary>
            /// Climbs while the current object has neither Serie nor Number, and stops at the first
            /// object holding either one. It then requires both from that same object and builds
            /// "serie-number", e.g. Serie "A" and Number 12 give "A-12". This only works when the
            /// element still sits inside its parsed document, so that Parent links lead upward.
            /// </summary>
            public object ToModel(JObject element, PropertyInfo property)
            {
                var parent = element;
                while (parent.Property("Serie") == null && parent.Property("Number") == null)
                {
                    // El campo Serie del DocumentReference puede estar declarado en el objeto padre Invoice o en el abuelo IntegrationSaleDTO
                    parent = GetParentObject(parent);
                }

                var serie = parent.Required<string>("Serie");
                var number = parent.Required<int>("Number");
                return $"{serie}-{number}";
            }

            /// <summary>
            /// Walks up through non-object containers such as JProperty or JArray until it reaches
            /// the nearest enclosing JObject, and returns null when there is none.
            /// </summary>
            public JObject GetParentObject(JObject element)
            {
                JContainer parent = element.Parent;
                while (parent != null && parent.Type != JTokenType.Object)
                {
                    // Hay ocasiones en las que el padre es un JProperty y no el objeto que lo ha definido
                    parent = parent.Parent;
                }
                return (JObject) parent;
            }
        }

        /// <summary>
        /// Deserializa recursivamente objetos anidados y array cuyo atributo está marcado con el attributo [SerializeInline]
        /// </summary>
        private class InlineConverter : ICustomConverter
        {
            public bool CanConvert(PropertyInfo property)
            {
                return property.HasAttribute<SerializeInline>();
            }

            /// <summary>
            /// Reads the inline model from the same JSON object as its parent, because
            /// SerializeInline flattened its members into that object.
            /// </summary>
            public object ToModel(JObject element, PropertyInfo property)
            {
                return JObjectSerializer.Deserialize(element, property.PropertyType);
            }
        }
        #endregion

        #region Serializadores personalizados
        /// <summary>
        /// Contract for write-side hooks: CanSerialize claims a property, and Serialize reads it
        /// from the owning object and adds whatever members it wants.
        /// </summary>
        private interface ICustomSerializer
        {
            bool CanSerialize(PropertyInfo property);

            void Serialize(JObject element, PropertyInfo property, object value);
        }

        /// <summary>
        /// Convierte un objeto color en un string 
        /// </summary>
        private class ColorSerializer : ICustomSerializer
        {
            public bool CanSerialize(PropertyInfo property)
            {
                if (property.PropertyType == typeof(Color))
                {
                    return true;
                }

                return property.PropertyType.IsOptional() && property.PropertyType.GetUnderlyingType() == typeof(Color);
            }

            /// <summary>
            /// value is the object that owns the property, not the colour itself. The output is
            /// "#RRGGBB" in upper-case hex with alpha dropped, e.g. R=255, G=128, B=0 gives
            /// "#FF8000". An optional colour that is not present is omitted.
            /// </summary>
            public void Serialize(JObject element, PropertyInfo property, object value)
            {
                var propertyValue = property.GetValue(value);
                if (property.PropertyType.IsOptional())
                {
                    var optionalColor = (XOptional<Color>) propertyValue;
                    if (!optionalColor.IsPresent)
                    {
                        return;
                    }
                    propertyValue = optionalColor.Value;
                }
                var colorValue = (Color) propertyValue;
                element.Add(property.Name, $@"#{colorValue.R:X2}{colorValue.G:X2}{colorValue.B:X2}");
            }
        }

        /// <summary>
        /// Convierte un tipo de documento en un string 
        /// </summary>
        private class DocumentTypeSerializer : ICustomSerializer
        {
            public bool CanSerialize(PropertyInfo property)
            {
                if (property.PropertyType == typeof(DocumentType))
                {
                    return true;
                }

                return property.PropertyType.IsOptional() && property.PropertyType.GetUnderlyingType() == typeof(DocumentType);
            }

            /// <summary>
            /// Writes the enum name via ToString. An optional DocumentType that is not present adds
            /// no member.
            /// </summary>
            public void Serialize(JObject element, PropertyInfo property, object value)
            {
                var id = property.GetValue(value);
                if (property.PropertyType.IsOptional())
                {
                    var optional = (XOptional<DocumentType>) id;
                    if (!optional.IsPresent)
                    {
                        return;
                    }

                    id = optional.Value;
                }

                element.Add(property.Name, ((DocumentType) id).ToString());
            }
        }

        private class TicketTypeSerializer : ICustomSerializer
        {
            public bool CanSerialize(PropertyInfo property)
            {
                return property.PropertyType == typeof(TicketType);
            }

            /// <summary>
            /// Writes a boolean that is true only for VatIncluded, which is the form
            /// TicketTypeConverter reads back.
            /// </summary>
            public void Serialize(JObject element, PropertyInfo property, object value)
            {
                var ticketType = (TicketType) property.GetValue(value);
                element.Add(property.Name, ticketType == TicketType.VatIncluded);
            }
        }
        #endregion


        // Los custom converters y custom serializers se obtienen dinámicamente, suponiendo que todos los tipos anidados
        // en esta clase y que implementan las interfaces anteriores son para hacer conversiones y serializaciones custom,
        // y no hay que registrarlos en ninguna sitio más que en esta propia clase
        private static readonly ICustomConverter[] CUSTOM_CONVERTERS = typeof(JObjectSerializer).GetNestedTypes(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public) // Obtiene todos las clases dentro de esta clase
            .Where(x => x.IsConcreteType()) // que no sean abstractas ni interfaces
            .Where(x => CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<ICustomConverter>(x)) // y que implementen la interfaz ICustomConverter
            .Select(Activator.CreateInstance) // crea una instancia
            .Cast<ICustomConverter>() // y las castea a ICustomConverter
            .ToArray(); // y las convierte a array 

        /// <summary>
        /// Built the same way as CUSTOM_CONVERTERS. Each implementation is instantiated once
        /// through its parameterless constructor and shared by every call, and when more than one
        /// accepts a property the first in the array wins.
        /// </summary>
        private static readonly ICustomSerializer[] CUSTOM_SERIALIZERS = typeof(JObjectSerializer).GetNestedTypes(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public) // Obtiene todos las clases dentro de esta clase
            .Where(x => x.IsConcreteType()) // que no sean abstractas ni interfaces
            .Where(x => CALVILIO.Common.Extensions.ReflectionExtensions.IsAssignableTo<ICustomSerializer>(x)) // y que implementen la interfaz ICustomSerializer
            .Select(Activator.CreateInstance) // crea una instancia
            .Cast<ICustomSerializer>() // y las castea a ICustomSerializer
            .ToArray(); // y las convierte a array 
    }
}
