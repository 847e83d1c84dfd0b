/*
 * Loads the movements of one lot through a named query, passing the lot id and a localized text
 * from Localize.Text as parameters, and returns the rows as an array of LotMovementForEditionDTO.
 */
using System.Linq;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Server.Services;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Services.Impl {
    public class NHLotMovementLoader : 
        ILotMovementLoader {
        private readonly IQueryProvider queryProvider;

        public NHLotMovementLoader(IQueryProvider queryProvider) {
            this.queryProvider = queryProvider;
        }

        public LotMovementForEditionDTO[] LoadByLotId(int lotId) {
            // AliasToBean sets properties by column alias, so each alias in the named query must
            // match a property name of LotMovementForEditionDTO.
            return queryProvider.GetNamedQuery("GetLotMovementsByLotId")
                .SetParameter("lotId", lotId)
                .SetParameter( "SQL_PUT_ON_SALE", Localize.Text( Doc.SQL_PUT_ON_SALE ) )
                .SetResultTransformer(Transformers.AliasToBean<LotMovementForEditionDTO>())
                .List<LotMovementForEditionDTO>()
                .ToArray();
        }
    }
}
