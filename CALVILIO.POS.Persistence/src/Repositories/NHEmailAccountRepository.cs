/*
 * Stores EmailAccount entities by passing every call through to an NHLogicalDeletionRepository, so
 * deletion and lookup follow that class's rules.
 */
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Repositories;
using System.Collections.Generic;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHEmailAccountRepository : IEmailAccountRepository
	{
        public void Save(EmailAccount entity)
        {
            innerRepository.Save(entity);
        }

        public void Delete(EmailAccount entity)
        {
            innerRepository.Delete(entity);
        }

        public EmailAccount FindById(int id)
        {
            return innerRepository.FindById(id);
        }

        public IList<EmailAccount> FindAll()
        {
            return innerRepository.FindAll();
        }

        /// <summary>
        /// Each repository instance creates and owns its own inner repository; the class takes no
        /// constructor dependencies.
        /// </summary>
        readonly NHLogicalDeletionRepository<EmailAccount> innerRepository = new NHLogicalDeletionRepository<EmailAccount>();
	}
}
