/*
 * Closes a training session for a PosBase, optionally forced, and builds its
 * TrainingSessionReport.
 */
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services;

public interface ITrainingSessionService
{
    void CloseSession(PosBase pos, bool isForced);

    TrainingSessionReport BuildReport(PosBase pos);
}
