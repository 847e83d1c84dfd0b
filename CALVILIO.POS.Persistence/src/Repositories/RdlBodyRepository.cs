/*
 * Loads RDL report bodies once, when the repository is built, from every .rdlc file in a templates
 * folder, by default the application's templates subfolder. Lookups are then served from that
 * in-memory list. Each file is parsed for its description and page width, and its full text is
 * kept as the body's content. A file that fails to load, or that matches a body already loaded, is
 * logged and skipped, so a bad template file does not stop construction.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.System;
using log4net;

using Path = System.IO.Path;
using CALVILIO.POS.Common.Printing;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class RdlBodyRepository : IRdlBodyRepository
    {
        private readonly IFileSystem fileSystem;
        private readonly ILog logger;
        private readonly IList<RdlBody> bodies;

        public RdlBodyRepository(IFileSystem fileSystem, ISystemEnvironment environment, ILog logger)
            : this(fileSystem, logger, Path.Combine(environment.ApplicationLocation, "templates")) { }

        public RdlBodyRepository(IFileSystem fileSystem, ILog logger, string templatesPath)
        {
            this.fileSystem = fileSystem;
            this.logger = logger;
            bodies = LoadTemplatesBodiesFrom(templatesPath);
        }

        private IList<RdlBody> LoadTemplatesBodiesFrom(string templatePath)
        {
            string[] files = fileSystem.GetDirectoryFiles(templatePath, "*.rdlc");

            var list = new List<RdlBody>();

            foreach (string file in files)
            {
                AddTemplateConfigurationFromFile(list, file);
            }

            return list;
        }

        /// <summary>
        /// Any exception while reading or parsing is caught and logged, and the file is left out;
        /// this includes a missing or repeated Description or PageWidth element.
        /// </summary>
        private void AddTemplateConfigurationFromFile(ICollection<RdlBody> list, string file)
        {
            try
            {
                XDocument document = XDocument.Load(file);

                XNamespace xmlns = "http://schemas.microsoft.com/sqlserver/reporting/2016/01/reportdefinition";
                var body = new RdlBody
                {
                    FileName = Path.GetFileName(file),
                    Description = GetText(document, xmlns + "Description"),
                    PaperType = GetPaperType(document, xmlns + "PageWidth"),
                    Content = File.ReadAllText(file)
                };

                // Contains relies on RdlBody's equality; on a match, the body loaded first is
                // kept.
                if (list.Contains(body))
                {
                    logger.Warn(string.Format("El fichero '{0}' contiene un cuerpo cuyo Id está duplicado", file));
                    return;
                }

                list.Add(body);
            }
            catch (Exception exception)
            {
                logger.Warn(string.Format("No se ha podido cargar la configuración de la plantilla {0}", file),
                            exception);
            }
        }

        private static string GetText(XDocument document, XName name)
        {
            return document.Descendants(name).Single().Value;
        }

        /// <summary>
        /// Removes "cm" and parses with the invariant culture: "8cm" gives 8, which is at most
        /// 14.8, so A5, while "21cm" gives A4. A width in other units, such as "3in", fails to
        /// parse, and the file is skipped.
        /// </summary>
        private RdlPaperType GetPaperType(XDocument document, XName name)
        {
            string text = GetText(document, name);

            const decimal A5 = 14.8M;
            decimal value = decimal.Parse(text.Replace("cm", ""), CultureInfo.InvariantCulture);

            return value <= A5 ? RdlPaperType.A5 : RdlPaperType.A4;
        }

        /// <summary>
        /// Matches the file name exactly, with an ordinal, case-sensitive comparison, and returns
        /// null when no body has that name.
        /// </summary>
        public RdlBody FindByFileName(string fileName)
        {
            return bodies.FirstOrDefault(x => x.FileName == fileName);
        }

        public void AssertBodyExistsFor(RdlTemplate template)
        {
            if (FindByFileName(template.Body.FileName) == null)
            {
                string msg = Localize.Text(Res.Msg.MSG_TEMPLATE_IS_ASSOCIATED_WITH_UNKNOWN_BODY, template.Name,
                                           template.Body.FileName);
                throw new ArgumentException(msg);
            }
        }

        /// <summary>
        /// Returns the cached list itself, not a copy.
        /// </summary>
        public IList<RdlBody> FindAll()
        {
            return bodies;
        }
    }
}
