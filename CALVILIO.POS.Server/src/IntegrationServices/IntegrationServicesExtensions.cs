/*
 * Reflection helpers that force an integer id or a Guid global id onto an entity, as ColorImporter
 * does to keep the document's ids. Both walk from the runtime type up through its base types,
 * trying a non-public instance field first and then a non-public instance property. They set the
 * first match and return the same entity for chaining.
 */
using System;
using CALVILIO.Common.DBC;
using System.Reflection;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices
{
    public static class IntegrationServicesExtensions
    {
        public static T SetIdFromIntegrationServices<T>(this T entity, int value)
        {
            Check.Require(entity != null, "La entidad con ID no puede ser null.");
            var type = entity.GetType();
            // The walk is needed because a private field declared on a base class is not returned
            // when querying a derived type. Only non-public members are searched, so a public Id
            // is never matched.
            while (type != null) {
                var idField = type.GetField("id", BindingFlags.GetField | BindingFlags.Instance | BindingFlags.NonPublic);
                if (idField != null) {
                    idField.SetValue(entity, value);
                    return entity;
                }

                var idProperty = type.GetProperty("Id", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic);
                if (idProperty != null) {
                    idProperty.SetValue(entity, value, null);
                    return entity;
                }

                type = type.BaseType;
            }

            // Reached only when no level of the hierarchy has a matching member.
            throw new ArgumentException("El tipo {0} no tiene un field llamado id".F(entity.GetType().Name));
        }

        public static T SetGlobalIdFromIntegrationServices<T>(this T entity, string value)
        {
            Check.Require(entity != null, "La entidad con ID no puede ser null.");
            var type = entity.GetType();
            while (type != null) {
                var idField = type.GetField("globalId", BindingFlags.GetField | BindingFlags.Instance | BindingFlags.NonPublic);
                if (idField != null) {
                    // new Guid throws when value is null or not a valid Guid string.
                    idField.SetValue(entity, new Guid(value));
                    return entity;
                }

                var idProperty = type.GetProperty("GlobalId", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic);
                if (idProperty != null) {
                    idProperty.SetValue(entity, new Guid(value), null);
                    return entity;
                }

                type = type.BaseType;
            }

            throw new ArgumentException("El tipo {0} no tiene un field llamado globalId".F(entity.GetType().Name));
        }
    }
}
