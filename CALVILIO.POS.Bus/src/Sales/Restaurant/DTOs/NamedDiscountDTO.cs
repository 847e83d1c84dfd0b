/*
 * A discount that can be picked by name or code. It holds its amount, its display style, and flags
 * for whether it is allowed and whether it needs authorization.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Bus.Sales.Restaurant.DTOs
{
    public class NamedDiscountDTO : IStylableDTO
    {
        public NamedDiscountDTO()
        {
            Id = 0;
            Name = string.Empty;
            Code = string.Empty;
            // A single decimal serves both discount kinds, and Mode, which starts at Rate, tells
            // which kind the value holds.
            RateOrCash = 0;
            IsAllowed = false;
            Style = new StyleDTO();
            Mode = DiscountMode.Rate;
            RequiresAuthorization = false;
            RequiresAuthorizerAuthentication = false;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public decimal RateOrCash { get; set; }

        public bool IsAllowed { get; set; }

        public StyleDTO Style { get; set; }

        public DiscountMode Mode { get; set; }

        public string Code { get; set; }

        public bool RequiresAuthorization { get; set; }

        public bool RequiresAuthorizerAuthentication { get; set; }
    }
}
