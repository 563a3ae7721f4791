using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.Ecommerce;
using CMS.IECommerce;
using CMS.SiteProvider;
using CMS.CMSEcommerce;
using CMS.IDataConnectionLibrary;


namespace CMS.SampleECommerceProvider
{
	/// <summary>
	/// Shipping option info data provider class.
	/// </summary>
	public class SampleShippingOptionInfoProvider : IShippingOptionInfoProvider
	{
		#region "Methods"

		/// <summary>
		/// Returns Shipping option info data.
		/// </summary>
		/// <param name="shippingOptionId">Shipping option ID.</param>        
		public object GetShippingOptionInfo(int shippingOptionId)
		{
			// Only the first matching row becomes a ShippingOptionInfo; with no match the method
			// returns null.
			string selectStr = "SELECT * FROM COM_ShippingOption WHERE ShippingOptionID = " + shippingOptionId;
			DataSet ds = SqlHelperClass.ExecuteQuery(selectStr, null, QueryTypeEnum.Text);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				return new ShippingOptionInfo(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		public object GetShippingOptionInfo(string shippingOptionName, string siteName)
		{
			// Single quotes are doubled to keep the name inside the literal. When the site is found,
			// only shipping options of that site are matched.
			string selectStr = "SELECT * FROM COM_ShippingOption WHERE ShippingOptionName = '" + shippingOptionName.Replace("'", "''") + "'";
			object[,] parameters = null;
			SiteInfo si = SiteInfoProvider.GetSiteInfo(siteName);
			if (si != null)
			{
				selectStr += " AND ShippingOptionSiteID = @SiteID";
				parameters = new object[,] { { "@SiteID", si.SiteID, null } };
			}
			DataSet ds = SqlHelperClass.ExecuteQuery(selectStr, parameters, QueryTypeEnum.Text);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				return new ShippingOptionInfo(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}


		/// <summary>
		/// Updates record in database.
		/// </summary>
		/// <param name="shippingOption">Shipping option object.</param>
		public void SetShippingOptionInfo(object shippingOption)
		{
			if (shippingOption == null)
			{
				return;
			}
			ShippingOptionInfo info = (ShippingOptionInfo)shippingOption;
			string statement = null;

			// There are 6 rows, 5 columns plus the ShippingOptionID key, named in column 0 with
			// the value in column 1.
			object[,] parameters = new object[6, 3];
			parameters[0, 0] = "@ShippingOptionName";
			parameters[0, 1] = info.ShippingOptionName;
			parameters[1, 0] = "@ShippingOptionDisplayName";
			parameters[1, 1] = info.ShippingOptionDisplayName;
			parameters[2, 0] = "@ShippingOptionCharge";
			parameters[2, 1] = info.ShippingOptionCharge;
			parameters[3, 0] = "@ShippingOptionEnabled";
			parameters[3, 1] = info.ShippingOptionEnabled;
			parameters[4, 0] = "@ShippingOptionSiteID";
			parameters[4, 1] = info.ShippingOptionSiteID;
			parameters[5, 0] = "@ShippingOptionID";
			parameters[5, 1] = info.ShippingOptionID;
			
			// A positive ID means update; otherwise insert and read back the new ID.
			if (info.ShippingOptionID > 0)
			{
				statement = "UPDATE COM_ShippingOption SET " +
					" [ShippingOptionName] = @ShippingOptionName," +
					" [ShippingOptionDisplayName] = @ShippingOptionDisplayName," + 
					" [ShippingOptionCharge] = @ShippingOptionCharge," +
					" [ShippingOptionEnabled] = @ShippingOptionEnabled," +
					" [ShippingOptionSiteID] = @ShippingOptionSiteID" + 
					" WHERE [ShippingOptionID] = @ShippingOptionID";
			}
			else
			{
				statement = "INSERT INTO COM_ShippingOption (" +
					" [ShippingOptionName]," +
					" [ShippingOptionDisplayName]," +
					" [ShippingOptionCharge]," +
					" [ShippingOptionEnabled]," +
                    " [ShippingOptionSiteID]" +
					" ) VALUES (" +
					"  @ShippingOptionName," +
					" @ShippingOptionDisplayName," +
					" @ShippingOptionCharge," +
					" @ShippingOptionEnabled," + 
					" @ShippingOptionSiteID); " +
					"SELECT SCOPE_IDENTITY() AS [ShippingOptionID]";
			}

			DataSet ds = SqlHelperClass.ExecuteQuery(statement, parameters, QueryTypeEnum.Text);

			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				int newShippingOptionId = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["ShippingOptionID"], 0);
				info.ShippingOptionID = newShippingOptionId;
			}
		}
		
		/// <summary>
		/// Deletes object using appropriate provider.
		/// </summary>
		/// <param name="shippingOption">Shipping option object.</param>
		public void DeleteShippingOptionInfo(object shippingOption)
		{
			ShippingOptionInfoProvider.DeleteShippingOptionInfo((ShippingOptionInfo)shippingOption);
		}
		
		/// <summary>
		/// Deletes object using appropriate provider.
		/// </summary>
		/// <param name="shippingOptionId">Shipping option ID.</param>
		public void DeleteShippingOptionInfo(int shippingOptionId)
		{
			string deleteStr = "DELETE FROM COM_ShippingOption WHERE ShippingOptionID = " + shippingOptionId;
			SqlHelperClass.ExecuteQuery(deleteStr, null, QueryTypeEnum.Text);
		}

		/// <summary>
		/// Checks if there are any dependencies on current shipping option. 
		/// If there are some, returns true.
		/// </summary>
		/// <param name="shippingOptionID">Shipping option ID.</param>
		/// <returns>If there are any dependencies, returns true.</returns>
		public bool CheckDependencies(int shippingOptionID)
		{
			// Always reports no dependencies, so a delete is never blocked by this check.
			return false;
		}    


		/// <summary>
		/// Returns shipping options query
		/// </summary>
		public DataSet GetShippingOptions()
		{
			return GetShippingOptions((string)null, (string)null);
		}


		/// <summary>
		/// Returns shipping options query
		/// </summary>
		public DataSet GetShippingOptions(string where, string orderBy)
		{
			string selectStr = "SELECT * FROM COM_ShippingOption";

			if ((where != null) && (where != ""))
			{
				selectStr += " WHERE " + where;
			}
			if ((orderBy != null) && (orderBy != ""))
			{
				selectStr += " ORDER BY " + orderBy;
			}

			return SqlHelperClass.ExecuteQuery(selectStr, null, QueryTypeEnum.Text);
		}

		/// <summary>
		/// Returns shipping options query
		/// </summary>
		public DataSet GetShippingOptions(string where, string orderBy, int topN, string columns)
		{
			return ShippingOptionInfoProvider.GetShippingOptions(where, orderBy, topN, columns);
		}

		/// <summary>
		/// Returns all shipping options of the specified site, filtered by the specified status.
		/// </summary>
		/// <param name="siteId">Site id</param>
		/// <param name="status">Specifies if enabled or disabled shipping options are returned</param>
		public DataSet GetAllShippingsForSite(int siteId, object status)
		{
			// Create select where condition
			string where = "ShippingOptionSiteID = " + siteId;

			// StatusEnum values other than these two cases add no filter, so all options of the
			// site are returned. A status that is not a StatusEnum throws on the cast.
			switch ( (StatusEnum)status ) 
			{
				case StatusEnum.OnlyEnabled:
						where += " AND ShippingOptionEnabled = 1";
						break;
				case StatusEnum.OnlyDisabled:
						where += " AND ShippingOptionEnabled = 0";
						break;
			}

			// return shippings
			return GetShippingOptions(where, "ShippingOptionDisplayName");
		}

		/// <summary>
		/// Returns DataSet with shipping options for specified cart based on status enum
		/// </summary>
		/// <param name="cart">Cart</param>
		/// <param name="status">Shows if shipping option is enabled</param>
		public DataSet GetShippingOptions(object cart, object status)
		{
			// This goes to the built-in provider's site query, not to GetAllShippingsForSite in
			// this class.
			return ShippingOptionInfoProvider.GetAllShippingsForSite(((ShoppingCartInfo)cart).ShoppingCartSiteID, (StatusEnum)status);
		}

		/// <summary>
		/// Calculates shipping coses of the specified shopping cart object.
		/// </summary>
		/// <param name="cartObj">ShoppingCartInfo object</param>
		/// <param name="siteName">Current site</param>
		public double CalculateShipping(object cartObj, string siteName)
		{
			// get cart object
			ShoppingCartInfo cart = (ShoppingCartInfo)cartObj;

			// get settings of the current site
			SiteInfo si = SiteInfoProvider.GetSiteInfo(siteName);
			// An unknown site is an error here, while a missing shipping option below only gives a
			// charge of 0.
			if (si == null)
			{
				throw new Exception("[SampleShippingInfoProvider.CalculateShipping]: Site name '" + siteName + "' not found.");
			}

			// get shipping option object
            ShippingOptionInfo soi = ShippingOptionInfoProvider.GetShippingOptionInfo(cart.ShoppingCartShippingOptionID);
			if (soi != null)
			{
                // The built-in ApplyShippingFreeLimit is called, not the method in this class, and
                // the cart total in the default currency is compared with the limit.
                return ShippingOptionInfoProvider.ApplyShippingFreeLimit(soi.ShippingOptionCharge, cart.TotalItemsPriceDefaultCurrency, si.SiteStoreShippingFreeLimit);
			}
			return 0;
		}

		/// <summary>
		/// Applies free shipping limits to a specific shipping charge.
		/// </summary>
		/// <param name="shipping">Shipping charge</param>
		/// <param name="totalPrice">Total price</param>
		/// <param name="siteStoreFreeLimit">Site store free limit</param>
		public double ApplyShippingFreeLimit(double shipping, double totalPrice, double siteStoreFreeLimit)
		{
			// A limit of zero or more enables free shipping. For example, with a limit of 100, a
			// total of 99.99 pays the charge and a total of 100 pays 0. A limit of 0 makes every
			// order free.
			if (siteStoreFreeLimit >= 0)
			{
				double charge = 0;
				if (totalPrice < siteStoreFreeLimit)
				{
					charge = shipping;
				}
				return charge;
			}
			else
			{
				// No free limit is set, the charge is not free
				return shipping;
			}
		}

		#endregion
	}
}
