/*
 * Reads the creation scripts for views and functions that are embedded as NHibernate mapping
 * resources in the persistence assembly. Matching resources are parsed, and the text of each
 * database-object's create element is yielded as a definition. Enumeration is lazy, so the
 * assembly is loaded and the resources are parsed only when the result is iterated.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.DB.Impl
{
    public static class DatabaseObjectDefinitionProvider
    {
        public static IEnumerable<DatabaseObjectDefinition> LoadDefinedViews()
        {
            return LoadDatabaseObjectDefinitions("View");
        }

        public static IEnumerable<DatabaseObjectDefinition> LoadDefinedFunctions()
        {
            return LoadDatabaseObjectDefinitions("Function");
        }

        private static IEnumerable<DatabaseObjectDefinition> LoadDatabaseObjectDefinitions(string databaseObjectType)
        {
            // Restricts the type to the two values that the resource-name pattern below is built
            // from.
            Check.Require(databaseObjectType.IsIn("View", "Function"), "databaseObjectType solo puede ser View o Function");

            var assembly = Assembly.Load("CALVILIO.POS.Persistence");

            // The pattern is unanchored: with View it matches a name such as
            // Mappings.View.Sales.hbm.xml, and with Function it matches
            // Mappings.Function.Totals.hbm.xml.
            var viewMappingResources = from x in assembly.GetManifestResourceNames()
                                       where Regex.IsMatch(x, "{0}\\..+\\.hbm\\.xml".F(databaseObjectType))
                                       select x;

            foreach (var viewMappingResource in viewMappingResources)
            {
                var xDoc = new XmlDocument();
                xDoc.Load(assembly.GetManifestResourceStream(viewMappingResource));
                var xmlnsManager = new XmlNamespaceManager(xDoc.NameTable);
                // The mapping elements live in this namespace, so the XPath queries need a prefix
                // bound to it to match them.
                xmlnsManager.AddNamespace("nh", "urn:nhibernate-mapping-2.2");

                var xNodeList = xDoc.SelectNodes("/nh:hibernate-mapping/nh:database-object", xmlnsManager);

                foreach (XmlElement xNode in xNodeList)
                {
                    yield return new DatabaseObjectDefinition(xNode.SelectSingleNode("nh:create", xmlnsManager).InnerText);
                }
            }
        }
    }
}
