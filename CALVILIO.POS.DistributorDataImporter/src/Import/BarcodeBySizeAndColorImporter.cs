/*
 * Merges imported size-and-color barcodes into products sold by size and color. Products, sizes
 * and colors are each loaded once, and the rows are grouped by product name. For each group, the
 * code copies the product's current size-and-color barcodes and replaces any entry whose size and
 * color names match a row. It then rebuilds the product's storage and barcode settings from that
 * merged list and flushes. An unknown product, size or color throws ArgumentException and stops
 * the import part-way, after earlier products have already been flushed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.DistributorDataImporter.Model;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Infrastructure.Security;
using CALVILIO.Stack.Persistence;
using NHibernate.Linq;

namespace CALVILIO.POS.DistributorDataImporter.Import
{
	[NotInLite]
	public class BarcodeBySizeAndColorImporter : IImporter
	{
		private readonly IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory;

		private readonly ISizeRepository sizeRepository;

		private readonly IColorRepository colorRepository;

		public BarcodeBySizeAndColorImporter(IStorageAndBarcodeSettingsFactory storageAndBarcodeSettingsFactory, ISizeRepository sizeRepository, IColorRepository colorRepository)
		{
			this.storageAndBarcodeSettingsFactory = storageAndBarcodeSettingsFactory;
			this.sizeRepository = sizeRepository;
			this.colorRepository = colorRepository;
		}

		public void Import(DataToImport data, GlobalProgressTracker tracker)
		{
			// Only non-deleted products sold by size and color are loaded, so a row naming any
			// other product fails in GetProduct rather than being silently applied.
			var products = UnitOfWork.CurrentSession.Query<Product>().Where((Product x) => x.IsSoldBySizeAndColor && x.DeletionDate == null).ToList();
			var groups = data.GetBarcodesBySizeAndColor().GroupBy((BarcodeBySizeAndColorRow x) => x.ProductName).ToArray();
			var sizes = sizeRepository.FindAll();
			var colors = colorRepository.FindAll();
			foreach (var group in groups)
			{
				tracker.DescribeCurrentItemInProgress("Códigos con talla y color de {0}", group.Key);
				var product = GetProduct(products, group.Key);
				// ToList gives a separate list, so the RemoveAll and Add calls below change
				// nothing on the product until SetStorageAndBarcodeSettings runs.
				var barcodes = product.GetSizingAndColorBarcodes().ToList();
				foreach (var barcode in group)
				{
					// Removing before adding makes the last row win for a size/color pair: rows
					// M/Red code A then M/Red code B leave only B.
					barcodes.RemoveAll((ProductBarcode x) => x.Size.Name.IsSqlEqualTo(barcode.SizeName) && x.Color.Name.IsSqlEqualTo(barcode.ColorName));
					// Sizes and colors are looked up among all the ones loaded above, not just
					// those attached to the product.
					var size = GetSize(barcode, sizes);
					var color = GetColor(barcode, colors);
					barcodes.Add(new ProductBarcode(barcode.Barcode, size, color));
				}
				// Regular barcodes are concatenated back in, and the product's own sizes, colors
				// and storage options are passed through, so only the size-and-color barcodes
				// change.
				product.SetStorageAndBarcodeSettings(storageAndBarcodeSettingsFactory.CreateForSizeAndColor(product, product.Sizes, product.Colors, product.GetRegularBarcodes().Concat(barcodes).ToArray(), product.GetDefinedStorageOptions().ToArray()));
				UnitOfWork.CurrentSession.Flush();
			}
		}

		private Color GetColor(BarcodeBySizeAndColorRow row, IEnumerable<Color> colors)
		{
			// SingleOrDefault throws InvalidOperationException instead of this ArgumentException
			// when more than one color matches the name.
			var result = colors.SingleOrDefault((Color x) => x.Name.IsSqlEqualTo(row.ColorName));
			if (result == null)
			{
				throw new ArgumentException("El producto '{0}' tiene asociado un código de barras para el color '{1}' que no es un color válido para ese producto".F(row.ProductName, row.ColorName));
			}
			return result;
		}

		private Size GetSize(BarcodeBySizeAndColorRow row, IEnumerable<Size> sizes)
		{
			// As with colors, more than one matching size name makes SingleOrDefault throw instead
			// of returning.
			var result = sizes.SingleOrDefault((Size x) => x.Name.IsSqlEqualTo(row.SizeName));
			if (result == null)
			{
				throw new ArgumentException("El producto '{0}' tiene asociado un código de barras para la talla '{1}' que no es una talla válida para ese producto".F(row.ProductName, row.SizeName));
			}
			return result;
		}

		private static Product GetProduct(IEnumerable<Product> products, string productName)
		{
			// FirstOrDefault takes the first match, so duplicate product names do not throw here.
			var result = products.FirstOrDefault((Product x) => x.Name.IsSqlEqualTo(productName));
			if (result == null)
			{
				throw new ArgumentException("No se pueden importar los códigos de barras para tallas y colores del producto '{0}' porque el producto no existe en Ágora o no está configurado para venderse con tallas y colores.".F(productName));
			}
			return result;
		}
	}
}
