/*
 * Summary row for a coupon print template that carries only its id, name and column count. It
 * meets IWithIdentity through Id and defaults to 0, an empty name and 0.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class CouponPrintTemplateInListDTO : IWithIdentity
    {
        public CouponPrintTemplateInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            NumberOfColumns = 0;
        }

        /// <summary>
        /// PrintTemplate identifier.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// PrintTemplate Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// NumberOfColumns
        /// </summary>
        public int NumberOfColumns { get; set; }
    }
}
