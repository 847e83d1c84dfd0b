using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    /// <summary>
    /// List row for a preparation order: its priority, whether it can be requested, and whether
    /// a request starts its preparation.
    /// </summary>
    public class PreparationOrderInListDTO : IWithIdentity
    {
        public PreparationOrderInListDTO()
        {
            Id = 0;
            Name = string.Empty;
            Priority = 0;
            CanBeRequested = false;
            OnRequestedStartPreparation = false;
        }

        public int Id { get; set; }
        public string Name { get; set; }
        public int Priority { get; set; }
        public bool CanBeRequested { get; set; }
        public bool OnRequestedStartPreparation { get; set; }
    }
}
