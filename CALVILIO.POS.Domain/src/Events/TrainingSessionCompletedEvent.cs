using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Events
{
    /// <summary>
    /// Raised when a training session is completed.
    /// </summary>
    public class TrainingSessionCompletedEvent : DomainEvent
    {
        public TrainingSessionCompletedEvent(TrainingSession trainingSession)
        {
            this.TrainingSession = trainingSession;
        }

        public TrainingSession TrainingSession { get; private set; }
    }
}
