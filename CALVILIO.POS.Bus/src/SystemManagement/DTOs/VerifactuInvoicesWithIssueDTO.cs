namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// Invoice with issue for verifactu purposses
    /// </summary>
    public class VerifactuInvoicesWithIssueDTO
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public VerifactuInvoicesWithIssueDTO(int id, string serie, int number) {
            // There is no parameterless constructor, so every instance needs an id, serie and
            // number. Serie is stored exactly as passed, null included.
            Id = id;
            Serie = serie;
            Number = number;
        }

        /// <summary>
        /// Invoice Id
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Invoice serie
        /// </summary>
        public string Serie { get; set; }
        /// <summary>
        /// Invoice Number
        /// </summary>
        public int Number { get; set; }

    }
}
