/*
 * Imports customer special prices, each keyed by customer and sale format, writing them straight
 * to the CustomerSpecialPrice table with SQL statements. SaveItem first rejects any negative
 * price. It then upserts the row when at least one of the three prices is given and deletes the
 * row when all three are null. The update runs before the insert, so an existing row is changed in
 * place and a new row is added only when no row matched.
 */
using System;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using log4net;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	public class CustomerSpecialPriceImporter<TDocument> : Importer<TDocument, CustomerSpecialPriceModel>
	{
		public CustomerSpecialPriceImporter(ILog logger, IDocumentValidator<TDocument> validator,
			IModelReader<TDocument> reader, IObjectPersister<ServerSettings> settingsStore) :
			base(logger, validator, reader, settingsStore)
		{
		}

		protected override string ElementName
		{
			get { return "CustomerSpecialPrices"; }
		}

		protected override void SaveItem(CustomerSpecialPriceModel model, GlobalData global)
		{
            // Runs before any write, so a model with, for example, Main = -1 throws
            // ArgumentException and leaves the table untouched.
            AssertPricesAreValid(model);
			
            // Example: Main = 5 with MenuItem and Addin null keeps a row with only Main set, while
            // all three null removes the row for that customer and sale format.
            if (model.Main.HasValue || model.MenuItem.HasValue || model.Addin.HasValue)
            {
				if (!UpdateSpecialPrice(model))
				{
					InsertSpecialPrice(model);
				}
			}
			else
			{
				DeleteSpecialPrice(model);
			}
		}

		/// <summary>
		/// Checks Main, then Addin, then MenuItem; the first negative value throws with a message
		/// naming the customer and sale format, and zero is accepted.
		/// </summary>
		private void AssertPricesAreValid(CustomerSpecialPriceModel model)
		{
		    if (model.Main.HasValue && model.Main.Value < 0m)
		    {
	            throw new ArgumentException(
	                Localize.Text(
	                    Res.Msg.MSG_ERROR_WHILE_IMPORTING_NEGATIVE_MAIN_CUSTOMER_SPECIAL_PRICE,
	                    model.CustomerId,
	                    model.SaleFormatId));
		    }
		    
            if (model.Addin.HasValue && model.Addin.Value < 0m)
            {
                throw new ArgumentException(
                    Localize.Text(
                        Res.Msg.MSG_ERROR_WHILE_IMPORTING_NEGATIVE_ADDIN_CUSTOMER_SPECIAL_PRICE,
                        model.CustomerId,
                        model.SaleFormatId));
            }

		    if (model.MenuItem.HasValue && model.MenuItem.Value < 0m)
		    {
                throw new ArgumentException(
                    Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_NEGATIVE_MENU_ITEMCUSTOMER_SPECIAL_PRICE, 
                        model.CustomerId,
		                model.SaleFormatId));
		    }
		}

		private void InsertSpecialPrice(CustomerSpecialPriceModel model)
		{
			UnitOfWork.CurrentSession
				.CreateSQLQuery(@"insert into CustomerSpecialPrice(SaleFormatId, CustomerId, Main, MenuItem, Addin) values (:saleFormatId, :customerId, :main, :menuItem, :addin)")
                .SetParameter("saleFormatId", model.SaleFormatId)
				.SetParameter("customerId", model.CustomerId)
				.SetParameter("main", model.Main)
                .SetParameter("menuItem", model.MenuItem)
                .SetParameter("addin", model.Addin)
				.ExecuteUpdate();
		}

		/// <summary>
		/// Returns true when the update touched at least one row, which tells SaveItem that no
		/// insert is needed.
		/// </summary>
		private bool UpdateSpecialPrice(CustomerSpecialPriceModel model)
		{
			return UnitOfWork.CurrentSession.CreateSQLQuery(
				@"update CustomerSpecialPrice set Main = :main, MenuItem = :menuItem, Addin = :addin  where SaleFormatId= :saleFormatId and CustomerId = :customerId")
				.SetParameter("main", model.Main)
                .SetParameter("menuItem", model.MenuItem)
                .SetParameter("addin", model.Addin)
                .SetParameter("saleFormatId", model.SaleFormatId)
				.SetParameter("customerId", model.CustomerId)
				.ExecuteUpdate() > 0;
		}

		private static void DeleteSpecialPrice(CustomerSpecialPriceModel model)
		{
			UnitOfWork.CurrentSession
				.CreateSQLQuery("delete from CustomerSpecialPrice where SaleFormatId = :saleFormatId and CustomerId = :customerId")
				.SetParameter("saleFormatId", model.SaleFormatId)
				.SetParameter("customerId", model.CustomerId)
				.ExecuteUpdate();
		}

		protected override string FormatErrorMessage(CustomerSpecialPriceModel item)
		{
			return Localize.Text(Res.Msg.MSG_ERROR_WHILE_IMPORTING_CUSTOMER_SPECIAL_PRICE, item.CustomerId, item.SaleFormatId);
		}

		/// <summary>
		/// The key is a string such as "12/3" for customer 12 and sale format 3, so keys compare as
		/// text and "12/3" orders before "2/1".
		/// </summary>
		protected override Func<CustomerSpecialPriceModel, object> SortExpression
		{
			get { return x => x.CustomerId + "/" + x.SaleFormatId; }
		}
	}
}
