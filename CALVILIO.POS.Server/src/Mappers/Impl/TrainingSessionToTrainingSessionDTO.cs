/*
 * Summarizes a training session into its DTO. It copies the dates, the id and the POS name, and it
 * totals the payment amounts and the document quantities. The stored preview text is wrapped in a
 * print-preview object with a fixed width of 42 columns.
 */
using System.Linq;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Server.Mappers.Impl {
    ///
    /// Entity mapper implementation.
    ///
    public class TrainingSessionToTrainingSessionDTO : IMapper<TrainingSession, TrainingSessionDTO> {
        public TrainingSessionDTO Map(TrainingSession source) {
            // An empty payment or document collection sums to zero, so a session without activity
            // reports totals of 0.
            return new() {
                BusinessDay = source.BusinessDay,
                CloseDate = source.CloseDate,
                TotalPayments = source.Payments.Sum(x => x.Amount),
                TotalDocuments = source.Documents.Sum(x => x.Quantity),
                OpenDate = source.OpenDate,
                Id = source.Id,
                PosName = source.Pos.Name,
                Preview = new() {
                    EscPosNumberOfColumns = 42,
                    EscPosPreview = source.Preview
                }
            };
        }
    }
}
