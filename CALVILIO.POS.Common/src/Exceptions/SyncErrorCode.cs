/*
 * Numbered sync error codes running from 1 to 10, so default(SyncErrorCode), which is 0, matches
 * no named member.
 */
namespace CALVILIO.POS.Common.Exceptions
{
    public enum SyncErrorCode
    {
        InvalidLicense = 1,
        InvalidMachineId = 2,
        ClientImportError = 3,
        HubExportError = 4,
        DeserializationError = 5,
        InvalidConnectionToken = 6,
        ProcessUploadedDataError = 7,
        CommunicationsDisabled = 8,
        IncompatibleVersion = 9,
        ScaleUpdateError = 10
    }
}
