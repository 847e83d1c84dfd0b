/*
 * Turns XML query definition files kept in a custom-queries folder beside the application into
 * CustomQueryDTO objects and serves them sorted by group and name. Initialize makes sure the
 * folder exists, runs RefreshQueries, and only then starts a FileSystemWatcher on *.xml files, so
 * each later create, change, delete or rename runs RefreshQueries again inside its own unit of
 * work and transaction. Parse and its Parse* helpers read one document's attributes and child
 * nodes, translating display text through the default language. SetupPermissions keeps the stored
 * query permissions, whose names share a translated prefix, in step with a given set of queries,
 * except on a Hub installation.
 */
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Localization.Impl;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Services;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    public partial class CustomQueryProvider : ICustomQueryProvider
    {
        /// <summary>
        /// Created with events off; StartWatcher sets path, filter and handlers before switching
        /// events on, so nothing fires before the folder exists and the first load has run.
        /// </summary>
        private readonly FileSystemWatcher watcher;
        private readonly ILog log;
        private readonly IFileSystem fileSystem;
        private readonly ISystemEnvironment systemEnvironment;
        private readonly ServerSettings settings;
        private readonly ICustomPermissionRepository permissionRepository;
        /// <summary>
        /// Read by GetAll; starts as an empty list, so GetAll returns an empty array before the
        /// first load.
        /// </summary>
        private IEnumerable<CustomQueryDTO> queries;

        /// <summary>
        /// Resolved once when the type is first used and shared by every instance and static
        /// helper, so all translations and permission prefixes use the default language.
        /// </summary>
        private static readonly Language LANGUAGE = new LanguageProvider(new LocalizationParser()).GetDefaultLanguage();

        public CustomQueryProvider(IObjectPersister<ServerSettings> settingsStore, IFileSystem fileSystem, 
            ISystemEnvironment systemEnvironment, ICustomPermissionRepository permissionRepository, ILog log)
        {
            this.fileSystem = fileSystem;
            this.systemEnvironment = systemEnvironment;
            this.permissionRepository = permissionRepository;
            this.log = log;
            queries = new List<CustomQueryDTO>();

            // Settings are loaded once here, so later changes to installation type or enabled
            // modules are not seen by this instance.
            settings = settingsStore.Load();
            watcher = new FileSystemWatcher { EnableRaisingEvents = false };
        }

        public void Initialize()
        {
            // Order matters: FileSystemWatcher rejects a Path that does not exist, and the first
            // load runs before change events can start another one.
            EnsurePathIsValid();
            RefreshQueries();
            StartWatcher();
        }

        private void EnsurePathIsValid()
        {
            if (!Directory.Exists(QueriesPath))
            {
                Directory.CreateDirectory(QueriesPath);
            }
        }

        private void StartWatcher()
        {
            watcher.Path = QueriesPath;
            watcher.Filter = "*.xml";
            watcher.IncludeSubdirectories = false;
            // Event arguments are ignored, so a change to any single file reloads everything.
            watcher.Changed += (x, y) => OnFileSystemChanged();
            watcher.Created += (x, y) => OnFileSystemChanged();
            watcher.Deleted += (x, y) => OnFileSystemChanged();
            watcher.Renamed += (x, y) => OnFileSystemChanged();

            watcher.EnableRaisingEvents = true;
        }

        private string QueriesPath
        {
            // For example, an application location of /opt/pos gives /opt/pos/custom-queries.
            get { return Path.Combine(systemEnvironment.ApplicationLocation, "custom-queries"); }
        }

        private void OnFileSystemChanged()
        {
            try
            {
                // Watcher callbacks run without an open unit of work, so one is opened here and
                // the reload commits as one transaction.
                using (UnitOfWork.Start())
                using (var scope = UnitOfWork.Current.BeginTransaction())
                {
                    RefreshQueries();
                    scope.Commit();
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged rather than rethrown, since an exception escaping a
                // watcher handler would reach no caller.
                log.Warn("No se han podido recargar las consultas", e);
            }
        }

        public IEnumerable<CustomQueryDTO> GetAll()
        {
            // On a Hub the admin flag is cleared on each stored query before sorting.
            if (settings.InstallationType == InstallationType.Hub)
            {
                queries.Each(query => query.ShowInAdmin = false);
            }

            // Default string ordering: group Sales comes before Stock, and queries within a group
            // are ordered by name; ToArray gives callers a new array on each call.
            return queries.OrderBy(x => x.Group)
                .ThenBy(x => x.Name).ToArray();
        }

        private bool RequiredInstallationTypeIsEnabled(CustomQueryDTO x)
        {
            // Queries parsed without an installationType attribute list all three types, so they
            // pass on any of them.
            return settings.InstallationType.IsIn(x.InstallationTypes);
        }

        private bool RequiredModulesAreEnabled(CustomQueryDTO query)
        {
            // Both sides are lowercased, so module names match regardless of case; an empty
            // RequiredModules list passes, since All over no items is true.
            var enabledModules = settings.GetEnabledModules().Select(x => x.ToLower()).ToArray();
            return query.RequiredModules.All(x => x.ToLower().IsIn(enabledModules));
        }

        public string GetPermissionName(string queryName)
        {
            // The name is the translated prefix followed by the query name as written, so renaming
            // a query gives it a different permission.
            return LANGUAGE.Translate("MSG_QUERY_PERMISSION_PREFIX") + queryName;
        }

        private bool IsQueryPermission(string permissionName)
        {
            // StartsWith here is case-sensitive and culture-sensitive, unlike the case-insensitive
            // match in IsNotIncluded.
            return permissionName.StartsWith(LANGUAGE.Translate("MSG_QUERY_PERMISSION_PREFIX"));
        }

        private void SetupPermissions(IEnumerable<CustomQueryDTO> validQueries)
        {
            if (settings.InstallationType == InstallationType.Hub)
                return;

            var existingPermissions = permissionRepository
                .FindAll()
                .Where(p => IsQueryPermission(p.Name))
                .ToList();
            // Names are captured before any deletion, so queries that already have a permission
            // are not saved twice.
            var currentPermissionNames = existingPermissions.Select(p => p.Name).ToArray();
            var requiredPermissionNames = validQueries.Select(x => GetPermissionName(x.Name)).ToArray();

            existingPermissions
                .Where(p => IsNotIncluded(p.Name, requiredPermissionNames))
                .ToList()
                .ForEach(p =>
                {
                    // The permission is taken off every custom profile before it is deleted;
                    // profiles are loaded again for each stale permission.
                    GetCustomProfilesIncludingDeletedOnes().ToList().ForEach(u => u.RemoveCustomPermission(p));
                    permissionRepository.Delete(p);
                });

            // Example: existing permissions for A and B with valid queries B and C delete A's
            // permission and save a new one for C.
            validQueries
                .Where(x => IsNotIncluded(GetPermissionName(x.Name), currentPermissionNames))
                .Select(x => new CustomPermission(GetPermissionName(x.Name), CustomPermissionApplicationType.Pos))
                .ToList()
                .ForEach(permissionRepository.Save);
        }

        private static bool IsNotIncluded(string name, IEnumerable<string> permissionNames)
        {
            // Ignores case under the current culture, so a permission differing only in casing
            // counts as already present.
            return permissionNames.All(cp => !string.Equals(cp, name, StringComparison.CurrentCultureIgnoreCase));
        }

        private static IEnumerable<CustomProfile> GetCustomProfilesIncludingDeletedOnes()
        {
            // Uses the current session directly, so an open unit of work is needed.
            return UnitOfWork.CurrentSession.QueryOver<CustomProfile>().List();
        }

        private static string Translate(string resourceOrText)
        {
            // Falls back to the raw text when Translate returns null, so attributes can hold a
            // resource key or literal text.
            return LANGUAGE.Translate(resourceOrText) ?? resourceOrText;
        }

        public static CustomQueryDTO Parse(string xml)
        {
            var query = new CustomQueryDTO();

            var doc = XDocument.Parse(xml);

            // Only a root element named Query is accepted; every later attribute lookup goes
            // through that element.
            if (doc.Root == null || doc.Root.Name != "Query")
            {
                throw new XmlException("XML no válido. Falta el nodo Query");
            }

            // The name is trimmed before translation, so surrounding spaces change neither the
            // lookup key nor the permission name.
            query.Name = Translate(doc.Element("Query").Required<string>("name").Trim());
            query.Guid = doc.Element("Query").Required<string>("guid");
            query.Group = Translate(doc.Element("Query").Required<string>("group"));
            doc.Element("Query").Optional<string>("showInAdmin").IfPresent(value =>
            {
                // bool.Parse accepts only true or false, ignoring case, and throws otherwise,
                // failing the whole parse.
                query.ShowInAdmin = bool.Parse(value);
            });
            // Default of all types, replaced when an installationType attribute is present.
            query.InstallationTypes = GetInstallationTypes("all");
            doc.Element("Query").Optional<string>("installationType").IfPresent(value =>
            {
                query.InstallationTypes = GetInstallationTypes(value);
            });
            doc.Element("Query").Optional<string>("requiredModules").IfPresent(value =>
            {
                // Modules are separated by semicolons, e.g. sales;stock gives two entries.
                query.RequiredModules = value.Split(';');
            });
            doc.Element("Query").Optional<string>("pdfOrientation").IfPresent(value =>
            {
                // Any value other than landscape, in any case, gives portrait.
                query.PDFOrientation = value.ToLower() == "landscape"
                    ? PDFOrientation.Landscape
                    : PDFOrientation.Portrait;
            });
            // Child nodes are found with Descendants, so they may sit at any depth under Query.
            query.Description = ParseDescriptionNode(doc);
            query.Sql = ParseSqlNode(doc);
            query.Params = ParseSqlParams(doc);
            query.Resources = ParseSqlResources(doc);
            query.Columns = ParseColumns(doc);
            query.RowStyles = ParseRowStyles(doc);
            return query;
        }

        private static CustomQueryDTO FilterQueryColumns(CustomQueryDTO query, ServerSettings settings)
        {
            // Keeps only columns whose module is enabled, changing and returning the same DTO.
            query.Columns = query.Columns.Where(c => RequiredModuleForColumnIsEnabled(c, settings)).ToArray();
            return query;
        }

        private static string ParseDescriptionNode(XDocument doc)
        {
            // Description is optional; only the first one found is used.
            if (!doc.Descendants("Description").Any())
                return string.Empty;
            return doc.Descendants("Description").First().Value;
        }

        private static string ParseSqlNode(XDocument doc)
        {
            // Sql is required; only the first node's text is used.
            if (!doc.Descendants("Sql").Any())
                throw new XmlException("El nodo Sql es obligatorio.");
            return doc.Descendants("Sql").First().Value;
        }

        private static CustomQueryParamDTO[] ParseSqlParams(XDocument doc)
        {
            return doc.Descendants("Param").Select(p =>
            {
                // A type starting with values: becomes a Custom param keeping the whole type
                // string; any other type must name a CustomQueryParamType, matched ignoring case,
                // or Enum.Parse throws.
                var param = new CustomQueryParamDTO
                {
                    Name = p.Required<string>("name"),
                    Label = Translate(p.Required<string>("label")),
                    Type = p.Required<string>("type").StartsWith("values:")
                        ? CustomQueryParamType.Custom
                        : (CustomQueryParamType) Enum.Parse(typeof (CustomQueryParamType), p.Required<string>("type"), true),
                    CustomValue = p.Required<string>("type").StartsWith("values:") ? p.Required<string>("type") : string.Empty,
                    Required = false,
                    MultipleValue = false
                };
                // Required and multipleValue stay false when their attributes are absent.
                p.Optional<bool>("required").IfPresent(required => param.Required = required);
                p.Optional<bool>("multipleValue").IfPresent(multipleValue => param.MultipleValue = multipleValue);

                return param;
            }).ToArray();
        }

        private static CustomQueryResourceDTO[] ParseSqlResources(XDocument doc)
        {
            // Values are translated; names are kept as written.
            return doc.Descendants("Resource").Select(r => new CustomQueryResourceDTO
            {
                Name = r.Required<string>("name"),
                Value = Translate(r.Required<string>("value"))
            }).ToArray();
        }

        private static CustomQueryRowStyleDTO[] ParseRowStyles(XDocument doc)
        {
            // Each When node gives one rule: rows whose column equals the given value get the CSS
            // class.
            return doc.Descendants("When").Select(when => new CustomQueryRowStyleDTO
            {
                ColumnName = when.Required<string>("column"),
                EqualsTo = when.Required<string>("equals"),
                CssClass = when.Required<string>("applyCssClass")
            }).ToArray();
        }

        private static CustomQueryColumnDTO[] ParseColumns(XDocument doc)
        {
            if (!doc.Descendants("Columns").Any()) throw new XmlException("El nodo Columns es obligatorio");
            // Both a Columns node and at least one Column node must exist, though Column nodes
            // need not sit inside Columns.
            if (!doc.Descendants("Column").Any()) throw new XmlException("Debe haber al menos un nodo Column");
            return doc.Descendants("Column").Select(p =>
            {
                var column = new CustomQueryColumnDTO
                {
                    Name = p.Required<string>("name"),
                    Label = p.Required<string>("name") != "*" ? Translate(p.Required<string>("label")) : string.Empty,
                    Width = 100,
                    Alignment = CustomQueryColumnAlignment.Left,
                    Format = string.Empty,
                    Totalizer = CustomQueryColumnTotalizer.None,
                    Fixed = false,
                    Href = string.Empty
                };
                // Missing attributes keep the defaults above: width 100, left aligned, no format,
                // no totalizer, not fixed, no link.
                p.Optional<int>("width").IfPresent(width => { column.Width = width; });
                p.Optional<string>("align")
                    .IfPresent(
                        align => { column.Alignment = (CustomQueryColumnAlignment) Enum.Parse(typeof (CustomQueryColumnAlignment), align, true); });
                p.Optional<string>("format").IfPresent(format => { column.Format = format; });
                p.Optional<string>("totalize")
                    .IfPresent(
                        totalize =>
                            column.Totalizer =
                                (CustomQueryColumnTotalizer) Enum.Parse(typeof (CustomQueryColumnTotalizer), totalize, true));
                p.Optional<bool>("fixed").IfPresent(@fixed => column.Fixed = @fixed);
                p.Optional<string>("href").IfPresent(href => { column.Href = href; });
                p.Optional<string>("requiredModule").IfPresent(value =>
                {
                    // A column takes one module, unlike the query-level requiredModules list.
                    if (value.Contains(";")) throw new XmlException("El atributo requiredModule no soporta varios valores");

                    column.RequiredModule = value;
                });

                return column;
            }).ToArray();
        }

        private static bool RequiredModuleForColumnIsEnabled(CustomQueryColumnDTO col, ServerSettings settings)
        {
            var enabledModules = settings.GetEnabledModules().Select(x => x.ToLower()).ToArray();
            // Columns without a required module are always kept; otherwise matching ignores case.
            return string.IsNullOrEmpty(col.RequiredModule) || col.RequiredModule.ToLower().IsIn(enabledModules);
        }

        private static InstallationType[] GetInstallationTypes(string attributeValue)
        {
            // Only the exact text all selects every type; otherwise values split on |, e.g.
            // Standalone|HubClient gives two types, each parsed ignoring case.
            if ("all".Equals(attributeValue))
            {
                return new[] {InstallationType.Standalone, InstallationType.HubClient, InstallationType.Hub};
            }
            return attributeValue.Split('|').Select(v => (InstallationType) Enum.Parse(typeof (InstallationType), v, true)).ToArray();
        }
    }
}
