/*
 * Fills a new workplace database from an XML document. Within one data-loader environment, unit of
 * work and transaction, it runs the DB importer, flushes, reads the single Workplace, and saves
 * default records tied to it together with a WebAdmin carrying the language code. UseXmlToImport
 * sets the XML that LoadData imports.
 */
using CALVILIO.POS.Domain.Hub;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.DB.Hub.Impl;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Stack.Persistence;
using System.Linq;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{

    public class WorkplaceDataLoader : IDataLoader
    {
        /// <summary>
        /// Remains null until UseXmlToImport is called.
        /// </summary>
        private string xml;

		public void UseXmlToImport(string xml)
		{
			this.xml = xml;
		}

		public void LoadData(HibernateSettings hibernateSettings, string languageCode)
        {
            using (new DataLoaderEnvironment(hibernateSettings))
            {
                using (UnitOfWork.Start())
                {
                    using (var transaction = UnitOfWork.Current.BeginTransaction())
                    {
						var settingsStore = new ServerSettingsStore();
						var importerFactory = new DBImporterFactory(settingsStore);
						var importer = importerFactory.Create();
						importer.ImportFromXml(xml, "");

                        // Flushing writes the imported entities before the Workplace query runs,
                        // so the query can see them.
                        UnitOfWork.CurrentSession.Flush();

						var commonData = new WebAdmin { LanguageCode = languageCode };
						// Single throws unless the import produced exactly one Workplace.
						var workplace = UnitOfWork.CurrentSession.List<Workplace>().Single();

						UnitOfWork.CurrentSession.SaveAll(new PreparationCounter(1, 0), commonData,
                            new HubClientComms(workplace), new HubComms(workplace), new WorkplaceUpdate(workplace),
                            new WorkplaceEmailSettings(workplace));
                        // Reached only if every earlier step succeeded, so nothing from this
                        // transaction is committed otherwise.
                        transaction.Commit();
                    }
                }
            }
        }
    }
}
