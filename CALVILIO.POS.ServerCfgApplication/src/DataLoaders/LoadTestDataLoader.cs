/*
 * Seeds the database with bulk synthetic data for load testing, on top of what the base loader
 * writes. The constructor can override the entity counts from a comma-separated text file.
 * LoadAdditionalData then runs a fixed sequence of steps. Each Create method fills a private list,
 * and its Load counterpart saves that list through the shared Session. Later steps read those
 * lists, so the order matters: sale centers need the default price list, and prices need saved
 * sale formats and sale centers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.POS.ServerCfgApplication.DataLoaders;
using CALVILIO.POS.ServerCfgApplication.Services;
using log4net;
using NHibernate;
using Math = System.Math;
using Pos = CALVILIO.POS.Domain.Restaurant.Pos;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
	public partial class LoadTestDataLoader : DefaultDataLoader
	{
		/// <summary>
		/// A relative path, so it is resolved against the process's current working directory.
		/// </summary>
		public const string PARAMETERS_FILE = "DataRanges.txt";
		/// <summary>
		/// These counts are public fields because UpdateNumberOfEntities finds them by name with
		/// GetField. Renaming one changes the key the parameters file must use.
		/// </summary>
		public int MAX_USERS = 5;
		public int MAX_SALECENTERS = 5;
		public int MAX_FAMILIES = 10;
		public int MAX_CATEGORIES = 10;
		public int MAX_PRODUCTS = 500;
		public int MAX_PREDEFINED_NOTES = 10;
		public int MAX_SALE_LOCATIONS = 15;
		public int MAX_TICKETS = 10000;
		public int MAX_TICKET_LINES = 10;
		public int MAX_CUSTOMERS = 100;

		private IList<User> users;
		private IList<SaleCenter> saleCenters;
		private IList<Family> families;
		private IList<Category> categories;
		private IList<Product> products;
		private IList<SaleFormat> saleFormats;
		private IList<PredefinedNote> predefinedNotes;
		private IList<Customer> customers;
		private PriceList defaultPriceList;
		public LoadTestDataLoader(ILog logger, IDefaultVatProvider provider, IImageIdProvider images)
            : base(logger, provider, images)
		{
			// Without the file, the defaults above stay in force.
			if (!System.IO.File.Exists(PARAMETERS_FILE))
			{
				return;
			}

			// Each line must read "NAME,number". For example, "MAX_PRODUCTS, 2000" sets
			// MAX_PRODUCTS to 2000 after trimming. A line without a comma throws
			// IndexOutOfRangeException, and a non-numeric count throws FormatException.
			var entities = System.IO.File.ReadAllLines(PARAMETERS_FILE).Select(x =>
			{
				var line = x.Split(',');
				return new {Entity = line[0].Trim(), Number = Convert.ToInt32(line[1].Trim())};
			});

			entities.Each(x => UpdateNumberOfEntities(x.Entity, x.Number));
		}

		private void UpdateNumberOfEntities(string entity, int number)
		{
			// GetField with default flags matches only public fields, by exact case-sensitive
			// name, so an unknown or misspelled name is silently ignored.
			var field = GetType().GetField(entity);
			if (field == null)
			{
				return;
			}

			field.SetValue(this, number);
		}

		private void CreateUsers()
		{
			// Single throws unless the base data holds exactly one admin profile; every generated
			// user shares it.
			var admin = Session.List<UserProfile>().Single(x => x.IsAdmin);
			users = new List<User>();
			for (var i = 0; i < MAX_USERS; i++)
			{
				users.Add(new User(string.Format("Usuario{0}", i + 1), "1") {Profile = admin});
			}
		}

		private void CreateCustomers()
		{
			customers = new List<Customer>();
			// The index runs from 1 to MAX_CUSTOMERS - 1, so the default of 100 yields customers 1
			// to 99.
			for (var i = 1; i < MAX_CUSTOMERS; i++)
			{
				var name = string.Format("Nombre Fiscal Customer {0}", i);
				// The tax id repeats the index four times, e.g. i = 12 gives "Cif:12121212-X".
				var customer = new Customer(name, string.Format("Cif:{0}{0}{0}{0}-X", i),
											new POS.Common.Restaurant.Address(string.Format("Ciudad:{0}", i), "", "", ""));

				// The id is the absolute value of the name's hash code, e.g. a hash of -57 becomes
				// 57. String hashes may differ between processes, so ids need not repeat across
				// runs.
				customer.SetId(name.GetHashCode() < 0 ? name.GetHashCode() * -1 : name.GetHashCode());
				customers.Add(customer);
			}
		}

		private void CreateSaleCenters()
		{
			// Take(1) with SingleOrDefault gives the first warehouse, or null if there is none;
			// every center shares it.
			var warehouse = Session.QueryOver<Warehouse>().Take(1).SingleOrDefault();
			Session.QueryOver<PosGroup>().Take(1).SingleOrDefault();
			saleCenters = new List<SaleCenter>();
			for (var i = 0; i < MAX_SALECENTERS; i++)
			{
				// defaultPriceList must already be set by LoadDefaultPriceList, and all centers
				// share this one instance.
				saleCenters.Add(new SaleCenter(string.Format("Centro{0}", i + 1), defaultPriceList, new InactivityConfiguration())
					                {
						                Warehouse = warehouse
					                });
			}
		}

		private void CreateFamilies()
		{
			families = new List<Family>();
			for (var i = 0; i < MAX_FAMILIES; i++)
			{
				families.Add(new Family(string.Format("Familia{0}", i + 1)));
			}
		}

		private void CreateCategories()
		{
			categories = new List<Category>();
			for (var i = 0; i < MAX_CATEGORIES; i++)
			{
				categories.Add(new Category(string.Format("Categoría{0}", i + 1)));
			}
		}

		private void CreateProducts()
		{
			// Expects a Vat with id 3 and a system of measurement with id 1 in the base data. Get
			// returns null for a missing id, and the BaseUnit access would then throw.
			var productVat = Session.Get<Vat>(3);
			var unit = Session.Get<SystemOfMeasurement>(1).BaseUnit;
			products = new List<Product>();
			saleFormats = new List<SaleFormat>();
			for (var i = 0; i < MAX_PRODUCTS; i++)
			{
				var product = new Product(string.Format("Producto{0}", i + 1)) {Vat = productVat, StockUnit = unit};
				products.Add(product);
				// Each product gets exactly one base sale format, so saleFormats has MAX_PRODUCTS
				// entries in product order.
				var saleFormat = SaleFormat.Base(product, product.Name, true, true, new POS.Domain.Style(product.Name), new AddinRole[0]);
				saleFormats.Add(saleFormat);
			}
		}

		private void CreatePredefinedNotes()
		{
			predefinedNotes = new List<PredefinedNote>();
			for (var i = 0; i < MAX_PREDEFINED_NOTES; i++)
			{
				predefinedNotes.Add(new PredefinedNote(string.Format("Nota{0}", i + 1)));
			}
		}

		private void LoadDisplayProfiles()
		{
			Session.Save(DefaultDisplayProfiles.CreateWebPos());
		}

		private void LoadPos()
		{
			// Single requires exactly one ESC/POS template in the repository.
			var template = Environment.PrintTemplateRepository.FindAll<EscPosTemplate>().Single();
			var display = Session.List<ActionDisplayProfile>().First(x => x.Type == PosType.POS);
			// Assumes the workplace with id 1 exists.
			var posGroup = new PosGroup(Localize.Text(POS.Common.Localization.Res.Const.DEFAULT_DATA_LOADER_POS_GROUP), Session.Get<Workplace>(1));
			var pos = new Pos(Localize.Text(POS.Common.Localization.Res.Const.DEFAULT_DATA_LOADER_POS_NAME))
						{
							Group = posGroup,
							ActionDisplayProfile = display,
							TicketOptions =
							{PrinterName = "PR80",PrintTemplate = template},
							BasicInvoiceOptions =
							{PrinterName = "PR80",PrintTemplate = template},
							StandardInvoiceOptions =
							{PrinterName = "PR80",PrintTemplate = template},
							DeliveryNoteOptions =
							{PrinterName = "PR80",PrintTemplate = template},
							CashdrawerPrinter = "PR80",
							CouponPrinter = "PR80",
							SearchMode = SearchMode.Text
						};

			Session.SaveAll(posGroup, pos);
		}

		protected override void LoadAdditionalData()
		{
			// Display profiles must exist before LoadPos looks one up, and the price list must
			// exist before sale centers are created.
			LoadDisplayProfiles();
			LoadPos();
			LoadDefaultPriceList();
			LoadUsers();
			LoadCustomers();
			LoadSaleCenters();
			LoadFamilies();
			LoadCategories();
			LoadProducts();
			LoadPrices();
			LoadPredefinedNotes();
			LoadTickets();
		}

		private void LoadDefaultPriceList()
		{
			defaultPriceList = new PriceList
								{
									Name = "Tarifa Ejemplo",
									TicketType = TicketType.VatIncluded
								};
			Session.Save(defaultPriceList);
		}

		private void LoadUsers()
		{
			Logger.Info("Cargando usuarios...");
			CreateUsers();
			Session.SaveAll(users.ToArray());
		}

		private void LoadCustomers()
		{
			Logger.Info("Cargando clientes...");
			CreateCustomers();
			Session.SaveAll(customers.ToArray());
		}

		private void LoadSaleCenters()
		{
			Logger.Info("Cargando centros de venta...");
			CreateSaleCenters();
			foreach (var saleCenter in saleCenters)
			{
				for (var i = 0; i < MAX_SALE_LOCATIONS; i++)
				{
					// Location names carry their center's name, e.g. "Centro2.Zona3".
					saleCenter.AddLocation(new SaleLocation(string.Format("{0}.Zona{1}", saleCenter.Name, i + 1)));
				}
			}

			Session.SaveAll(saleCenters.ToArray());
		}

		private void LoadFamilies()
		{
			Logger.Info("Cargando familias...");
			CreateFamilies();
			Session.SaveAll(families.ToArray());
		}

		private void LoadCategories()
		{
			Logger.Info("Cargando categorias...");
			CreateCategories();
			Session.SaveAll(categories.ToArray());
		}

		private void LoadProducts()
		{
			Logger.Info("Cargando productos...");
			CreateProducts();
			Session.SaveAll(products.ToArray());
			Session.SaveAll(saleFormats.ToArray());
			// Random is unseeded, so category, family and addin assignments differ on every run.
			var rnd = new Random();
			foreach (var product in products)
			{
				// rnd.Next(0, 3) is drawn again at each loop test, so the number of categories per
				// product varies rather than being one fixed draw. Next excludes its upper bound,
				// so indexes fall in 0 to MAX_CATEGORIES - 2.
				for (var i = 0; i < rnd.Next(0, 3); i++)
				{
					product.AddCategory(categories[rnd.Next(0, MAX_CATEGORIES - 1)]);
				}
			}

			foreach (var product in products)
			{
				product.Family = families[rnd.Next(0, MAX_FAMILIES - 1)];
			}

			foreach (var saleFormat in saleFormats)
			{
				IList<SaleFormat> addins = new List<SaleFormat>();
				// Makes up to four draws, capped at MAX_PRODUCTS - 1 so a tiny catalogue is not
				// asked for more formats than it has.
				var maxAddins = Math.Min(rnd.Next(0, 5), MAX_PRODUCTS - 1);
				for (var i = 0; i < maxAddins; i++)
				{
					var addin = saleFormats[rnd.Next(0, MAX_PRODUCTS - 1)];
					// A draw of the format itself, or of a product already chosen, is skipped
					// rather than retried. For example, three draws with one repeat give two
					// addins.
					if (addin.Equals(saleFormat) || addins.Any(x => x.Product.Id == addin.Product.Id))
					{
						continue;
					}

					addins.Add(addin);
				}

				// Formats that ended up with no addins get no addin role.
				if (addins.Count <= 0)
				{
					continue;
				}

				saleFormat.SetAddinRoles(new AddinRole("Default", 1, 2, UsePreparationType.FromMain, new POS.Domain.Style("Default"), addins.ToArray(), AddinRoleAdditionMode.ChooseDifferentAddinPerUnit));
			}
		}

		private void LoadPrices()
		{
			const int PURCHASE_COST = 8;
			const int MARGIN = 2;
			foreach (var saleCenter in saleCenters)
			{
				// Every sale format in every center gets the same Prices(8, 2). The centers share
				// defaultPriceList, so the same entries are set on one list once per center.
				foreach (var product in saleFormats)
				{
					// Keyed by the sale format's id, which exists only because LoadProducts saved
					// the formats earlier.
					saleCenter.PriceList.SetPrice(product.Id,
						product.AvgCostPrice,
						new Prices(PURCHASE_COST, MARGIN), null);
				}
			}

			// The centers are saved again to persist the price changes made above.
			Session.SaveAll(saleCenters.ToArray());
		}

		private void LoadPredefinedNotes()
		{
			Logger.Info("Cargando notas predefinidas...");
			CreatePredefinedNotes();
			Session.SaveAll(predefinedNotes.ToArray());
		}
	}
}
