/*
 * Lets a document be marked as processed on a date and unmarked again.
 */
using System;

namespace CALVILIO.POS.Domain.Documents
{
    public interface IProcessableDocument
    {
        DateTime? ProcessedDate { get; }
        void Process(DateTime processedDate);
        void UndoProcess();
    }
}
