/*
 * Creates or updates customers from import rows. Missing customer types are created first, so each
 * row can reference them by name. Each customer is found by exact fiscal name or created with a
 * new id. Non-empty columns overwrite fields, and blank ones leave most fields untouched. Spanish
 * document ids and, for DNI holders, fiscal names are validated and throw ArgumentException on
 * failure. The session is flushed after each customer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.IntegrationServices;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
	public class CustomerImporter : IImporter
	{
		private readonly IPriceListRepository priceListRepository;

		private readonly ICustomerRepository customerRepository;

		private readonly ICustomerTypeRepository customerTypeRepository;

		private readonly ICountryNameConverter countryNameConverter;

		private readonly IAddressLocationCache addressLocationCache;

		public CustomerImporter(IPriceListRepository priceListRepository, ICustomerRepository customerRepository, ICustomerTypeRepository customerTypeRepository, ICountryNameConverter countryNameConverter, IAddressLocationCache addressLocationCache)
		{
			this.priceListRepository = priceListRepository;
			this.customerRepository = customerRepository;
			this.customerTypeRepository = customerTypeRepository;
			this.countryNameConverter = countryNameConverter;
			this.addressLocationCache = addressLocationCache;
		}

		public void Import(DataToImport data, GlobalProgressTracker tracker)
		{
			var priceLists = priceListRepository.FindAll();
			// Types are imported before the customer loop so that the lookup by name further down
			// also sees types created in this run.
			var customerTypes = ImportCustomerTypes(data.GetCustomerTypes(), tracker).ToArray();
			foreach (var row in data.GetCustomers())
			{
				tracker.DescribeCurrentItemInProgress("Cliente: {0}", row.FiscalName);
				var customer = GetOrCreateCustomer(row);
				// Country, document type and CIF are set before ValidateSpanishDocumentId because
				// that method reads all three. Blank columns keep the customer's current values,
				// which then take part in the validation.
				SetIfNotEmpty(row.Country, delegate(string code)
				{
					if (!countryNameConverter.IsValidCode(code))
					{
						throw new ArgumentException("El cliente '" + customer.FiscalName + "' no tiene un código de pais válido. Debe ser un código ISO 3166-1");
					}
					customer.CountryCode = code.ToUpper();
				});
				SetIfNotEmpty(row.DocumentType, delegate(string type)
				{
					// With ignoreCase, "dni" parses as DNI. Enum.TryParse also accepts numeric
					// text.
					if (!Enum.TryParse(type, ignoreCase: true, out CustomerDocumentIdType result))
					{
						throw new ArgumentException("El tipo de documento no es válido para el cliente '" + customer.FiscalName + "'. Se esperaba los siguientes valores DNI, CIF o NIE.");
					}
					customer.DocumentIdType = result;
				});
				SetIfNotEmpty(row.CIF, delegate(string x)
				{
					customer.Cif = x;
				});
				ValidateSpanishDocumentId(customer);
				customer.FiscalName = row.FiscalName.Trim();
				// The name rules apply only when the country is the default country and the
				// document type is DNI, checked after the name has been trimmed.
				if (customer.CountryCode.Equals(Customer.DEFAULT_COUNTRY_CODE, StringComparison.InvariantCultureIgnoreCase) && customer.DocumentIdType == CustomerDocumentIdType.DNI)
				{
					ValidFiscalName(customer.FiscalName);
				}
				SetIfNotEmpty(row.BusinessName, delegate(string x)
				{
					customer.BusinessName = x;
				});
				SetIfNotEmpty(row.Phone, delegate(string x)
				{
					customer.Telephone = x;
				});
				SetIfNotEmpty(row.Email, delegate(string x)
				{
					customer.Email = x;
				});
				SetIfNotEmpty(row.ContactPerson, delegate(string x)
				{
					customer.ContactPerson = x;
				});
				// Address parts start as empty strings, so a blank column clears that part of an
				// existing customer's address rather than keeping it.
				var streetText = "";
				var cityText = "";
				var regionText = "";
				var zipCodeText = "";
				SetIfNotEmpty(row.Street, delegate(string x)
				{
					streetText = x;
				});
				SetIfNotEmpty(row.City, delegate(string x)
				{
					cityText = x;
				});
				SetIfNotEmpty(row.Region, delegate(string x)
				{
					regionText = x;
				});
				SetIfNotEmpty(row.ZipCode, delegate(string x)
				{
					zipCodeText = x;
				});
				// Existing delivery addresses are passed back unchanged; only the main address is
				// replaced.
				customer.SetAddresses(addressLocationCache, new Address(streetText, cityText, regionText, zipCodeText), customer.DeliveryAddresses.ToArray());
				SetIfNotEmpty(row.CardNumber, delegate(string x)
				{
					customer.CardNumber = x;
				});
				if (row.DiscountPercentage.HasValue)
				{
					// The import gives a percentage and the customer stores a fraction: 15 becomes
					// 0.15.
					customer.DiscountRate = row.DiscountPercentage.Value / 100m;
				}
				if (row.SendEmailing.HasValue)
				{
					customer.SendMailing = row.SendEmailing.Value;
				}
				if (row.HasAccountCode)
				{
					customer.AccountCode = row.AccountCode;
				}
				// A price list name with no match leaves the customer's current price list in
				// place.
				var priceList = priceLists.FirstOrDefault((PriceList x) => x.Name.IsSqlEqualTo(row.PriceList));
				if (priceList != null)
				{
					customer.PriceList = priceList;
				}
				var customerType = customerTypes.FirstOrDefault((CustomerType x) => x.Name.IsSqlEqualTo(row.CustomerType));
				if (row.HasCustomerType)
				{
					customer.Type = customerType;
				}
				UnitOfWork.CurrentSession.Flush();
			}
		}

		/// <summary>
		/// Saves each type name not already present, compared with IsSqlEqualTo, then reloads and
		/// returns every type, including the pre-existing ones.
		/// </summary>
		private IEnumerable<CustomerType> ImportCustomerTypes(IEnumerable<string> customerTypes, GlobalProgressTracker tracker)
		{
			var existingCustomerTypes = customerTypeRepository.FindAll().ToList();
			var notExistingCustomerTypes = (from x in customerTypes
				where !existingCustomerTypes.Any((CustomerType y) => y.Name.IsSqlEqualTo(x))
				select new CustomerType(x)).ToArray();
			foreach (var customerType in notExistingCustomerTypes)
			{
				tracker.DescribeCurrentItemInProgress("Tipo de cliente: {0}", customerType.Name);
				customerTypeRepository.Save(customerType);
				UnitOfWork.CurrentSession.Flush();
			}
			return customerTypeRepository.FindAll().ToArray();
		}

		private void SetIfNotEmpty(string value, Action<string> setValue)
		{
			if (!string.IsNullOrEmpty(value))
			{
				setValue(value);
			}
		}

		private Customer GetOrCreateCustomer(CustomerRow row)
		{
			// Only a non-deleted customer whose fiscal name is exactly the untrimmed row value is
			// reused. Otherwise a new one is created.
			var customer = UnitOfWork.CurrentSession.Query<Customer>().Where((Customer x) => x.FiscalName == row.FiscalName && x.DeletionDate == null).FirstOrDefault();
			if (customer != null)
			{
				return customer;
			}
			customer = new Customer(row.FiscalName, row.CIF, new Address(row.Street, row.City, row.Region, row.ZipCode));
			// The id comes from the repository's GetNextId with no suggested value, and is set
			// before the first Save.
			customer.SetIdFromIntegrationServices(customerRepository.GetNextId(Maybe<int>.Empty));
			UnitOfWork.CurrentSession.Save(customer);
			return customer;
		}

		private void ValidateSpanishDocumentId(Customer customer)
		{
			// Validation only applies to the default country with a DNI, CIF or NIE type and a
			// non-empty document id. Each type uses its own SpanishIdValidator check.
			if (!customer.CountryCode.Equals(Customer.DEFAULT_COUNTRY_CODE, StringComparison.InvariantCultureIgnoreCase) || customer.DocumentIdType == CustomerDocumentIdType.Other || string.IsNullOrEmpty(customer.Cif))
			{
				return;
			}
			if (customer.DocumentIdType == CustomerDocumentIdType.DNI)
			{
				if (!SpanishIdValidator.IsValidDNI(customer.Cif))
				{
					throw new ArgumentException("El cliente " + customer.BusinessName + " no tiene un DNI válido");
				}
				return;
			}
			if (customer.DocumentIdType == CustomerDocumentIdType.CIF)
			{
				if (!SpanishIdValidator.IsValidCIF(customer.Cif))
				{
					throw new ArgumentException("El cliente " + customer.BusinessName + " no tiene un CIF válido");
				}
				return;
			}
			if (customer.DocumentIdType == CustomerDocumentIdType.NIE && !SpanishIdValidator.IsValidNIE(customer.Cif))
			{
				throw new ArgumentException("El cliente " + customer.BusinessName + " no tiene un NIE válido");
			}
		}

		private void ValidFiscalName(string fiscalName)
		{
			// The rules are checked in order, so the first failure decides the message. "Ana María
			// López" passes. "Juan" fails for having fewer than two parts, "Li Wu" for parts
			// shorter than three letters, and "Ana2 López" at the digit check.
			var text = fiscalName.Trim();
			if (string.IsNullOrEmpty(text))
			{
				throw new ArgumentException("El nombre fiscal de Tipo de documento DNI no puede estar vacío.");
			}
			if (System.Text.RegularExpressions.Regex.IsMatch(text, "\\d"))
			{
				throw new ArgumentException("El nombre fiscal de Tipo de documento DNI no puede contener números o caracteres especiales.");
			}
			// \p{L} accepts letters from any script, including accented ones. \s also admits tabs,
			// but the split below only breaks on spaces.
			if (!System.Text.RegularExpressions.Regex.IsMatch(text, "^[\\p{L}\\s'-]+$"))
			{
				throw new ArgumentException("El nombre fiscal de Tipo de documento DNI solamente puede contener letras, espacios, apostrofes y guiones.");
			}
			var parts = text.Split(new char[1] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length < 2)
			{
				throw new ArgumentException("El nombre fiscal de Tipo de documento DNI debe contener al menos Nombre y Apellido.");
			}
			if ((from n in parts
				where n.Length < 3
				select n).Any())
			{
				throw new ArgumentException("El Nombre o Apellidos del nombre fiscal de Tipo de documento DNI debe tener al menos una longitud de 3 caracteres cada uno.");
			}
		}
	}
}
