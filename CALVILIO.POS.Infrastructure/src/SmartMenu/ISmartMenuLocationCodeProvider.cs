/*
 * Converts smart menu payment locations to codes and back for a workplace. It also lists all
 * codes, asserts that a workplace's codes are valid and reloads them.
 */
namespace CALVILIO.POS.Infrastructure.SmartMenu
{
    public interface ISmartMenuLocationCodeProvider
    {
        SmartMenuPaymentLocation GetLocationFromCode(string workplaceGlobalId, string locationCode);

        string GenerateLocationCode(string workplaceGlobalId, SmartMenuPaymentLocation location);

        string[] GetAllLocationCodes();

        void AssertLocationCodesAreValid(string workplaceId);

        void ReloadLocationCodes(string workplaceGlobalId);
    }
}
