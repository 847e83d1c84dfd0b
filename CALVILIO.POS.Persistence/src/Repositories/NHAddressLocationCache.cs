/*
 * Stores and looks up geographic coordinates for postal addresses in an AddressLocation table
 * through raw SQL on the current unit-of-work session. Every operation keys rows by one string
 * that joins street, city and zip code. Save deletes any existing row for that key before
 * inserting, so a lookup finds at most one row.
 */
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Repositories
{
	public class NHAddressLocationCache : IAddressLocationCache
	{
		public Maybe<AddressLocation> GetLocation(Address address)
		{
			// Takes the AddressLocation constructor with the most parameters, because
			// AliasToBeanConstructor passes the selected columns to it by position, in the order
			// Latitude, Longitude.
			var constructor = typeof (AddressLocation).GetConstructors().OrderBy(x => x.GetParameters().Length).Last();

			return UnitOfWork.CurrentSession.CreateSQLQuery(@"
select Latitude, Longitude from AddressLocation where formattedStreet = :formattedStreet")
				.SetParameter("formattedStreet", GetFormattedAddress(address))
				.SetResultTransformer(NHibernate.Transform.Transformers.AliasToBeanConstructor(constructor))
				.List<AddressLocation>().SingleOrDefault().ToMaybe();
		}

		private string GetFormattedAddress(Address address)
		{
			// Street, city and zip are joined with single spaces; a change to this format makes
			// rows stored under the old format unreachable.
			return $"{address.Street} {address.City} {address.ZipCode}";
		}

		public void Delete(Address address)
		{
			UnitOfWork.CurrentSession.CreateSQLQuery(@"
			delete from AddressLocation where formattedStreet = :formattedStreet")
				.SetParameter("formattedStreet", GetFormattedAddress(address))
				.ExecuteUpdate();
		}

		public void Save(Address address, AddressLocation location)
		{
			// Removing the old row first keeps each key unique, which the SingleOrDefault in
			// GetLocation depends on.
			Delete(address);

			UnitOfWork.CurrentSession.CreateSQLQuery(@"
insert into AddressLocation (FormattedStreet, Latitude, Longitude) values (:formattedStreet, :latitude, :longitude)
")
				.SetParameter("formattedStreet", GetFormattedAddress(address))
				.SetParameter("latitude", location.Latitude)
				.SetParameter("longitude", location.Longitude)
				.ExecuteUpdate();
		}
	}
}
