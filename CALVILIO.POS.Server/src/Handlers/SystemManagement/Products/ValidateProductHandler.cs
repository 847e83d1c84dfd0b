/*
 * Checks a product being edited and returns each rule it breaks as a localized notification
 * message tied to the property it concerns. Handle opens a unit-of-work transaction, trims the PLU
 * and barcodes in the request, then runs a fixed sequence of private checks that all append to one
 * shared message list. Several checks query the loader or repository for other products with the
 * same name, PLU or barcode, or for products that use this one as an ingredient or stock product.
 * On the normal path the transaction is rolled back before the response is built, and an empty
 * message list means no check failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Products
{
	public class ValidateProductHandler : AbstractMessageHandler<ValidateProductRequest>
	{
		/// <summary>
		/// Looks up other products by name, PLU, barcodes and ids, and finds the parents and
		/// recipes that depend on this product.
		/// </summary>
		private readonly IProductLoader loader;

		/// <summary>
		/// Used only to load the stored product, so its saved origin and stock mode can be compared
		/// with the edited values.
		/// </summary>
		private readonly IProductRepository repository;

		/// <summary>
		/// Validates the first sale format; ValidateSaleFormats prefixes the property names it
		/// returns.
		/// </summary>
		private readonly ISaleFormatValidator saleFormatValidator;

		private readonly IProductForEditionDTOSizeAndColorValidator sizeAndColorValidator;

		public ValidateProductHandler(IProductLoader loader,
									  ISaleFormatValidator saleFormatValidator,
									  IProductForEditionDTOSizeAndColorValidator sizeAndColorValidator, 
									  IProductRepository repository)
		{
			this.loader = loader;
			this.saleFormatValidator = saleFormatValidator;
			this.sizeAndColorValidator = sizeAndColorValidator;
			this.repository = repository;
		}

		public override CALVILIO.POS.Bus.Common.Messages.AbstractMessage Handle(ValidateProductRequest request)
		{
			// The loader and repository queries run inside this transaction, which is rolled back
			// once every check has run.
			using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
			{
				List<NotificationMessageDTO> messages = new List<NotificationMessageDTO>();

				// Trimming writes back into the request data, so every later check sees trimmed
				// values; a null PLU becomes an empty string, which makes ValidatePLU skip it.
				request.Data.RegularBarcodes = request.Data.RegularBarcodes.Select(x => x.Trim()).ToArray();
				request.Data.PriceLookUpCode = (request.Data.PriceLookUpCode ?? "").Trim();

				// An Id of 0 means nothing was selected, as in the VAT checks below.
				if(request.Data.SystemOfMeasurement.Id == 0)
				{
					messages.Add(new NotificationMessageDTO
					{
						PropertyName = "SystemOfMeasurement",
						MessageText = Localize.Text(Msg.MSG_PRODUCT_SYSTEM_OF_MEASUREMENT_MUST_BE_SELECTED)
					});
				}
				
				// No check stops the others, so one request can return several messages, some for
				// the same property; this order sets the order of messages in the response.
				ValidateProductName(request, messages);
				ValidatePLU(request, messages);
				ValidateBarcodes(request, messages);
				ValidateSaleFormats(request.Data, messages);
				ValidateUseAsDirectSale(request, messages);
				ValidateVat(request,messages);
				ValidatePurchaseInfo(request, messages);
				ValidateStock(request, messages);
				ValidateStockProduct(request.Data, messages);
				ValidatePreparationOptions(request, messages);
				ValidateTraceability(request, messages);
				ValidateRecipe(request.Data, messages);
				this.ValidateSizeAndColor(request.Data, messages);
				

				// Rolling back means validating leaves nothing changed in the unit of work.
				transaction.Rollback();
				return new ValidateProductResponse
				{
					Notification = new NotificationDTO()
					{
						Messages = messages.ToArray()
					}
				};
			}
		}

		private void ValidateSizeAndColor(ProductForEditionDTO data, List<NotificationMessageDTO> messages)
		{
			// Copies each message's text and property name unchanged into the shared list.
			this.sizeAndColorValidator.Validate((data)).GetAllMessages().Each((x) => messages.Add(new NotificationMessageDTO()
				{
					MessageText = x.MessageText,
					PropertyName = x.PropertyName
				}));
		}

		private void ValidateStockProduct(ProductForEditionDTO product, List<NotificationMessageDTO> messages)
		{
			// Alternative stock mode rules out lot control and requires Purchase origin; a product
			// can break both rules and get two messages.
			if (product.StockControlMode == StockControlMode.Alternative && product.HasLotControl)
			{
				messages.Add(new NotificationMessageDTO
				{
					PropertyName = "StockControlMode",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_CANNOT_HAVE_LOT_CONTROL_AND_ALTERNATIVE_STOCK_PRODUCT)
				}); ;
			}

			if (product.StockControlMode == StockControlMode.Alternative && product.Origin != ProductOrigin.Purchase)
			{
				messages.Add(new NotificationMessageDTO
				{
					PropertyName = "StockControlMode",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_CANNOT_HAVE_ALTERNATIVE_STOCK_PRODUCT_AND_ORIGIN_DIFERENT_OF_PURHCASE)
				});
			}

			// When no stored product has this Id, entity is null and the two checks comparing the
			// saved and edited state are skipped.
			var entity = repository.FindById(product.Id);
			// A stored Inventory product cannot move to another origin while any product is
			// returned as its parent through the stock-product relation.
			if (entity != null && entity.Origin == ProductOrigin.Inventory && product.Origin != ProductOrigin.Inventory &&
			    loader.FindParentFromStockProduct(product.Id,false).Any())
			{
				messages.Add(new NotificationMessageDTO
				{
					PropertyName = "Origin",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_CANNOT_CHANGE_INVENTORY_ORIGIN_FOR_STOCK_PRODUCT)
				});
			}

			// Only a switch into Alternative is refused when the product is used as an ingredient;
			// a product already stored as Alternative is not checked here.
			if (entity != null && entity.StockControlMode != StockControlMode.Alternative
			                    && product.StockControlMode == StockControlMode.Alternative 
			                    && loader.FindParentsByIngredient(product.Id).Any())
			{
				messages.Add(new NotificationMessageDTO
				{
					PropertyName = "StockControlMode",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_CANNOT_CHANGE_STOCK_CONTROL_MODEL_OF_INGREDIENT)
				});
			}

		}
		private void ValidateRecipe(ProductForEditionDTO product, List<NotificationMessageDTO> messages)
		{
			// Applies only to recipe origins; the ingredients' current stock modes are loaded by
			// their ids.
			if(product.Origin.IsRecipe())
			{
				if(loader.FindProductsByIds(product.Recipe.RecipeItems.Select(x => x.Ingredient.Id).ToArray(),false).Any(x => x.StockControlMode == StockControlMode.Alternative))
				{
					messages.Add(new NotificationMessageDTO()
					{
						PropertyName = "Origin",
						MessageText = Localize.Text(Msg.MSG_PRODUCT_CANNOT_HAVE_RECIPE_WITH_PRODUCTS_WITH_ALTERNATIVE_STOCK_PRODUCT)
					});
				}
				
				// The recipe unit must belong to the chosen system of measurement; a recipe unit
				// with Id 5 against system units 1, 2 and 3 gives a message naming both.
				if(!product.SystemOfMeasurement.Units.Any(x=>x.Id == product.Recipe.Unit.Id))
				{
					messages.Add(new NotificationMessageDTO
					{
						PropertyName = "SystemOfMeasurement",
						MessageText = Localize.Text(Msg.MSG_PRODUCT_CANNOT_HAVE_RECIPE_WITH_INVALID_SYSTEM_UNIT,
							product.Recipe.Unit.Name, product.SystemOfMeasurement.Name)
					});
				}
				// Computed for every recipe origin but reported only for RecipeManual.
				var isValid = product.SystemOfMeasurement.Units.Any(x => x.Id == product.ProductionUnit.Id);

				if (product.Origin == ProductOrigin.RecipeManual && !isValid)
				{
					messages.Add(new NotificationMessageDTO
					{
						PropertyName = "ProductionUnit",
						MessageText = Localize.Text(Msg.MSG_PRODUCT_CANNOT_HAVE_PRODUCTION_UNIT_WITH_INVALID_SYSTEM,
							product.ProductionUnit.Name, product.SystemOfMeasurement.Name)
					});
				}

			}
		}
		private void ValidateTraceability(ValidateProductRequest request, List<NotificationMessageDTO> messages)
		{
			// Lot control needs StockControlMode.Yes, so an Alternative product with lot control
			// also gets this message besides the one from ValidateStockProduct.
			if (request.Data.HasLotControl && request.Data.StockControlMode != StockControlMode.Yes)
			{
				messages.Add(new NotificationMessageDTO
				{
					PropertyName = "HasLotControl",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_MUST_HAS_STOCK_CONTROL_FOR_TRACEABILITY_CONTROL)
				});
			}

			if (request.Data.Origin == ProductOrigin.RecipeAuto && request.Data.HasLotControl)
			{
				messages.Add(new NotificationMessageDTO
				{
					PropertyName = "HasLotControl",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_ORIGIN_CANNOT_BE_RECIPE_FOR_TRACEABILITY_CONTROL)
				});
			}
			// Automatic lot generation is accepted only for RecipeManual products with lot
			// control.
			if (request.Data.HasLotControl && request.Data.GenerateAutomaticLot && request.Data.Origin != ProductOrigin.RecipeManual)
			{
				messages.Add(new NotificationMessageDTO
				{
					PropertyName = "GenerateAutomaticLot",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_CANNOT_HAVE_AUTOMATIC_LOT_GENERATION_FOR_TRACEABILITY_CONTROL)
				});
			}
		}

		
		private void ValidateSaleFormats(ProductForEditionDTO productForEditionDTO, List<NotificationMessageDTO> messages)
		{
			// The validator runs for index 0, so "Name" is kept and any other name such as "Price"
			// becomes "SaleFormats[0].Price".
			Func<string, string> getPropertyName = (x) => (x == "Name" ? "Name" : "SaleFormats[0]." + x);
			messages.AddRange( this.saleFormatValidator.Validate(productForEditionDTO,0).GetAllMessages()
				.Select((x) => new NotificationMessageDTO()
				{
					PropertyName = getPropertyName(x.PropertyName), MessageText = x.MessageText
				}) );
		}

		private void ValidateBarcodes(ValidateProductRequest message, List<NotificationMessageDTO> messages)
		{
			var regularBarcodes = message.Data.RegularBarcodes.Select(x => x.Trim()).ToArray();
			var sbcBarcodes = message.Data.SizingAndColorBarcodes.Select(x => x.Value.Trim()).ToArray();

			// Both lists are joined so a barcode repeated across them counts as a duplicate; this
			// joined array is passed as the product's own barcodes.
			var theBarcodesToValidate = regularBarcodes.Concat(message.Data.SizingAndColorBarcodes.Select(x => x.Value.Trim())).ToArray();

			// Both lists empty: nothing to look up or compare.
			if (!theBarcodesToValidate.Any()) return;

			// One lookup covers the barcodes of both lists.
			var existingProducts = this.loader.FindByBarcodes(theBarcodesToValidate);

			messages.AddRange(ValidateBarcode(message, "RegularBarcodes", regularBarcodes, theBarcodesToValidate,
				existingProducts));
			messages.AddRange(ValidateBarcode(message, "SizingAndColorBarcodes", sbcBarcodes, theBarcodesToValidate,
				existingProducts));
		}

		/// <summary>
		/// Yields lazily and runs when AddRange consumes it; matching against other products
		/// ignores case, but the duplicate count compares exact strings, so "ab1" and "AB1" are not
		/// duplicates of each other.
		/// </summary>
		private IEnumerable<NotificationMessageDTO> ValidateBarcode(ValidateProductRequest message, string propertyName,
			IEnumerable<string> barcodesToValidate, IEnumerable<string> thisProductBarcodes,
			IEnumerable<ProductWithBarcodeDTO> existingProducts)
		{
			foreach (var barcode in barcodesToValidate.Select(x => x.Trim()))
			{
				var existingProduct = existingProducts.FirstOrDefault(x => x.Barcode.ToLower() == barcode.ToLower());
				// A match with this product's own Id is the product itself and is not a conflict.
				if(existingProduct != null && existingProduct.Id != message.Data.Id)
				{

					yield return new NotificationMessageDTO()
					{
						PropertyName = propertyName,
						MessageText = Localize.Text(Msg.MSG_PRODUCT_BARCODE_SHOULD_NOT_BE_CONTAINED_IN_OTHER_PRODUCTS,
							barcode, existingProduct.Name)
					};
				}

				// Each occurrence is reported, so ["123", "123"] gives two duplicate messages, and
				// a barcode in both lists gives one under each property.
				if (thisProductBarcodes.Count(x => x == barcode) > 1)
				{
					yield return new NotificationMessageDTO()
					{
						PropertyName = propertyName,
						MessageText = Localize.Text(Msg.MSG_DUPLICATED_BARCODE,
							barcode)
					};

				}
			}
		}

		private void ValidatePLU(ValidateProductRequest request, List<NotificationMessageDTO> messages)
		{
			// An empty PLU is allowed and needs no further checks.
			if (string.IsNullOrEmpty(request.Data.PriceLookUpCode)) return;

			// Digits only: "0042" passes, "42a" fails; uniqueness is still checked for a
			// non-numeric code.
			if (!Regex.IsMatch(request.Data.PriceLookUpCode, @"^\d+$"))
			{
				messages.Add(new NotificationMessageDTO()
				{
					PropertyName = "PriceLookUpCode",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_OR_MENU_PLU_SHOULD_BE_NUMERIC)
				});
			}

			var existingProduct = this.loader.FindByPriceLookUpCode(request.Data.PriceLookUpCode);
			if(existingProduct != null && existingProduct.Id != request.Data.Id)
			{
				messages.Add(new NotificationMessageDTO()
				{
					PropertyName = "PriceLookUpCode",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_OR_MENU_PLU_SHOULD_BE_UNIQUE, existingProduct.Name)
				});
			}
		}

		private void ValidateProductName(ValidateProductRequest request, List<NotificationMessageDTO> messages)
		{
			// The lookup uses the untrimmed name while the emptiness check trims it; a blank name
			// gets only the empty-name message.
			NamedEntity existingProduct = this.loader.FindByName(request.Data.Name.DefaultValue);

			if (string.IsNullOrEmpty(request.Data.Name.DefaultValue.Trim()))
			{
				messages.Add(new NotificationMessageDTO()
				{
					PropertyName = "Name",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_NAME_SHOULD_NOT_BE_EMPTY)
				});
			}
			else if (existingProduct != null && existingProduct.Id != request.Data.Id)
			{
				messages.Add(new NotificationMessageDTO()
				{
					PropertyName = "Name",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_OR_MENU_NAME_SHOULD_BE_UNIQUE)
				});
			}
		}

		private void ValidateUseAsDirectSale(ValidateProductRequest request, List<NotificationMessageDTO> messages)
		{
			// Reads SaleFormats[0], so at least one sale format must be present; only that first
			// one is checked.
			if (request.Data.UseAsDirectSale && !request.Data.SaleFormats[0].SaleableAsMain)
			{
				messages.Add(new NotificationMessageDTO()
				{
					PropertyName = "UseAsDirectSale",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_USE_AS_MAIN_FOR_DIRECT_SALE)
				});
			}
		}

		private void ValidateVat(ValidateProductRequest request, List<NotificationMessageDTO> messages)
		{
			// VAT Id 0 means none assigned.
			if (request.Data.Vat.Id == 0)
			{
				messages.Add(new NotificationMessageDTO()
				{
					PropertyName = "Vat",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_VAT_SHOULD_BE_ASSIGNED)
				});
			}
		}

		private static void ValidatePurchaseInfo(ValidateProductRequest request, List<NotificationMessageDTO> messages)
		{
			// Purchase VAT and purchase unit are required only for Purchase origin; a null
			// PurchaseUnit counts as missing.
			if (request.Data.Origin != ProductOrigin.Purchase) return;

			if (request.Data.PurchaseVat.Id == 0)
			{
				messages.Add(new NotificationMessageDTO()
				{
					PropertyName = "PurchaseVat",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_PURCHASE_VAT_SHOULD_BE_ASSIGNED)
				});
			}

			if (request.Data.PurchaseUnit == null || request.Data.PurchaseUnit.Id == 0)
			{
				messages.Add(new NotificationMessageDTO()
				{
					PropertyName = "PurchaseUnit",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_SELECT_PURCHASE_UNIT)
				});
			}
		}

		private static void ValidateStock(ValidateProductRequest request, List<NotificationMessageDTO> messages)
		{
			// Stock limits are checked only for stocked products that are not RecipeAuto; both
			// tests share one message, so MinStock -1 with MaxStock -2 gives it twice, while
			// MinStock 10 with MaxStock 5 gives it once.
			if (request.Data.Origin != ProductOrigin.RecipeAuto)
			{
				if (request.Data.StockControlMode == StockControlMode.Yes)
				{
					if (request.Data.RegularStorageOptions.Any(x => x.MinStock < 0))
					{
						messages.Add(new NotificationMessageDTO()
						{
							PropertyName = "GlobalStock",
							MessageText = Localize.Text(Msg.MSG_PRODUCT_STORAGE_CONFIGURATION_INVALID)
						});
					}
					if (request.Data.RegularStorageOptions.Any(x => x.MaxStock < x.MinStock))
					{
						messages.Add(new NotificationMessageDTO()
						{
							PropertyName = "GlobalStock",
							MessageText = Localize.Text(Msg.MSG_PRODUCT_STORAGE_CONFIGURATION_INVALID)
						});
					}
				}
			}

			// RecipeManual products enabled for internal orders need a purchase unit and VAT, with
			// the same messages ValidatePurchaseInfo uses for Purchase origin; the two checks
			// never apply to the same product.
			if (request.Data.Origin == ProductOrigin.RecipeManual && request.Data.IsEnabledForInternalOrders)
			{
				if (request.Data.PurchaseUnit == null || request.Data.PurchaseUnit.Id == 0)
				{
					messages.Add(new NotificationMessageDTO()
					{
						PropertyName = "PurchaseUnit",
						MessageText = Localize.Text(Msg.MSG_PRODUCT_SELECT_PURCHASE_UNIT)
					});
				}
				if (request.Data.PurchaseVat == null || request.Data.PurchaseVat.Id == 0)
				{
					messages.Add(new NotificationMessageDTO()
					{
						PropertyName = "PurchaseVat",
						MessageText = Localize.Text(Msg.MSG_PRODUCT_PURCHASE_VAT_SHOULD_BE_ASSIGNED)
					});
				}
			}
		}
		
		private static void ValidatePreparationOptions(ValidateProductRequest request, List<NotificationMessageDTO> messages)
		{
			var thereIsOrder = request.Data.PreparationOrder.Id != 0;
			var thereIsPreparationType = request.Data.PreparationType.Id != 0;

			// Exclusive or: exactly one of order and type set flags both properties with the same
			// message, while both set or both unset passes.
			if (thereIsOrder ^ thereIsPreparationType)
			{
				messages.Add(new NotificationMessageDTO()
				{
					PropertyName = "PreparationType",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_WITH_PREPARATION_TYPE_MUST_HAVE_A_PREPARATION_ORDER)
				});
				messages.Add(new NotificationMessageDTO()
				{
					PropertyName = "PreparationOrder",
					MessageText = Localize.Text(Msg.MSG_PRODUCT_WITH_PREPARATION_TYPE_MUST_HAVE_A_PREPARATION_ORDER)
				});
			}
		}
	
	
	}
}
