/*
 * Seeds a sample restaurant setup through the NHibernate session. It sets images, colours,
 * preparation routing, major groups, print templates, user profiles, sale-centre tables, floor
 * maps, families and categories, then saves the entities. The shared fields families, saleFormats,
 * suppliers, customers, users, saleCenters and categories are holder objects. GetAll turns each
 * holder into an array by reading its public instance fields through reflection. Several methods
 * find existing rows by comparing names with Localize.Text output, so those rows must already
 * exist under the current language's texts. Single throws when a name matches no row or more than
 * one row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Printing.EscPos.Elements;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Security;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.NHUtils;
using NHibernate;

namespace CALVILIO.POS.ServerCfgApplication.DataLoaders
{
	public partial class RestaurantDataLoader : DefaultDataLoader
	{
		#region Preparation options

		private void LoadPreparationOptions()
		{
			Logger.Info("Asignando preparación de los productos...");

			List<PreparationType> preparationTypes = Session.Query<PreparationType>().ToList();
			// Single throws unless exactly one preparation type has the localized bar name, and
			// the same holds for each lookup below.
			PreparationType bar = preparationTypes.Single(x => x.Name == Localize.Text (Const.DEFAULT_DATA_LOADER_PREPARATION_TYPE_BAR));
			PreparationType kitchen = preparationTypes.Single(x => x.Name == Localize.Text (Const.DEFAULT_DATA_LOADER_PREPARATION_TYPE_KITCHEN));

			List<PreparationOrder> preparationOrders = Session.Query<PreparationOrder>().ToList();
			PreparationOrder beverages = preparationOrders.Single(x => x.Name == Localize.Text (Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_BEVERAGES));
			PreparationOrder starters = preparationOrders.Single(x => x.Name == Localize.Text (Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_STARTERS));
			PreparationOrder mainCourses = preparationOrders.Single(x => x.Name == Localize.Text (Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_MAIN_COURSES));
			PreparationOrder desserts = preparationOrders.Single(x => x.Name == Localize.Text (Const.DEFAULT_DATA_LOADER_PREPARATION_ORDER_DESSERTS));

			// Each family gets one type and order, so Beers routes to the bar in the beverages
			// order, while Coffees routes to the kitchen in the desserts order.
			this.SetPreparationOptions(families.SoftDrinks, bar, beverages);
			this.SetPreparationOptions(families.Beers, bar, beverages);
			this.SetPreparationOptions(families.Whiskies, bar, beverages);
			this.SetPreparationOptions(families.Burgers, kitchen, mainCourses);
			this.SetPreparationOptions(families.Coffees, kitchen, desserts);
			this.SetPreparationOptions(families.Bakery, kitchen, desserts);
			this.SetPreparationOptions(families.Misc, kitchen, starters);
			this.SetPreparationOptions(families.Portions, kitchen, starters);
			this.SetPreparationOptions(families.Sandwiches, kitchen, mainCourses);
			this.SetPreparationOptions(families.Menus, kitchen, starters);
			this.SetPreparationOptions(families.Pizzas, kitchen, starters);
		}

		/// <summary>
		/// Scans every sale format, keeps those whose product family equals the given family, and
		/// gives each such product a new PreparationOptions pair. A family with no formats is left
		/// untouched. A product reached through several formats is assigned repeatedly with the
		/// same values.
		/// </summary>
		private void SetPreparationOptions(Family family, PreparationType type, PreparationOrder order)
		{
			this.GetAll<SaleFormat>(saleFormats).Where(x => x.Product.Family == family).Each(format =>
			{
				format.Product.PreparationOptions = new PreparationOptions(type, order);
			});
		}
		#endregion
		#region Suppliers

		private void AssignMajorGroupsToFamilies()
		{
			Logger.Info("Asignando grupos mayores...");
			List<MajorGroup> majorGroups = Session.Query<MajorGroup>().ToList();
			// Each major group is found by localized name and given a fixed family list, and Misc
			// and Menus appear in neither list.
			MajorGroup foodMajorGroup = majorGroups.Single(x => x.Name == Localize.Text( Const.DEFAULT_DATA_LOADER_FOOD_MAJOR_GROUP ));
			foodMajorGroup.SetFamilies(new[] { families.Burgers, families.Bakery, families.Portions, families.Sandwiches, families.Pizzas });
			MajorGroup beverageMajorGroup = majorGroups.Single(x => x.Name == Localize.Text( Const.DEFAULT_DATA_LOADER_BEVERAGE_MAJOR_GROUP ));
			beverageMajorGroup.SetFamilies(new[] { families.Beers, families.Whiskies, families.Coffees, families.SoftDrinks });
		}

		private void LoadSuppliers()
		{
			Logger.Info("Cargando proveedores...");

			// Every public field of suppliers is cast to Supplier, so a field of another type
			// makes GetAll throw before anything is saved.
			Session.SaveAll(GetAll<Supplier>(suppliers));
		}

		private void LoadCustomers()
		{
			Logger.Info("Cargando clientes...");

			Session.SaveAll(GetAll<Customer>(customers));
		}

		#endregion

		#region Agora templates

		/// <summary>
		/// Builds two templates and saves both, but only the ESC/POS one is assigned to the points
		/// of sale below.
		/// </summary>
		private void LoadAgoraTemplates()
		{
			Logger.Info("Cargando plantilla de ejemplo...");

			// ESCPOS template
			EscPosTemplate escposTemplate = new EscPosTemplate
			{
				Name = Localize.Text(Const.RESTAURANT_DATA_LOADER_ESCPOS_CUSTOM_TEMPLATE_NAME),
				Configuration = Environment.TemplateConfigurationRepository.FindById(DefaultPrintTemplates.ESCPOS_CONFIGURATION_RECEIPT_NO_COMPANY_48_ID),
				Header = new ListElement { new ImageElement { ImageData = GetEmbeddedResourceAsBase64String("CALVILIO.POS.ServerCfgApplication.TicketHeader.png")} },
				Footer = new ListElement { new ImageElement { ImageData = GetEmbeddedResourceAsBase64String("CALVILIO.POS.ServerCfgApplication.TicketFooter.png")} },
				Parameters = new TemplateParameters
				{
					ShowTableCompanions = true,
					ShowTicketNotPaid = false,
					ShowDocumentLocation = true,
				},
			};

			// RDL template
			RdlTemplate rdlTemplate = DefaultPrintTemplates.CreateDefaultRdlTemplate(
				Session.Get<Company>(1),
				LanguageCode
			);
			rdlTemplate.Name = Localize.Text(Const.RESTAURANT_DATA_LOADER_RDL_CUSTOM_TEMPLATE_NAME);
			rdlTemplate.Header = new RdlSection { Content = RDL_CUSTOM_HEADER };

			// Save templates
			Session.SaveAll(
				escposTemplate,
				rdlTemplate
			);

			// Every PosBase in the session gets the ESC/POS template for tickets, basic invoices,
			// standard invoices and delivery notes.
			Session.List<PosBase>().Each(pos =>
			{
				pos.TicketOptions.PrintTemplate = escposTemplate;
				pos.BasicInvoiceOptions.PrintTemplate = escposTemplate;
				pos.StandardInvoiceOptions.PrintTemplate = escposTemplate;
				pos.DeliveryNoteOptions.PrintTemplate = escposTemplate;
			});
		}
		#endregion
		#region Users

		private void LoadUsers()
		{
			Logger.Info("Cargando usuarios...");

			// The User with id 1 is loaded from the session rather than taken from the users
			// holder, so it must already exist.
			Session.Get<User>(1).Style.ImageId = Images.ForUser("admin");
			users.Mauricio.Style.ImageId = Images.ForUser("mauricio2");
			users.Pedro.Style.ImageId = Images.ForUser("pedro2");
			users.Alba.Style.ImageId = Images.ForUser("alba2");
			users.Charo.Style.ImageId = Images.ForUser("charo2");

			// Single requires exactly one admin profile, and all four sample users receive that
			// same profile.
			UserProfile admin = Session.List<UserProfile>().Single(x => x.IsAdmin);
			users.Mauricio.Profile = admin;
			users.Pedro.Profile = admin;
			users.Alba.Profile = admin;
			users.Charo.Profile = admin;

			Session.SaveAll(users.Mauricio, users.Pedro, users.Alba, users.Charo);
		}

		#endregion

		#region Points of sale
		/// <summary>
		/// Every sale centre shares the first listed warehouse, and First throws when no warehouse
		/// exists.
		/// </summary>
		private void LoadSaleCenters()
		{
			Logger.Info("Cargando centros de venta...");

			//Get a warehouse for sale center creation. By default, this is the first load warehouse.
			Warehouse warehouse = Session.List<Warehouse>().First();

			// SALE CENTERS ***************************************
			saleCenters.Barra.Warehouse = warehouse;
			// Barra gets a light yellow colour and ten tables, B1 to B10.
			saleCenters.Barra.Style.BackColor = System.Drawing.Color.LightYellow;
			saleCenters.Barra.AddLocation(new SaleLocation("B1"));
			saleCenters.Barra.AddLocation(new SaleLocation("B2"));
			saleCenters.Barra.AddLocation(new SaleLocation("B3"));
			saleCenters.Barra.AddLocation(new SaleLocation("B4"));
			saleCenters.Barra.AddLocation(new SaleLocation("B5"));
			saleCenters.Barra.AddLocation(new SaleLocation("B6"));
			saleCenters.Barra.AddLocation(new SaleLocation("B7"));
			saleCenters.Barra.AddLocation(new SaleLocation("B8"));
			saleCenters.Barra.AddLocation(new SaleLocation("B9"));
			saleCenters.Barra.AddLocation(new SaleLocation("B10"));

			saleCenters.Terraza.Warehouse = warehouse;
			// Terraza gets a light blue colour and eight tables, T1 to T8.
			saleCenters.Terraza.Style.BackColor = System.Drawing.Color.LightBlue;
			saleCenters.Terraza.AddLocation(new SaleLocation("T1"));
			saleCenters.Terraza.AddLocation(new SaleLocation("T2"));
			saleCenters.Terraza.AddLocation(new SaleLocation("T3"));
			saleCenters.Terraza.AddLocation(new SaleLocation("T4"));
			saleCenters.Terraza.AddLocation(new SaleLocation("T5"));
			saleCenters.Terraza.AddLocation(new SaleLocation("T6"));
			saleCenters.Terraza.AddLocation(new SaleLocation("T7"));
			saleCenters.Terraza.AddLocation(new SaleLocation("T8"));

			saleCenters.Salon.Warehouse = warehouse;
			// Only Salon changes its prompts: it asks for companions when a document opens and
			// never asks for a friendly name. It then gets nine tables, S1 to S9.
			saleCenters.Salon.AskForTableCompanions = WhenAskForTableCompanions.OnOpenDocument;
			saleCenters.Salon.AskForFriendlyName = WhenAskForFriendlyName.Never;
			saleCenters.Salon.Style.BackColor = System.Drawing.Color.LightGreen;
			saleCenters.Salon.AddLocation(new SaleLocation("S1"));
			saleCenters.Salon.AddLocation(new SaleLocation("S2"));
			saleCenters.Salon.AddLocation(new SaleLocation("S3"));
			saleCenters.Salon.AddLocation(new SaleLocation("S4"));
			saleCenters.Salon.AddLocation(new SaleLocation("S5"));
			saleCenters.Salon.AddLocation(new SaleLocation("S6"));
			saleCenters.Salon.AddLocation(new SaleLocation("S7"));
			saleCenters.Salon.AddLocation(new SaleLocation("S8"));
			saleCenters.Salon.AddLocation(new SaleLocation("S9"));

			Session.SaveAll(this.GetAll<Supplier>(suppliers));
		}
		#endregion
		#region PosGroup

		/// <summary>
		/// Creates three floor maps from the XML constants, restricts each to one POS group found
		/// by localized name, and saves them through MapDAO rather than the session.
		/// </summary>
		private void LoadMap()
		{
			IList<PosGroup> posGroups = Session.List<PosGroup>();
			PosGroup localPosGroup = posGroups.Single(x => x.Name == Localize.Text( Const.DEFAULT_DATA_LOADER_POS_GROUP ));
			PosGroup smartPhonesPosGroup = posGroups.Single(x => x.Name == Localize.Text( Const.RESTAURANT_DATA_LOADER_SMARTPHONES_GROUP ));

			// Local map
			MapForEditionDTO localMapForEditionDTO = new MapForEditionDTO
			{
				Name = Localize.Text(Const.RESTAURANT_DATA_LOADER_LOCAL_MAP),
				XmlSerialization = PC_MAP,
			};

			// Smart-Phones map
			MapForEditionDTO smartPhonesSalonMapForEditionDTO = new MapForEditionDTO
			{
				Name = Localize.Text(Const.RESTAURANT_DATA_LOADER_SALON_MAP),
				XmlSerialization =SMARTPHONE_SALON_MAP,
			};
			MapForEditionDTO smartPhonesTerrazaMapForEditionDTO = new MapForEditionDTO
			{
				Name = Localize.Text(Const.RESTAURANT_DATA_LOADER_TERRAZA_MAP),
				XmlSerialization =SMARTPHONE_TERRAZA_MAP,
			};

			// The all-groups flag is cleared and only the local group's id is listed for the PC
			// map.
			localMapForEditionDTO.ValidForAllPosGroups = false;
			localMapForEditionDTO.ValidPosGroups = new[]
			{
			    // Local
			    new PosGroupInListDTO { Id = localPosGroup.Id }
			};

			// The two smartphone maps are wrapped in a list so ForEach can give each the same
			// restriction, with a new one-element array per map holding the smartphones group id.
			new [] 
			{
				smartPhonesSalonMapForEditionDTO, 
				smartPhonesTerrazaMapForEditionDTO
			}
			.ToList()
			.ForEach(map =>
			{
				map.ValidForAllPosGroups = false;
				map.ValidPosGroups = new PosGroupInListDTO[]
				{
					// SmartPhones
					new PosGroupInListDTO { Id = smartPhonesPosGroup.Id }
				};
			});

			// Save
			Environment.MapDAO.Save(localMapForEditionDTO);
			Environment.MapDAO.Save(smartPhonesSalonMapForEditionDTO);
			Environment.MapDAO.Save(smartPhonesTerrazaMapForEditionDTO);
		}
		#endregion

		#region Families

		private void LoadFamilies()
		{
			Logger.Info("Cargando familias...");

			// Image ids are looked up by fixed product-image keys, one for each of the eleven
			// families.
			families.Bakery.Style.ImageId = Images.ForProduct("bolleria");
			families.Beers.Style.ImageId = Images.ForProduct("cervezas");
			families.Burgers.Style.ImageId = Images.ForProduct("hamburguesas");
			families.Coffees.Style.ImageId = Images.ForProduct("cafes");
			families.SoftDrinks.Style.ImageId = Images.ForProduct("refrescos");
			families.Whiskies.Style.ImageId = Images.ForProduct("whiskies");
			families.Sandwiches.Style.ImageId = Images.ForProduct("bocadillos");
			families.Portions.Style.ImageId = Images.ForProduct("raciones");
			families.Menus.Style.ImageId = Images.ForProduct("menus");
			families.Misc.Style.ImageId = Images.ForProduct("varios");
			families.Pizzas.Style.ImageId = Images.ForProduct("pizzas");

			// Saves every family in the holder, including any field not styled above.
			Session.SaveAll(this.GetAll<Family>(families));
		}

		#endregion
		#region Categories

		private void LoadCategories()
		{
			Logger.Info("Cargando categorías...");

			// Tops and Breakfast both get the localized sales-category tag, while Drinks gets only
			// an image.
			categories.Tops.Style.ImageId = Images.ForProduct("mas_vendidos");
			categories.Tops.SetTags(new [] { Localize.Text(Const.RESTAURANT_DATA_LOADER_SALES_CATEGORY_TAG) });
			categories.Breakfast.Style.ImageId = Images.ForProduct("desayunos");
			categories.Breakfast.SetTags(new [] { Localize.Text(Const.RESTAURANT_DATA_LOADER_SALES_CATEGORY_TAG) });
			categories.Drinks.Style.ImageId = Images.ForProduct("todas_las_bebidas");

			Session.SaveAll(this.GetAll<Category>(categories));
		}
		#endregion

		#region Utils

		/// <summary>
		/// Returns the values of the public instance fields of the given object as an array, so
		/// properties and static fields are ignored. The cast to T throws InvalidCastException for
		/// a field of another type, and a null field gives a null element. Field order follows what
		/// GetFields returns.
		/// </summary>
		private T[] GetAll<T>(object objectWithReadonlyProperties)
		{
			return objectWithReadonlyProperties.GetType()
				.GetFields(BindingFlags.Instance | BindingFlags.Public)
				.Select(fieldInfo => (T)fieldInfo.GetValue(objectWithReadonlyProperties))
				.ToArray();
		}

		#endregion
	}
}
