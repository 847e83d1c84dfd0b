/*
 * Rewrites text columns of a DataSet between the default language and a target language. For
 * downloads, ToLanguage loads every translation for a language code once through the DAO. Each
 * table's TableTranslator then replaces the configured columns with the translation stored under a
 * per-row key built from DBTranslationKeys. For uploads, ToDefault runs each table's
 * TableUnTranslator. Its column rules query the database through GetDefault on the current
 * UnitOfWork session and write default-language text back. All rules are registered once in the
 * constructor, and a table with no registered columns gets an empty rule list, so its rows are
 * left as they are.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
	public class DBTranslator : IDBTranslator
	{
		private readonly ITranslatableStringDAO dao;
		/// <summary>
		/// Looked up by table name. The factory builds an empty translator the first time a name is
		/// asked for, which is what lets ToLang add columns to a table that was never registered.
		/// </summary>
		private readonly IDictionary<string, TableTranslator> tableTranslators = new AutoDictionary<string, TableTranslator>(tableName => new TableTranslator(tableName));
		/// <summary>
		/// Same lazy lookup as tableTranslators, but holding the upload rules that ToDefault runs.
		/// </summary>
		private readonly IDictionary<string, TableUnTranslator> tableUnTranslators = new AutoDictionary<string, TableUnTranslator>(tableName => new TableUnTranslator(tableName));

		public DBTranslator(ITranslatableStringDAO dao)
		{
			this.dao = dao;
			// Both configuration steps must finish before any translate call, because they fill
			// the dictionaries that ToLanguage and ToDefault read.
			ConfigureDownload();
			ConfigureUpload();
		}

		public void ToLanguage(string languageCode, DataSet data)
		{
			// A null or empty code is rejected here, because going back to the default language is
			// ToDefault's job.
			Check.Require(!string.IsNullOrEmpty(languageCode), "No se puede traducir al idioma por defecto. Para eso hay que 'destraducir'");

			// All translations for the language come back in one call and are shared by every
			// table and row. They are keyed by the strings DBTranslationKeys builds.
			var translations = dao.GetTranslations(languageCode);

			foreach (DataTable dataTable in data.Tables)
			{
				// The whole DataSet is passed rather than the table, because the translator picks
				// its rows out by its own table name.
				tableTranslators[dataTable.TableName].Translate(data, translations);
			}
		}

		public void ToDefault(DataSet data)
		{
			foreach (DataTable dataTable in data.Tables)
			{
				tableUnTranslators[dataTable.TableName].UnTranslate(data);
			}
		}

		public IDictionary<string, TableTranslator> TableTranslators
		{
			get { return tableTranslators; }
		}

		private void ConfigureDownload()
		{
			// Each rule maps a column to the translation key of its row. Most keys are built from
			// the row's Id, while MenuGroup below keys on ProductId plus MenuGroupIndex.
			ToLang("Product")
				.Column("Name", row => DBTranslationKeys.ProductName(row.GetInt("Id")));

			ToLang("SaleFormat")
				.Column("Name", row => DBTranslationKeys.SaleFormatName(row.GetInt("Id")))
				.Column("StyleText", row => DBTranslationKeys.SaleFormatStyleText(row.GetInt("Id")))
				.Column("PreparationText", row => DBTranslationKeys.SaleFormatPreparationText(row.GetInt("Id")))
				.Column("DocumentText", row => DBTranslationKeys.SaleFormatDocumentText(row.GetInt("Id")));

			ToLang("AddinRole")
				.Column("Name", row => DBTranslationKeys.AddinRoleName(row.GetInt("Id")))
				.Column("StyleText", row => DBTranslationKeys.AddinRoleStyleText(row.GetInt("Id")));

			ToLang("MenuGroup")
				.Column("Name", row => DBTranslationKeys.MenuGroupName(row.GetInt("ProductId"), row.GetInt("MenuGroupIndex")));

			ToLang("Allergen")
				.Column("Name", row => DBTranslationKeys.AllergenName(row.GetInt("Id")));

			ToLang("PriceList")
				.Column("Name", row => DBTranslationKeys.PriceListName(row.GetInt("Id")));

			ToLang("Family")
				.Column("Name", row => DBTranslationKeys.FamilyName(row.GetInt("Id")))
				.Column("StyleText", row => DBTranslationKeys.FamilyStyleText(row.GetInt("Id")));

			ToLang("MajorGroup")
				.Column("Name", row => DBTranslationKeys.MajorGroupName(row.GetInt("Id")));

			ToLang("Category")
				.Column("Name", row => DBTranslationKeys.CategoryName(row.GetInt("Id")))
				.Column("StyleText", row => DBTranslationKeys.CategoryStyleText(row.GetInt("Id")));

			ToLang("NamedDiscount")
				.Column("Name", row => DBTranslationKeys.NamedDiscountName(row.GetInt("Id")))
				.Column("StyleText", row => DBTranslationKeys.NamedDiscountStyleText(row.GetInt("Id")));

			ToLang("Offer")
				.Column("Name", row => DBTranslationKeys.OfferName(row.GetInt("Id")));

			ToLang("PaymentMethod")
				.Column("Name", row => DBTranslationKeys.PaymentMethodName(row.GetInt("Id")))
				.Column("StyleText", row => DBTranslationKeys.PaymentMethodStyleText(row.GetInt("Id")));

			ToLang("PredefinedNote")
				.Column("Text", row => DBTranslationKeys.PredefinedNoteText(row.GetInt("Id")))
				.Column("StyleText", row => DBTranslationKeys.PredefinedNoteStyleText(row.GetInt("Id")));

			ToLang("LineCancellationReason")
				.Column("Text", row => DBTranslationKeys.LineCancellationReasonText(row.GetInt("Id")));

			ToLang("PreparationType")
				.Column("Name", row => DBTranslationKeys.PreparationTypeName(row.GetInt("Id")));
			
			ToLang("PreparationOrder")
				.Column("Name", row => DBTranslationKeys.PreparationOrderName(row.GetInt("Id")));

			ToLang("SaleCenter")
				.Column("StyleText", row => DBTranslationKeys.SaleCenterStyleText(row.GetInt("Id")));

			ToLang("User")
				.Column("StyleText", row => DBTranslationKeys.UserStyleText(row.GetInt("Id")));

			ToLang("CustomActionButton")
				.Column("Text", row => DBTranslationKeys.CustomActionButtonText(row.GetInt("Id")));

			ToLang("Size")
				.Column("Name", row => DBTranslationKeys.SizeName(row.GetInt("Id")));

			ToLang("Color")
				.Column("Name", row => DBTranslationKeys.ColorName(row.GetInt("Id")));
		}
		
		private void ConfigureUpload() {
			// Upload rules restore default-language text by reading it back from the database,
			// using the ids or codes the row carries.
			ToDefault("TicketLine")
				.Column("SaleFormatName", row => GetDefault.SaleFormatName(row.GetInt("SaleFormatId")))
				.Column("ProductName", row => GetDefault.ProductNameBySaleFormatId(row.GetInt("SaleFormatId")))
				.Column("CancelReason", delegate(DataRow row) {
							// A cancel reason is free text in the language of the POS that opened
							// the ticket, so the parent Ticket row is needed to find that POS. If
							// the set has no Ticket table, the text is kept as it is.
							var ticketId = row.GetInt("TicketId");
							if (row.Table.DataSet.Tables.Contains("Ticket"))
							{
								// Single throws unless exactly one Ticket row in the set has this
								// line's TicketId.
								return GetDefault.CancelReasonFromTicketLine(
									row.Table.DataSet.Tables["Ticket"].GetRows().Where(x => x.GetInt("Id") == ticketId).Single().GetInt("OpenerPosId"),
									row.GetString("CancelReason"));
							}
							return row.GetString("CancelReason");
						});
			
			ToDefault("TicketLineAddin")
				.Column("SaleFormatName", row => GetDefault.SaleFormatName(row.GetInt("SaleFormatId")))
				.Column("ProductName", row => GetDefault.ProductNameBySaleFormatId(row.GetInt("SaleFormatId")));

			ToDefault("DisplayPreparationItem")
				.Column("SaleFormatName", row => GetDefault.SaleFormatName(row.GetInt("SaleFormatId")));

			ToDefault("DisplayPreparationItemAddin")
				.Column("SaleFormatName", row => GetDefault.SaleFormatName(row.GetInt("SaleFormatId")));
			
			ToDefault("StockChangeLine")
				.Column("ProductName", row => GetDefault.ProductName(row.GetInt("ProductId")));

			ToDefault("TicketLineRemovedIngredient")
				.Column("SaleFormatName", row => GetDefault.ProductName(row.GetInt("ProductId")));

			// Scale items are matched through the product's price look-up code rather than an id.
			ToDefault("ScaleSaleItem")
				.Column("SaleFormatName", row => GetDefault.SaleFormatNameByPLU(row.GetString("PLU")));
		}

		private TableTranslator ToLang(string tableName)
		{
			return tableTranslators[tableName];
		}

		private TableUnTranslator ToDefault(string tableName) {
			return tableUnTranslators[tableName];
		}

		/// <summary>
		/// Each lookup returns an empty string when nothing matches. The column rules treat an
		/// empty string as "keep the current value".
		/// </summary>
		public static class GetDefault
		{
			public static string SaleFormatName(int saleFormatId)
			{
				return Get("select Name from SaleFormat where Id = :saleFormatId", 
					new { saleFormatId });
			}

			public static string ProductNameBySaleFormatId(int saleFormatId)
			{
				return Get(@"select p.Name from Product p inner join SaleFormat sf on p.Id = sf.ProductId where sf.Id = :saleFormatId",
				           new { saleFormatId });
			}

			public static string ProductName(int productId)
			{
				return Get("select [Name] from Product where Id = :productId",
				           new { productId });	
			}

			public static string SaleFormatNameByPLU(string plu)
			{
				return Get("select s.[Name] from SaleFormat s inner join Product p on p.Id = s.ProductId where p.PriceLookUpCode = :plu", 
					new {plu});
			}

			/// <summary>
			/// Maps a translated cancel reason back to its default text in three queries: the
			/// language of the opening POS's workplace, then the translation key whose text equals
			/// the reason in that language, then that reason's default Text. If either of the first
			/// two finds nothing, the reason is returned unchanged.
			/// </summary>
			public static string CancelReasonFromTicketLine(int posId, string cancelReason)
			{
				const string posLanguageQuery = @"
					select w.DBLanguageCode 
					from 
						Pos p 
						inner join PosGroup pg on p.GroupId = pg.Id
						inner join Workplace w on w.Id = pg.WorkplaceId
					where p.Id = :posId";
				var languageCode = Get(posLanguageQuery, new {posId});

				if(languageCode == "") 
				{
					return cancelReason;
				}

				var cancelReasonTranslationKey = GetCancelReasonTranslationKey(languageCode, cancelReason);

				if (String.IsNullOrEmpty(cancelReasonTranslationKey))
				{
                    return cancelReason;
				}
	    
				// The key has the shape matched by the LIKE pattern. For
				// "LineCancellationReason/7/Text", the split gives segment 1 as "7", which parses
				// to id 7.
				var cancelReasonId = Int32.Parse(cancelReasonTranslationKey.Split('/')[1]);

				return GetCancelReasonText(cancelReasonId, cancelReason);
			}

			private static string GetCancelReasonTranslationKey(string languageCode, string cancelReason)
			{
				const string sql = @"
					select [Key] 
					from TranslatableString 
					where [Key] like 'LineCancellationReason/%/Text' and LanguageCode = :languageCode and Translation = :cancelReason";
				return Get(sql, new { languageCode, cancelReason });
			}

			private static string GetCancelReasonText(int cancelReasonId, string defaultValue)
			{
				// coalesce falls back to the incoming text when the reason's Text is null. If no
				// reason has that Id, Get returns an empty string.
				const string sql = "select coalesce([Text], :defaultValue) from LineCancellationReason where Id = :cancelReasonId";
				return Get(sql, new { cancelReasonId, defaultValue });
			}
			
			/// <summary>
			/// Binds each public property of the anonymous object as a named parameter of the same
			/// name, so new { saleFormatId } fills :saleFormatId. More than one result row makes
			/// SingleOrDefault throw, while no row or a null value gives an empty string.
			/// </summary>
			private static string Get(string cmd, object parameters) {
				var query = UnitOfWork.CurrentSession.CreateSQLQuery(cmd);
				foreach (var p in parameters.GetType().GetProperties()) {
					query.SetParameter(p.Name, p.GetValue(parameters, null));
				}
				return query.List<string>().SingleOrDefault() ?? "";
			}
		}

		/// <summary>
		/// Holds the download rules for one table. Column returns this so calls can be chained, and
		/// the rules run on each row in the order they were added.
		/// </summary>
		public class TableTranslator
		{

			private readonly string tableName;
			private readonly List<ColumnTranslator> columnTranslators = new List<ColumnTranslator>();

			public TableTranslator(string tableName)
			{
				this.tableName = tableName;
			}

			public TableTranslator Column(string columnNane, GetTranslationKeyDelegate getTranslationKey)
			{
				columnTranslators.Add(new ColumnTranslator(columnNane, getTranslationKey));
				return this;
			}

			public void Translate(DataSet dataSet, IDictionary<string, string> translations)
			{
				foreach (var dataRow in dataSet.GetRows(tableName))
				{
					foreach (var columnTranslator in columnTranslators)
					{
						columnTranslator.Translate(dataRow, translations);
					}
				}
			}

			public IList<ColumnTranslator> ColumnTranslators
			{
				get { return columnTranslators; }
			}
		}

		public delegate string GetTranslationKeyDelegate(DataRow row);

		public class ColumnTranslator
		{
			private readonly string columnName;
			private readonly GetTranslationKeyDelegate getTranslationKey;

			public ColumnTranslator(string columnName, GetTranslationKeyDelegate getTranslationKey)
			{
				this.columnName = columnName;
				this.getTranslationKey = getTranslationKey;
			}

			/// <summary>
			/// A key with no entry in the translations leaves the column at its current,
			/// default-language value.
			/// </summary>
			public void Translate(DataRow row, IDictionary<string, string> translations)
			{
				var key = getTranslationKey(row);
				if (translations.ContainsKey(key))
				{
					row[columnName] = translations[key];
				}
			}
		}

		/// <summary>
		/// Upload counterpart of TableTranslator: chained Column calls add rules that UnTranslate
		/// runs on every row of the named table.
		/// </summary>
		public class TableUnTranslator
		{

			private readonly string tableName;
			private readonly List<ColumnUnTranslator> columnTranslators = new List<ColumnUnTranslator>();

			public TableUnTranslator(string tableName)
			{
				this.tableName = tableName;
			}

			public TableUnTranslator Column(string columnNane, GetDefaultValueDelegate getDefaultValue)
			{
				columnTranslators.Add(new ColumnUnTranslator(columnNane, getDefaultValue));
				return this;
			}

			public void UnTranslate(DataSet dataSet)
			{
				foreach (var dataRow in dataSet.GetRows(tableName))
				{
					foreach (var columnTranslator in columnTranslators)
					{
						columnTranslator.UnTranslate(dataRow);
					}
				}
			}
		}

		public delegate string GetDefaultValueDelegate(DataRow row);

		private class ColumnUnTranslator
		{
			private readonly string columnName;
			private readonly GetDefaultValueDelegate getDefaultValue;

			public ColumnUnTranslator(string columnName, GetDefaultValueDelegate getDefaultValue)
			{
				this.columnName = columnName;
				this.getDefaultValue = getDefaultValue;
			}

			public void UnTranslate(DataRow row)
			{
				// A null or empty result leaves the column untouched, so a row whose default text
				// cannot be found keeps the value it arrived with.
				var value = getDefaultValue(row);
				if (!string.IsNullOrEmpty(value))
					row[columnName] = value;
			}
		}
	}
}
