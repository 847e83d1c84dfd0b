/*
 * Four workplace license kinds without localization keys; Unknown is zero and is the default.
 */
namespace CALVILIO.POS.Common.Licensing
{
    public enum WorkplaceLicenseType
    {
        Unknown = 0,
        Demo = 1,
        Classic = 2,
        Bundle = 3
    }
}
