/*
 * Accumulates the localized text report of a scale export and whether it succeeded. Callers report
 * events in order through ProcessStarted, ScaleCounterGenerated for each counter, and
 * ProcessCompleted or ProcessFailed, then call Generate to obtain the summary.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Domain.ScaleSystem;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.ScaleSystem
{
    public class SummaryGeneratorBuilder
    {
        private readonly StringBuilder builder;
        /// <summary>
        /// Starts true. Once ProcessFailed sets it to false, nothing sets it back, so a single
        /// failure marks the whole summary as failed.
        /// </summary>
        private bool ok;

        public SummaryGeneratorBuilder()
        {
            builder = new StringBuilder();
            ok = true;
        }

        /// <summary>
        /// Writes the counter's record count, then the error count only when it is non-zero, then
        /// one tab-indented line for each invalid-PLU format. Size-and-color entries are added with
        /// Append, so they run together on one line, and the closing AppendLine ends that line or
        /// adds a blank separator. The invalidFormats sequence is enumerated three times.
        /// </summary>
        public void ScaleCounterGenerated(ScaleCounter scaleCounter, int generatedProducts, IEnumerable<InvalidFormatForScaleCounter> invalidFormats)
        {
            builder.AppendLine(Localize.Text(Res.Msg.MSG_SCALE_COUNTER_RECORDS_GENERATED, scaleCounter.Name, generatedProducts));
            var invalidFormatsCount = invalidFormats.Count();
            if (invalidFormatsCount > 0)
            {
                builder.AppendLine("\t" + Localize.Text(Res.Msg.MSG_SCALE_COUNTER_RECORDS_WITH_ERRORS, invalidFormatsCount));
            }

            invalidFormats.Where(x => x.Type == InvalidFormatForScaleCounterType.InvalidPLU).Each(p => builder.AppendLine("\t" + Localize.Text(Res.Msg.MSG_SCALE_COUNTER_RECORD_PRODUCT_WITH_INVALID_PLU, p.Format.Name)));
            invalidFormats.Where(x => x.Type == InvalidFormatForScaleCounterType.IsSoldBySizeAndColor).Each(p => builder.Append("\t" + Localize.Text(Res.Msg.MSG_SCALE_COUNTER_RECORD_PRODUCT_WITH_SIZE_AND_COLOR, p.Format.Name)));
            builder.AppendLine();
        }

        public void ProcessStarted()
        {
            builder.AppendLine(Localize.Text(Res.Msg.MSG_EXPORT_SCALE_RECORDS_STARTED)).AppendLine();
        }

        public void ProcessCompleted()
        {
            builder.AppendLine(Localize.Text(Res.Msg.MSG_EXPORT_SCALE_RECORDS_COMPLETED));
        }

        public void ProcessFailed(string error)
        {
            ok = false;
            builder.AppendLine(Localize.Text(Res.Msg.MSG_EXPORT_SCALE_RECORDS_FAILED, error));
        }

        /// <summary>
        /// Does not reset the builder, so each call returns the full text collected so far.
        /// </summary>
        public ScaleExportSummary Generate()
        {
            return new ScaleExportSummary(ok, builder.ToString());
        }
    }

    /// <summary>
    /// Holds the result of an export: the success flag and the report text, both fixed at
    /// construction.
    /// </summary>
    public class ScaleExportSummary
    {
        public ScaleExportSummary(bool success, string details)
        {
            Success = success;
            Details = details;
        }

        public bool Success { get; private set; }
        public string Details { get; private set; }
    }
}
