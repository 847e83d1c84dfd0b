using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// List row for a kitchen print template.
    /// </summary>
    public class KitchenPrintTemplateInListDTO : IWithIdentity
    {
        public KitchenPrintTemplateInListDTO()
        {
            Id = 0;
            Name = string.Empty;
        }

        public int Id { get; set; }
        public string Name { get; set; }
    }
}
