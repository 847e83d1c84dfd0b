/*
 * Reads invoice list rows and invoice line details. Invoices come from the "InvoiceBetweenDates"
 * named query limited to given POS groups, and line details from raw SQL over InvoiceLineDetails.
 * Both map rows onto DTOs through the constructor with the most parameters. The overload without
 * groups first loads the ids of POS groups that have no DeletionDate, then delegates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;
namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHInvoiceDAO :
        IInvoiceDAO
    {
        private readonly IQueryProvider queryProvider;

        public NHInvoiceDAO(IQueryProvider queryProvider)
        {
            this.queryProvider = queryProvider;
        }

        public IEnumerable<InvoiceInListDTO> FindByDateRange(DateTime from, DateTime to, bool isForTraining = false)
        {
            // Only POS groups whose DeletionDate is null are included by default.
            var inPosGroupIds = UnitOfWork.CurrentSession.CreateQuery(@"select Id from PosGroup where DeletionDate is null")
                .List<int>().ToArray();

            return FindByDateRange(from, to, inPosGroupIds, isForTraining);
        }

        public IEnumerable<InvoiceInListDTO> FindByDateRange(DateTime from, DateTime to, int[] posGroupIds, bool isForTraining = false)
        {
            // An empty group list returns an empty result without running the query.
            if (!posGroupIds.Any())
                return Enumerable.Empty<InvoiceInListDTO>();

            var constructor = typeof(InvoiceInListDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

            // The range covers whole days: from is cut to midnight, and to moves to 23:59:59 of
            // its own day, so any time on the end day still includes that whole day.
            return queryProvider.GetNamedQuery("InvoiceBetweenDates")
                .SetParameter("from", from.Date)
                .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
                .SetParameter("isForTraining", isForTraining)
                .SetParameterList("posGroupsIds", posGroupIds)
                .SetResultTransformer(Transformers.AliasToBeanConstructor(constructor))
                .List<InvoiceInListDTO>();
        }

        /// <summary>
        /// Consulta los LineDetails segun un listado de Ids de Invoices.
        /// </summary>
        public IEnumerable<InvoiceLineDetailsDTO> FindLineDetailsByIds(int[] invoiceIds)
        {
            if (!invoiceIds.Any())
                return Enumerable.Empty<InvoiceLineDetailsDTO>();

            var constructor = typeof(InvoiceLineDetailsDTO).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();
            // Ids become strings, and Partition(2000) splits them into groups. Each group is
            // joined with commas into the IN list and queried on its own, and the results are
            // concatenated into one array. The select * columns are passed by position to the DTO
            // constructor.
            return invoiceIds.Select( x => x.ToString() )
                .Partition( 2000 )
                .SelectMany( ids => UnitOfWork.CurrentSession
                    .CreateSQLQuery( @"
						select *
						from InvoiceLineDetails
						where InvoiceId in ({0})".F( string.Join( ", ", ids.ToArray() ) ) )
                    .SetResultTransformer( Transformers.AliasToBeanConstructor( constructor ) )
                    .List<InvoiceLineDetailsDTO>()
                ).ToArray();

        }
    }
}
