/*
 * Provides the single DigitalMenuResources record. When the database holds none, it creates one in
 * the default language and saves it.
 */
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.Stack.Persistence;
using System.Linq;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Persistence.Repositories
{
    public class NHDigitalMenuResourcesRepository : IDigitalMenuResourcesRepository
    {
        private readonly ILanguageProvider languageProvider;
        public NHDigitalMenuResourcesRepository(ILanguageProvider languageProvider)
        {
            this.languageProvider = languageProvider;
        }

        public DigitalMenuResources Get()
        {
            var resource=GetResourceFromDB() ?? new DigitalMenuResources(this.languageProvider.GetDefaultLanguage().Code);
            // An Id of 0 marks the freshly created default object. It is saved into the session
            // and the same instance is returned; a record loaded from the database is returned
            // unchanged.
            if (resource.Id== 0)
            {
                UnitOfWork.CurrentSession.Save(resource);
            }

            return resource;
        }

        private DigitalMenuResources GetResourceFromDB()
        {
            // DistinctRootEntity removes duplicate root rows first, so SingleOrDefault throws only
            // when more than one distinct record exists, and returns null when there are none.
            return UnitOfWork.CurrentSession.QueryOver<DigitalMenuResources>()
                 .TransformUsing(NHibernate.Transform.Transformers.DistinctRootEntity)
                 .List()
                 .ToArray()
                 .SingleOrDefault();
        }
    }
}
