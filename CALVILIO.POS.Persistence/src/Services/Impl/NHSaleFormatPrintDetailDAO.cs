/*
 * Builds print details for sale formats in one SQL Server query, with text taken in the requested
 * language where a translation exists. A CTE pairs each non-deleted product with its sizes and
 * colors when it is sold by size and color and picks a barcode for each pair. The main query joins
 * sale format, product, family, major group and that CTE, falling back from translation to base
 * name and then to empty text or 0. Rows map onto SaleFormatPrintDetail by alias.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain;
using NHibernate.Transform;
using System.Linq;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class NHSaleFormatPrintDetailDAO: ISaleFormatPrintDetailDAO
	{
		public IEnumerable<SaleFormatPrintDetail> GetBySaleFormatIds(string languageCode, params int[] saleFormatIds)
		{
			// An empty id list returns at once, since an empty IN list would not form a valid
			// query.
			if (!saleFormatIds.Any())
			{
				return Enumerable.Empty<SaleFormatPrintDetail>();
			}

			// Sizes and colors are joined independently, so a product with 2 sizes and 3 colors
			// gives 6 CTE rows and its sale format gives 6 result rows; a product not sold by size
			// and color gives one row with null size and color, turned into 0 and empty text. The
			// barcode for a pair falls back to the product's barcode with index 0. Translation
			// keys are built from the id, e.g. family 12 looks up 'Family/12/Name'; a sale format
			// without a live product, family or group still appears with empty or 0 values.
			const string sql = @"
WITH pscBarcode AS
(
select p.Id ProductId, s.Id SizeId, s.Name SizeName, c.Id ColorId, c.Name ColorName, coalesce(pbsc.Value, mbc.Value) Barcode
from 
	Product p
	left outer join ProductSize ps on ps.ProductId = p.Id and p.IsSoldBySizeAndColor = 1
	left outer join Size s on s.Id = ps.SizeId
	left outer join ProductColor pc on pc.ProductId = p.Id and p.IsSoldBySizeAndColor = 1
	left outer join Color c on c.Id = pc.ColorId
	left outer join ProductBarcode pbsc on pbsc.ProductId = p.Id and pbsc.SizeId = s.Id and pbsc.ColorId = c.Id
	left outer join ProductBarcode mbc on mbc.ProductId = p.Id and mbc.BarcodeIndex = 0
where
	p.DeletionDate IS NULL
)

select
	sf.Id SaleFormatId,
	coalesce(tsPreparationText.Translation, sf.PreparationText) PreparationText,
	coalesce(pbc.SizeId, 0) SizeId,
	coalesce(tsSize.Translation, pbc.SizeName, '') SizeName,
	coalesce(pbc.ColorId, 0) ColorId,
	coalesce(tsColor.Translation, pbc.ColorName, '') ColorName,
	coalesce(tsDocumentText.Translation, sf.DocumentText) DocumentText,
	coalesce(tsFamily.Translation, f.Name,'') FamilyName,
	ISNULL(f.InvoicePrintOrder, 0) FamilyInvoicePrintOrder,
	ISNULL(p.PriceLookUpCode, '') PriceLookUpCode,
	ISNULL(pbc.Barcode, '') Barcode,
	ISNULL(mg.Id, 0) MajorGroupId,
	coalesce(tsMajorGroup.Translation, mg.Name, '') MajorGroupName	
from SaleFormat sf
	left join Product p on sf.ProductId = p.Id
	left join Family f on p.FamilyId = f.Id and f.DeletionDate IS NULL
	left join pscBarcode pbc on p.Id = pbc.ProductId 
	left join MajorGroup mg on f.MajorGroupId = mg.Id and mg.DeletionDate IS NULL
	left join TranslatableString tsPreparationText on tsPreparationText.[Key] = FORMATMESSAGE('SaleFormat/%i/PreparationText', sf.Id) and tsPreparationText.LanguageCode = :languageCode
	left join TranslatableString tsDocumentText on tsDocumentText.[Key] = FORMATMESSAGE('SaleFormat/%i/DocumentText', sf.Id) and tsDocumentText.LanguageCode = :languageCode
	left join TranslatableString tsFamily on tsFamily.[Key] = FORMATMESSAGE('Family/%i/Name', f.Id) and tsFamily.LanguageCode = :languageCode
	left join TranslatableString tsMajorGroup on tsMajorGroup.[Key] = FORMATMESSAGE('MajorGroup/%i/Name', mg.Id) and tsMajorGroup.LanguageCode = :languageCode
	left join TranslatableString tsSize on tsSize.[Key] = FORMATMESSAGE('Size/%i/Name', pbc.SizeId) and tsSize.LanguageCode = :languageCode
	left join TranslatableString tsColor on tsColor.[Key] = FORMATMESSAGE('Color/%i/Name', pbc.ColorId) and tsColor.LanguageCode = :languageCode
where
	sf.DeletionDate IS NULL and
	sf.Id in (:saleFormatIds)";

			// The id array is expanded by SetParameterList into the IN clause, and each alias in
			// the SELECT must match a SaleFormatPrintDetail property.
			return UnitOfWork.CurrentSession.CreateSQLQuery(sql)
				.SetParameterList("saleFormatIds", saleFormatIds)
				.SetParameter("languageCode", languageCode)
				.SetResultTransformer(Transformers.AliasToBean<SaleFormatPrintDetail>())
				.List<SaleFormatPrintDetail>();
		}
	}
}
