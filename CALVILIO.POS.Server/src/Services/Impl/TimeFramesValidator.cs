/*
 * Checks a set of time frames meant to split a day. GetErrors reports frames that cannot be saved:
 * zero length, empty name or repeated name. GetWarnings reports frames that overlap or that leave
 * some minute of the day uncovered. Both compare only the time of day of Start and End, in
 * minutes. Both rely on IsInInterval, which treats a frame that starts later than it ends as
 * wrapping past midnight.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class TimeFramesValidator : ITimeFramesValidator
    {
        public string[] GetWarnings(params TimeFrameDTO[] frames)
        {
            var warnings = new List<string>();
            if (ExistsAtLeastOneOverlappedFrame(frames))
                warnings.Add(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_OVERLAPPED_TIME_FRAMES));
            if (ExistsAtLeastOneMinuteGap(frames))
                warnings.Add(Localize.Text(Res.Msg.MSG_TIME_FRAMES_DO_NOT_COVER_ALL_DAY));
            return warnings.ToArray();
        }

        public string[] GetErrors(params TimeFrameDTO[] frames)
        {
            var result = new List<string>();
            // One error for each frame whose Start equals its End, because such a frame spans no
            // time.
            result.AddRange(frames.Where(x => x.Start == x.End).Select(x => Localize.Text(Res.Msg.MSG_CANNOT_CREATE_EMPTY_TIME_FRAME, x.Name)).ToArray());
            if (frames.Any(x => String.IsNullOrEmpty(x.Name)))
                result.Add(Localize.Text(Res.Msg.MSG_CANNOT_CREATE_TIME_FRAME_WITH_EMPTY_NAME));
            // Empty names are left out because the check above already reports them. Each other
            // name shared by two or more frames gives one error with the name and its count.
            result.AddRange(frames.Where(x => x.Name != "").GroupBy(x => x.Name).Select(@group => new
                {
                    Name = @group.Key,
                    Count = @group.Sum(x => 1)
                }).Where(x => x.Count > 1)
                .Select(x => Localize.Text(Res.Msg.MSG_CANNOT_CREATE_TIME_FRAME_WITH_DUPLICATED_NAME, x.Name, x.Count))
                .ToArray());
            return result.ToArray();
        }

        private static bool ExistsAtLeastOneMinuteGap(IEnumerable<TimeFrameDTO> frames)
        {
            // Probes each whole minute from 0 to 1439, so an empty list returns true at minute 0.
            // For a frame from 22:00 to 06:00 (1320 to 360), minute 30 counts as covered.
            for (int i = 0; i < 1440; i++)
                if (!frames.Any(x => IsInInterval(x.Start.TimeOfDay.TotalMinutes, x.End.TimeOfDay.TotalMinutes, i)))
                    return true;
            return false;
        }

        private static bool ExistsAtLeastOneOverlappedFrame(IEnumerable<TimeFrameDTO> frames)
        {
            // Reference comparison only skips pairing a frame with itself, so equal but separate
            // frames count as overlapping.
            foreach (var f1 in frames)
                foreach (var f2 in frames)
                    if ((object)f1 != (object)f2 && AreOverlaped(f1, f2))
                    return true;
            return false;
        }

        private static bool AreOverlaped(TimeFrameDTO frame1, TimeFrameDTO frame2)
        {
            // Two frames overlap when an endpoint of either lies inside the other. Bounds are
            // inclusive, so frames that only share an endpoint also count.
            return
                IsInInterval(frame1.Start.TimeOfDay.TotalMinutes, frame1.End.TimeOfDay.TotalMinutes, frame2.Start.TimeOfDay.TotalMinutes) ||
                IsInInterval(frame1.Start.TimeOfDay.TotalMinutes, frame1.End.TimeOfDay.TotalMinutes, frame2.End.TimeOfDay.TotalMinutes) ||
                IsInInterval(frame2.Start.TimeOfDay.TotalMinutes, frame2.End.TimeOfDay.TotalMinutes, frame1.Start.TimeOfDay.TotalMinutes) ||
                IsInInterval(frame2.Start.TimeOfDay.TotalMinutes, frame2.End.TimeOfDay.TotalMinutes, frame1.End.TimeOfDay.TotalMinutes);
        }

        private static bool IsInInterval(double start, double end, double value)
        {
            // When start > end, the interval wraps midnight: with start 1320 and end 360, the
            // values 1400 and 100 are inside but 600 is not.
            return
                (start <= end && (start <= value && value <= end)) ||
                (start > end && (start <= value || value <= end));
        }
    }
}
