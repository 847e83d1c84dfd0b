/*
 * Keyed by Address: Save stores a location, GetLocation returns it wrapped in Maybe so a miss is
 * an empty result, and Delete removes it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.Domain.Services
{
    public interface IAddressLocationCache
    {
        Maybe<AddressLocation> GetLocation(Address address);

        void Delete(Address address);

        void Save(Address address, AddressLocation location);
    }
}
