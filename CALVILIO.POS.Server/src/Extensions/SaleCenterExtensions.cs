/*
 * Builds a display name for a sale center by prefixing the distinct workplace names of its valid
 * POS groups, as in "Bar,Terrace/Main". With no groups it returns just the name.
 */
using System.Linq;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Extensions
{
    public static class SaleCenterExtensions
    {
        public static string GetFullName(this SaleCenter source)
        {
            string[] workplaces = source.ValidPosGroups.Select(x => x.Workplace.Name).Distinct().ToArray();
            if (!workplaces.Any())
                return source.Name;

            return string.Format("{0}/{1}", string.Join(",", workplaces), source.Name);
        }
    }
}
