/*
 * Lists Verifactu chains and their invoices, and reports whether any VerifactuData row has Status
 * 4. A chain is a distinct pair of SIF settings and workplace found in VerifactuData.
 * FindByVerifactuChain takes those two ids back, with a date range, into a named query.
 */
using CALVILIO.POS.Bus.Verifactu.DTOs;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using NHibernate;
using NHibernate.Transform;

using System;
using System.Collections.Generic;
using System.Linq;

namespace CALVILIO.POS.Persistence.Services.Impl;

public class NHVerifactuDAO : IVerifactuDAO
{
    private readonly IQueryProvider queryProvider;

    public NHVerifactuDAO(IQueryProvider queryProvider)
    {
        this.queryProvider = queryProvider;
    }

    public IList<VerifactuChainDTO> GetAllChains()
    {
        // The left join with coalesce reports entries without a workplace as WorkplaceId 0 with an
        // empty name. That 0 is what callers pass back as workplaceId.
        const string query = @"
select distinct 
	COALESCE(w.Id, 0) as WorkplaceId, 
	COALESCE(w.Name, '') as WorkplaceName, 
	sf.Id as SifSettingsId, 
	sf.FiscalName as SifSettingsFiscalName 
from 
	VerifactuData vd 
	inner join SifSettings sf on vd.SifSettingsId = sf.Id
	left join Workplace w on vd.WorkplaceId = w.Id";

        return UnitOfWork.CurrentSession.CreateSQLQuery(query)
            .SetResultTransformer(Transformers.AliasToBean<VerifactuChainDTO>())
            .List<VerifactuChainDTO>();
    }

    public IEnumerable<VerifactuInvoiceInListDTO> FindByVerifactuChain(DateTime from, DateTime to, int sifSettingsId, int workplaceId)
    {
        return queryProvider.GetNamedQuery("VerifactuChainInvoices")
            .SetParameter("from", from.Date)
            .SetParameter("to", to.Date.AddDays(1).AddSeconds(-1))
            .SetParameter("workplaceId", workplaceId)
            .SetParameter("sifSettingsId", sifSettingsId)
            .SetResultTransformer(Transformers.AliasToBean<VerifactuInvoiceInListDTO>())
            .List<VerifactuInvoiceInListDTO>();
    }

    public bool HasVerifactuIssuesDetected()
    {
        // True when at least one VerifactuData row has Status 4.
        return UnitOfWork.CurrentSession.CreateSQLQuery("""

select COUNT(*) from VerifactuData where Status = 4
""")
        .UniqueResult<int>()> 0;
    }
}
