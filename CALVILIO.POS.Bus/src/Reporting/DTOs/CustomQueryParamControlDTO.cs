/*
 * Pairs a custom query parameter definition with an untyped array of existing values. Both are
 * non-null after construction.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class CustomQueryParamControlDTO
    {
        public CustomQueryParamControlDTO()
        {
            this.Param = new CustomQueryParamDTO();
            this.ExistingValues = new object[] { };
        }

        public CustomQueryParamDTO Param { get; set; }

        public object[] ExistingValues { get; set; }
    }
}
