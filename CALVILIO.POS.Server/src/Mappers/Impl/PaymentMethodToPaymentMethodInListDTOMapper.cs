/*
 * Builds the one-line list view of a payment method, reducing its POS groups and their workplaces
 * to comma-joined text summaries. If the method is valid for all groups, both summaries become
 * fixed localized phrases instead.
 */
using System.Linq;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class PaymentMethodToPaymentMethodInListDTOMapper : IMapper<PaymentMethod, PaymentMethodInListDTO>
    {
        public PaymentMethodInListDTO Map(PaymentMethod source)
        {
            var posGroups = source.ValidPosGroups.Select(x => x.Name).ToArray();
            // Distinct drops repeated workplace names, so groups A and B that share workplace X
            // give "X" rather than "X,X".
            var workplaces =source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();
            // Names are joined with a bare comma and no space, so groups A and B show as "A,B".
            return new PaymentMethodInListDTO
                       {
                           Id = source.Id,
                           Name = source.Name,
                           GroupsSummary = source.ValidForAllPosGroups ?  Localize.Text(Res.Msg.MSG_ALL_POS_GROUPS) : string.Join(",", posGroups),
                           WorkplacesSummary = source.ValidForAllPosGroups ? Localize.Text(Res.Msg.MSG_ALL_WORKPLACES) : string.Join(",", workplaces),
                           Priority = source.Priority
                       };
        }
    }
}
