/*
 * Lists a user's pending internal orders from named queries supplied by IQueryProvider, turning
 * each row into an InternalOrderDTO through its constructor with the most parameters. Supplier and
 * customer lookups share one private method. It falls back to the unfiltered list when neither id
 * is given, and otherwise adds "AND" clauses to the named query's text before running it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Services.Impl {
    public class NHInternalSalesOrderDAO :
        IInternalOrderDAO
	{
        /// <summary>
        /// Supplies the named queries that every method here runs.
        /// </summary>
        private readonly IQueryProvider queryProvider;

        public NHInternalSalesOrderDAO(IQueryProvider queryProvider) {
            this.queryProvider = queryProvider;
        }

        public IEnumerable<InternalOrderDTO> GetAll(int userId) {
            // AliasToBeanConstructor passes each result row to this constructor by position, so
            // the named query's columns must line up with the parameters of the longest
            // constructor.
            var constructor = typeof(InternalOrderDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

            return queryProvider.GetNamedQuery("GetPendingInternalOrders").SetParameter("userId", userId).SetResultTransformer(Transformers.AliasToBeanConstructor(constructor)).List<InternalOrderDTO>();
        }
		
        public IEnumerable<InternalOrderDTO> FindByText(int userId, string criteria) {
            var constructor = typeof(InternalOrderDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();
			
            // The search text is bound as a parameter exactly as received.
            return queryProvider.GetNamedQuery("FindPendingInternalOrdersByText")
				.SetParameter("userId", userId).SetParameter("criteria", criteria).SetResultTransformer(Transformers.AliasToBeanConstructor(constructor)).List<InternalOrderDTO>();
        }

        public IEnumerable<InternalOrderDTO> GetByInternalSupplier(int userId, int internalSupplierId) {
            return GetByInternalCustomerOrInternalSupplier(userId, null, internalSupplierId);
        }

        public IEnumerable<InternalOrderDTO> GetByInternalCustomer(int userId, int internalCustomerId) {
            return GetByInternalCustomerOrInternalSupplier(userId, internalCustomerId, null);
        }

        private IEnumerable<InternalOrderDTO> GetByInternalCustomerOrInternalSupplier(int userId, int? internalCustomerId, int?internalProviderId) {
            // With neither id given, no filter is built and the plain pending list is returned.
            if( !internalCustomerId.HasValue && 
                !internalProviderId.HasValue ) {
                return GetAll( userId );
            }

            // The ids are integers written straight into the SQL text. Customer 12 gives "AND
            // ic.Id = 12 ", and the trailing space keeps a following clause apart. The aliases ic
            // and isp must exist in the named query.
            var internalFilter = new StringBuilder();
            if( internalCustomerId != null ) {
                internalFilter.Append($"AND ic.Id = {internalCustomerId} ");
            }

            if( internalProviderId != null ) {
                internalFilter.Append($"AND isp.Id = {internalProviderId} ");
            }

            var constructor = typeof(InternalOrderDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

            // The named query is rewritten on the current session with the built filter, so only
            // userId remains to be bound as a parameter below.
            var query = queryProvider.GetNamedQuery("GetPendingInternalOrdersByInternalCustomerOrSupplier").RewriteQuery( UnitOfWork.CurrentSession, (q) => {
                return q.F(internalFilter);
            });

            return query.SetParameter("userId", userId).SetResultTransformer(Transformers.AliasToBeanConstructor(constructor)).List<InternalOrderDTO>();
        }
    }
}
