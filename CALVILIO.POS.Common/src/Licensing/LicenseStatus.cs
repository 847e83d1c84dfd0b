/*
 * Three license health levels without localization keys; OK is zero and is the default.
 */
namespace CALVILIO.POS.Common.Licensing
{
    public enum LicenseStatus
    {
        OK = 0,
        Warning = 1,
        Error = 2,
    }
}
