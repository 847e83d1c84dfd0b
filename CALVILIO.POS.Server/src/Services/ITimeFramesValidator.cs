using CALVILIO.POS.Bus.Reporting.DTOs;

namespace CALVILIO.POS.Server.Services;

/// <summary>
/// Validate time frame definition
/// </summary>
public interface ITimeFramesValidator
{
    /// <summary>
    /// Warnings and errors are read separately from the same frames, so callers decide which kind
    /// blocks saving.
    /// </summary>
    string[] GetWarnings(TimeFrameDTO[] frames);

    string[] GetErrors(TimeFrameDTO[] frames);
}
