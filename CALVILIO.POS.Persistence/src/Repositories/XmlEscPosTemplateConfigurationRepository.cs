/*
 * Loads ESC/POS template configurations once, at construction, by XML-deserializing every .xst
 * file in a templates folder, by default the application's templates subfolder. Lookups are then
 * answered from that in-memory list. A file that fails to deserialize, or whose configuration
 * matches one already loaded, is logged and skipped. AssertConfigurationExistsFor lets callers
 * reject a template whose configuration Id is not among those loaded.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.System;
using log4net;
using Path = System.IO.Path;
using System;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class XmlEscPosTemplateConfigurationRepository : IEscPosTemplateConfigurationRepository
    {
        private readonly IFileSystem fileSystem;
        private readonly ILog logger;
        private readonly IList<TemplateConfiguration> configurations;

        public XmlEscPosTemplateConfigurationRepository(IFileSystem fileSystem, ISystemEnvironment environment, ILog logger)
            : this(fileSystem, logger, Path.Combine(environment.ApplicationLocation, "templates")) { }

        public XmlEscPosTemplateConfigurationRepository(IFileSystem fileSystem, ILog logger, string templatesPath)
        {
            this.fileSystem = fileSystem;
            this.logger = logger;
            configurations = LoadTemplatesConfigurationsFrom(templatesPath);
        }

        /// <summary>
        /// Returns the first configuration with that Id, or null if none matches.
        /// </summary>
        public TemplateConfiguration FindById(Guid id)
        {
            return configurations.FirstOrDefault(x => x.Id == id);
        }

        /// <summary>
        /// Gives back the cached list itself, so changes a caller makes are seen by later lookups.
        /// </summary>
        public IList<TemplateConfiguration> FindAll()
        {
            return configurations;
        }

        private IList<TemplateConfiguration> LoadTemplatesConfigurationsFrom(string templatePath)
        {
            string[] files = fileSystem.GetDirectoryFiles(templatePath, "*.xst");

            var list = new List<TemplateConfiguration>();

            foreach (string file in files)
            {
                AddTemplateConfigurationFromFile(list, file);
            }

            return list;
        }

        private void AddTemplateConfigurationFromFile(ICollection<TemplateConfiguration> list, string file)
        {
            try
            {
                // The using block closes the reader on every path, including the early return for
                // a duplicate and a thrown exception.
                using (StreamReader streamReader = File.OpenText(file))
                {
                    var serializer = new XmlSerializer(typeof(TemplateConfiguration));
                    var configuration = (TemplateConfiguration)serializer.Deserialize(streamReader);

                    // Contains uses TemplateConfiguration's equality, and the first file loaded
                    // wins.
                    if (list.Contains(configuration))
                    {
                        logger.Warn(string.Format("El fichero '{0}' contiene una plantilla cuyo Id está duplicado", file));
                        return;
                    }

                    list.Add(configuration);
                }
            }
            catch (Exception exception)
            {
                // A malformed file is logged with its exception and skipped, so the remaining
                // files still load.
                logger.Warn(string.Format("No se ha podido cargar la configuración de la plantilla {0}", file),
                            exception);
            }

        }

        /// <summary>
        /// Throws ArgumentException with a localized message that names the template and the
        /// unknown configuration Id.
        /// </summary>
        public void AssertConfigurationExistsFor(EscPosTemplate template)
        {
            if (FindById(template.Configuration.Id) == null)
            {
                string msg = Localize.Text(Res.Msg.MSG_TEMPLATE_IS_ASSOCIATED_WITH_UNKNOWN_CONFIGURATION,
                                           template.Name, template.Configuration.Id);
                throw new ArgumentException(msg);
            }
        }
    }
}
