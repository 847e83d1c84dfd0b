/*
 * Gives each sale location a short code and maps codes back to locations. Each code is a hash of
 * the workplace id, the sale-center id and the location name. The code-to-location map is held in
 * memory and rebuilt from the database on demand, or when a lookup misses. A rebuild that yields
 * the same code for two locations throws and keeps the previous map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.SmartMenu;
using NHibernate;
using NHibernate.Transform;
using CALVILIO.Stack.Persistence;
using System.Security.Cryptography;
using System.Text;



namespace CALVILIO.POS.Persistence.Services.Impl
{
    public class NHSmartMenuLocationCodeProvider: ISmartMenuLocationCodeProvider
    {
		/// <summary>
		/// Empty until the first reload, so GetAllLocationCodes returns no codes before then; each
		/// reload replaces the whole map.
		/// </summary>
		IDictionary<string, SmartMenuPaymentLocation> codeToLocation = new Dictionary<string, SmartMenuPaymentLocation>();



		#region ISmartMenuLocationCodeProvider Members


		public string[] GetAllLocationCodes() {
			return codeToLocation.Keys.ToArray();
		}


		public void AssertLocationCodesAreValid(string workplaceId) 
		{
			ReloadLocationCodes(workplaceId);
		}


		public void ReloadLocationCodes(string workplaceGlobalId) 
		{
			// The workplace id is part of the hash, so the same location gets a different code
			// under another workplace.
			var locationAndCodes = (from location in GetSmartMenuPaymentLocations() select new {location = location, code = GenerateLocationCode(workplaceGlobalId, location)}).ToArray();
			var duplicated = locationAndCodes.GroupBy(x => x.code).Where(x => x.Count() > 1).ToArray();
			// The exception is thrown before the assignment below, so on duplicates the previously
			// loaded map stays in use.
			if (duplicated.Any()) {
				throw new InvalidOperationException(Localize.Text(Res.Msg.MSG_DUPLICATED_LOCATION_CODES, String.Join("\r\n", duplicated.SelectMany(x => x.Select(loc => String.Format("- {0}/{1}", loc.location.SaleCenterName, loc.location.SaleLocationName))))));
			}
			codeToLocation = locationAndCodes.ToDictionary(x => x.code, x => x.location);
		}


		public SmartMenuPaymentLocation GetLocationFromCode(string workplaceGlobalId, string locationCode) {
			// A miss triggers one reload; a code still unknown afterwards makes the indexer below
			// throw KeyNotFoundException.
			if (!codeToLocation.ContainsKey(locationCode)) {
				ReloadLocationCodes(workplaceGlobalId);
			}
			return codeToLocation[locationCode];
		}


		public string GenerateLocationCode(string workplaceGlobalId, SmartMenuPaymentLocation location) {
			string text = String.Format("{0}/{1}/{2}", workplaceGlobalId, location.SaleCenterId, location.SaleLocationName);
			// Encoding.ASCII turns non-ASCII characters into '?' before hashing.
			byte[] data = Encoding.ASCII.GetBytes(text);
			using(var sha1 = SHA1.Create()) {
				// BitConverter gives uppercase hex pairs like "AB-CD"; removing dashes and keeping
				// 10 characters leaves the first 5 bytes (40 bits) of the SHA-1 digest.
				return BitConverter.ToString(sha1.ComputeHash(data)).Replace("-", String.Empty).Substring(0 , 10);	
			}
		}
		#endregion

		private IEnumerable<SmartMenuPaymentLocation> GetSmartMenuPaymentLocations() {
			IQuery query = UnitOfWork.CurrentSession.CreateSQLQuery(@"
select sc.Id SaleCenterId, sc.Name SaleCenterName, sl.Name SaleLocationName from SaleCenter sc inner join SaleLocation sl on sl.SaleCenterId = sc.Id where sc.DeletionDate is null");
			// Column aliases must match SmartMenuPaymentLocation property names for the bean
			// transformer to fill them.
			query.SetResultTransformer(Transformers.AliasToBean<SmartMenuPaymentLocation>());

			return query.List<SmartMenuPaymentLocation>().ToArray();
		}



	}
}
