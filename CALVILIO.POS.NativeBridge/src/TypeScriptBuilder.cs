/*
 * Generates a TypeScript module that describes the bridge API to the client. It emits one type per
 * CashControlAction subclass plus a union of them, the ReaderStatus type, then an Endpoints object
 * where each routed handler becomes a declareEndpoint call typed by its Request and Response
 * classes. Handlers are grouped by the first namespace segment after Handlers, and BuildType maps
 * C# types to TypeScript, referring to any other class through the imported 'core/api' module as
 * a.Name.
 */
namespace CALVILIO.POS.NativeBridge
{
    using CALVILIO.Common;
    using CALVILIO.Common.Extensions;
    using CALVILIO.POS.Infrastructure.Extensions;
    using CALVILIO.POS.Infrastructure.Http;
    using CALVILIO.POS.NativeBridge.Handlers.CashControl.Services;
    using CALVILIO.POS.NativeBridge.Handlers.Fingerprint.Services;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Text;

    public static class TypeScriptBuilder
    {
        public static string Build(RouteTable routes)
        {
            StringBuilder sb = new StringBuilder();
            // These imports must match the client modules: declareEndpoint is used by every
            // endpoint and the 'a' alias by BuildType.
            sb.AppendLine("import { declareEndpoint } from './BridgeProxy.Types';");
            sb.AppendLine("import * as a from 'core/api';");
            sb.AppendLine();
            // The named types come before Endpoints, which refers to them.
            sb.AppendLine(BuildCashControlOperations());
            sb.AppendLine(BuildFingerprintReaderStatus());
            sb.AppendLine(BuildEndPoints(routes));
            return sb.ToString();
        }

        private static string BuildFingerprintReaderStatus()
        {
            StringBuilder sb = new StringBuilder();
            Type type = typeof(ReaderStatus);
            sb.AppendLine($"export type {type.Name} = {{");
            // DeclaredOnly with NonPublic takes every instance property declared on ReaderStatus
            // itself, giving e.g. "verifiedUserId: number | null"; the static EMPTY field is not a
            // property and is left out.
            var propertyDefinition = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .Select(p => "\t" + BuildProperty(p))
                .ToArray();
            sb.AppendLine(string.Join(",\n", propertyDefinition));
            sb.AppendLine("}\n");
            return sb.ToString();
        }

        private static string BuildCashControlOperations()
        {
            var actionType = typeof(CashControlAction);
            // Scans every assembly loaded at this moment; a subclass in an assembly not yet loaded
            // is missing from the output.
            var operations = AppDomain.CurrentDomain.GetAssemblies().SelectMany(s => s.GetTypes())
                .Where(p => p != actionType && actionType.IsAssignableFrom(p)).ToArray();
            StringBuilder sb = new StringBuilder();
            operations.Each(type =>
            {
                sb.AppendLine($"type {type.Name} = {{");
                // Each member type starts with a literal type field equal to the class name, so
                // the union can be told apart by that field.
                var properties = new[] { "\ttype: '" + type.Name + "'" };
                var propertyDefinition = type.GetProperties(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .Select(p => "\t" + BuildProperty(p))
                    .ToArray();
                properties = properties.Concat(propertyDefinition).ToArray();

                sb.AppendLine(string.Join(",\n", properties));
                sb.AppendLine("}\n");
            });
            // E.g. subclasses A and B give "export type CashControlAction = A | B;".
            sb.AppendLine($"export type CashControlAction = {string.Join(" | ", operations.Select(x => x.Name).ToArray())};");
            return sb.ToString();
        }

        private static string BuildEndPoints(RouteTable routes)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("export const Endpoints = {");
            sb.AppendLine(string.Join(",\n",
                routes.GetAll().GroupBy(GetEndpointName).Select(BuildEndpointByOperation)));
            sb.AppendLine("};");
            return sb.ToString();
        }

        private static string BuildEndpointByOperation(IGrouping<string, KeyValuePair<string, Type>> endpoint)
        {
            var e = new StringBuilder();
            var key = endpoint.Key;
            e.AppendLine($"\t{key}: {{");
            e.AppendLine(string.Join(",\n", endpoint.Select(operation =>
            {
                var operationEndpoint = GetEndpointPath(operation);
                var name = GetOperationName(operation);
                var requestType = GetRequestType(operation);
                var responseType = GetResponseType(operation);
                var requestMessage = BuildMessageType(requestType);
                var responseMessage = BuildMessageType(responseType);

                // E.g. CurrentWeightHandler gives "CurrentWeight: declareEndpoint<void, { kgs:
                // number, isStable: boolean }>('…')" with its route path, since its Request has no
                // properties.
                return $"\t\t{name}: declareEndpoint<{requestMessage}, {responseMessage}>('{operationEndpoint}')";
            })));
            e.Append("\t}");
            return e.ToString();
        }

        private static Type GetRequestType(KeyValuePair<string, Type> operation)
        {
            // Argument 0 of the direct base BridgeHttpHandler<TRequest, TResponse>, which
            // RoutesBuilder required of every routed type.
            var type = operation.Value.BaseType?.GetGenericArguments()[0];
            if (type == null)
            {
                throw new InvalidOperationException("No hay tipo base");
            }

            return type;
        }

        private static Type GetResponseType(KeyValuePair<string, Type> operation)
        {
            // Argument 1 is TResponse.
            var type = operation.Value.BaseType?.GetGenericArguments()[1];
            if (type == null)
            {
                throw new InvalidOperationException("No hay tipo base");
            }

            return type;
        }

        private static string BuildMessageType(Type type)
        {
            // Public properties only, inherited ones included, unlike the declared-only scans
            // above.
            var properties = type.GetProperties();
            if (properties.Any() == false)
            {
                // An empty class such as CloseHandler.Request becomes void, so the client passes
                // no body type.
                return "void";
            }

            return "{ " + string.Join(", ", properties.Select(BuildProperty)) + " }";
        }

        private static string BuildType(Type type)
        {
            // Only these four map to number; long, short or byte fall through to an a.-prefixed
            // name.
            if (new[] { typeof(int), typeof(decimal), typeof(double), typeof(float) }
                .Contains(type))
            {
                return "number";
            }

            if (new[] { typeof(DateTime), typeof(TimeSpan) }.Contains(type))
            {
                return "Date";
            }

            if (new[] { typeof(Guid), typeof(byte[]), typeof(string) }
                .Contains(type))
            {
                return "string";
            }

            if (typeof(bool) == type)
            {
                return "boolean";
            }

            // Reached for int? because the exact-type checks above did not match it: it becomes
            // "number | null".
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
            {
                return $"{BuildType(type.GetGenericArguments()[0])} | null";
            }

            if (type.IsArray)
            {
                // Recurses on the element type, e.g. string[] becomes "string[]"; byte[] was
                // already caught above as string.
                return $"{BuildType(type.GetElementType()!)}[]";
            }

            if (type == typeof(CashControlAction))
            {
                return "CashControlAction";
            }

            if (type == typeof(ReaderStatus))
            {
                return "ReaderStatus";
            }

            // Any other class or enum is referred to by its simple name in the imported api
            // module.
            return $"a.{type.Name}";
        }

        private static string BuildProperty(PropertyInfo property)
            => $"{property.Name.ToCamelCase()}: {BuildType(property.PropertyType)}";

        private static string GetEndpointName(KeyValuePair<string, Type> route)
        {
            // E.g. "….Handlers.Scale.CurrentWeightHandler" yields "Scale"; unlike route paths,
            // this name is not kebab-cased.
            var endpointName = route.Value.FullName?.Replace("CALVILIO.POS.NativeBridge.Handlers.", "")
                .Split('.')[0];
            if (endpointName == null)
            {
                throw new InvalidOperationException("El tipo no tiene nombre");
            }

            return endpointName;
        }

        private static string GetOperationName(KeyValuePair<string, Type> route)
        {
            // Takes the second segment, e.g. "CurrentWeightHandler" becomes "CurrentWeight", which
            // assumes one namespace level below Handlers.
            var operationName = route.Value.FullName?.Replace("CALVILIO.POS.NativeBridge.Handlers.", "")
                                    .Split('.')[1].Replace("Handler", "");
            if (operationName == null)
            {
                throw new InvalidOperationException("El tipo no tiene nombre");
            }

            return operationName;
        }

        private static string GetEndpointPath(KeyValuePair<string, Type> route)
            => route.Key;
    }
}
