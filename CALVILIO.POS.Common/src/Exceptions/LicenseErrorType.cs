/*
 * Two responses to a license error, with KillApplication as the zero default.
 */
namespace CALVILIO.POS.Common.Exceptions
{
    public enum LicenseErrorType
    {
        KillApplication = 0,
        AbortOperation = 1
    }
}
