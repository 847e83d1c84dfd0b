using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// List row for a line cancellation reason and whether it records a loss.
    /// </summary>
    public class LineCancellationReasonInListDTO : IWithIdentity
    {
        public LineCancellationReasonInListDTO()
        {
            Id = 0;
            Text = string.Empty;
            Priority = 0;
            GenerateLoss = false;
        }

        public int Id { get; set; }
        public string Text { get; set; }
        public int Priority { get; set; }
        public bool GenerateLoss { get; set; }
    }
}
