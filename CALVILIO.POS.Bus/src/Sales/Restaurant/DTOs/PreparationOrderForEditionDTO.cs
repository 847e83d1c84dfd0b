/*
 * Holds one preparation order as edited: id, translatable name, priority and three boolean
 * options. A fresh instance has id 0, priority 0, a new TranslatableStringDTO name and every flag
 * false, so callers set only what differs.
 */
using CALVILIO.Common;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class PreparationOrderForEditionDTO : IWithIdentity
    {
        public PreparationOrderForEditionDTO()
        {
            Id = 0;
            Name = new TranslatableStringDTO();
            Priority = 0;
            CanBeRequested = false;
            OnRequestedStartPreparation = false;
            OnPendingPreparationStartCooking = false;
        }

        public int Id { get; set; }
        public TranslatableStringDTO Name { get; set; }
        public int Priority { get; set; }
        public bool CanBeRequested { get; set; }
        public bool OnRequestedStartPreparation { get; set; }
        public bool OnPendingPreparationStartCooking { get; set; }
    }
}
