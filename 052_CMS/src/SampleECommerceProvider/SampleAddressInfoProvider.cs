using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.CMSEcommerce;
using CMS.Ecommerce;
using CMS.IECommerce;
using CMS.SiteProvider;
using CMS.IDataConnectionLibrary;


namespace CMS.SampleECommerceProvider
{
	/// <summary>
	/// Address info data provider class
	/// </summary>
	public class SampleAddressInfoProvider : IAddressInfoProvider
	{
		#region "Methods"

		/// <summary>
		/// Returns Address info data
		/// </summary>
		/// <param name="addressId">Address ID</param>        
		public object GetAddressInfo(int addressId)
		{
			// Only the first matching row becomes an AddressInfo; with no match the method returns
			// null.
			string selectStr = "SELECT * FROM COM_Address WHERE AddressID = " + addressId;
			DataSet ds = SqlHelperClass.ExecuteQuery(selectStr, null, QueryTypeEnum.Text);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				return new AddressInfo(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		public object GetAddressInfo(string addressName)
		{
			// Single quotes are doubled so the name stays inside the SQL string literal. A null
			// name throws here.
			string selectStr = "SELECT * FROM COM_Address WHERE AddressName = '" + addressName.Replace("'", "''") + "'";
			DataSet ds = SqlHelperClass.ExecuteQuery(selectStr, null, QueryTypeEnum.Text);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				return new AddressInfo(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Updates record in database
		/// </summary>
		/// <param name="address">Address object</param>
		public void SetAddressInfo(object address)
		{
			if (address == null)
			{
				return;
			}
			AddressInfo info = (AddressInfo)address;
			string statement = null;

			// There are 14 rows, 13 columns plus the AddressID key, named in column 0 with the
			// value in column 1.
			object[,] parameters = new object[14, 3];
			parameters[0, 0] = "@AddressName";
			parameters[0, 1] = info.AddressName;
			parameters[1, 0] = "@AddressLine1";
			parameters[1, 1] = info.AddressLine1;
			parameters[2, 0] = "@AddressLine2";
			parameters[2, 1] = info.AddressLine2;
			parameters[3, 0] = "@AddressCity";
			parameters[3, 1] = info.AddressCity;
			parameters[4, 0] = "@AddressZip";
			parameters[4, 1] = info.AddressZip;
			parameters[5, 0] = "@AddressPhone";
			parameters[5, 1] = info.AddressPhone;
			parameters[6, 0] = "@AddressCustomerID";
			parameters[6, 1] = info.AddressCustomerID;
			parameters[7, 0] = "@AddressCountryID";
			parameters[7, 1] = info.AddressCountryID;
			parameters[8, 0] = "@AddressStateID";
			// A state ID of zero is stored as NULL for countries without states; unlike the SKU
			// keys, negative values are written as they are.
			if (info.AddressStateID != 0)
			{
				parameters[8, 1] = info.AddressStateID;
			}
			else
			{
				parameters[8, 1] = System.DBNull.Value;
			}
			parameters[9, 0] = "@AddressIsBilling";
			parameters[9, 1] = info.AddressIsBilling;
			parameters[10, 0] = "@AddressEnabled";
			parameters[10, 1] = info.AddressEnabled;
			parameters[11, 0] = "@AddressPersonalName";
			parameters[11, 1] = info.AddressPersonalName;
			parameters[12, 0] = "@AddressIsShipping";
			parameters[12, 1] = info.AddressIsShipping;
			
			parameters[13, 0] = "@AddressID";
			parameters[13, 1] = info.AddressID;
			// A positive AddressID means update; otherwise insert and read the new ID from
			// SCOPE_IDENTITY.
			if (info.AddressID > 0)
			{
				statement = "UPDATE COM_Address SET " +
					" [AddressName] = @AddressName," +
					" [AddressLine1] = @AddressLine1," +
					" [AddressLine2] = @AddressLine2," +
					" [AddressCity] = @AddressCity," +
					" [AddressZip] = @AddressZip," +
					" [AddressPhone] = @AddressPhone," +
					" [AddressCustomerID] = @AddressCustomerID," +
					" [AddressCountryID] = @AddressCountryID," +
					" [AddressStateID] = @AddressStateID," +
					" [AddressIsBilling] = @AddressIsBilling," +
					" [AddressEnabled] = @AddressEnabled," +
					" [AddressPersonalName] = @AddressPersonalName," +
					" [AddressIsShipping] = @AddressIsShipping" +
					" WHERE [AddressID] = @AddressID";
			}
			else
			{
				statement = "INSERT INTO COM_Address (" +
					" [AddressName]," +
					" [AddressLine1]," +
					" [AddressLine2]," +
					" [AddressCity]," +
					" [AddressZip]," +
					" [AddressPhone]," +
					" [AddressCustomerID]," +
					" [AddressCountryID]," +
					" [AddressStateID]," +
					" [AddressIsBilling]," +
					" [AddressEnabled]," +
					" [AddressPersonalName]," +
					" [AddressIsShipping]" +
					" ) VALUES (" +
					"  @AddressName," +
					" @AddressLine1," +
					" @AddressLine2," +
					" @AddressCity," +
					" @AddressZip," +
					" @AddressPhone," +
					" @AddressCustomerID," +
					" @AddressCountryID," +
					" @AddressStateID," +
					" @AddressIsBilling," +
					" @AddressEnabled," +
					" @AddressPersonalName," +
					" @AddressIsShipping); " + 
					"SELECT SCOPE_IDENTITY() AS [AddressID]";
			}

			DataSet ds = SqlHelperClass.ExecuteQuery(statement, parameters, QueryTypeEnum.Text);

			// Only the INSERT returns a row, so after an UPDATE this block is skipped and the ID
			// is unchanged.
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				int newAddressID = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["AddressID"], 0);
				info.AddressID = newAddressID;
			}
		}

		
		/// <summary>
		/// Deletes object using appropriate provider.
		/// </summary>
		/// <param name="address">Address object</param>
		public void DeleteAddressInfo(object address)
		{
			AddressInfoProvider.DeleteAddressInfo((AddressInfo)address);
		}
		

		/// <summary>
		/// Deletes object using appropriate provider.
		/// </summary>
		/// <param name="addressId">Address id</param>
		public void DeleteAddressInfo(int addressId)
		{
			string deleteStr = "DELETE FROM COM_Address WHERE AddressID = " + addressId;
			SqlHelperClass.ExecuteQuery(deleteStr, null, QueryTypeEnum.Text);
		}


		/// <summary>
		/// Returns address of specified customer
		/// </summary>
		/// <param name="CustomerId">Customer ID</param>
		/// <param name="showBilling">Select even billing addresses</param>
		/// <param name="showShipping">Select even shipping addresses</param>
		/// <param name="onlyEnabled">Select only enabled addresses</param> 
		public DataSet GetAddressesForCustomer(int CustomerId, bool showBilling, bool showShipping,
			bool onlyEnabled)
		{
			// When both billing and shipping are requested, or neither, no type filter is added.
			// For example, (true, false) adds only AddressIsBilling=1.
			string where = "AddressCustomerID=" + CustomerId;
			// Only enabled
			if (onlyEnabled)
			{
				where += " AND AddressEnabled=1";
			}
			// Billing/shipping trim
			if (!(showBilling && showShipping))
			{
				// Only billing
				if (showBilling)
				{
					where += " AND AddressIsBilling=1";
				}
				// Only shipping
				if (showShipping)
				{
					where += " AND AddressIsShipping=1";
				}
			}
			string selectString = "SELECT * FROM COM_Address WHERE " + where;
			DataSet ds = SqlHelperClass.ExecuteQuery(selectString, null, QueryTypeEnum.Text);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				return ds;
			}
			// Returns null instead of an empty DataSet when the customer has no matching
			// addresses.
			return null;
		}


		/// <summary>
		/// Returns address of specified customer
		/// </summary>
		/// <param name="CustomerId">Customer ID</param>
		/// <param name="showBilling">Select even billing addresses</param>
		/// <param name="showShipping">Select even shipping addresses</param>
		/// <param name="showCompany">Select even company addresses (ex. shipping addresses)</param>
		/// <param name="onlyEnabled">Select only enabled addresses</param>
		public DataSet GetAddressesForCustomer(int CustomerId, bool showBilling, bool showShipping,
			bool showCompany, bool onlyEnabled)
		{
			string where = "AddressCustomerID=" + CustomerId;
			// Only enabled
			if (onlyEnabled)
			{
				where += " AND AddressEnabled=1";
			}
			// Billing/shipping trim
			if (!(showBilling && showShipping))
			{
				// Only billing
				if (showBilling)
				{
					where += " AND AddressIsBilling=1";
				}
				// Only shipping
				if (showShipping)
				{
					where += " AND AddressIsShipping=1";
				}
				// Shipping/company trim
				if (showCompany)
				{
					where += " AND AddressIsCompany=1";
				}
			}
			string selectString = "SELECT * FROM COM_Address WHERE " + where;
			DataSet ds = SqlHelperClass.ExecuteQuery(selectString, null, QueryTypeEnum.Text);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				return ds;
			}
			return null;
		}


		/// <summary>
		/// Returns address name which consists of:
		/// personalname, line1, line2, city
		/// </summary>
		/// <param name="addressInfoObj">Address info object</param>
		public string GetAddressName(object addressInfoObj)
		{
			// The cast comes before the null check; a null argument still gives an empty string,
			// but an object of another type throws here.
			AddressInfo addr = (AddressInfo)addressInfoObj;
			string addrName = "";
			if (addressInfoObj != null)
			{
				// Example: "Jo, Main St 1, Springfield" when Line2 is empty. A null line differs
				// from "" and is appended as ", ".
				addrName += addr.AddressPersonalName;
				// Line1
				if (addr.AddressLine1 != "")
				{
					addrName += ", " + addr.AddressLine1;
				}
				// Line2
				if (addr.AddressLine2 != "")
				{
					addrName += ", " + addr.AddressLine2;
				}
				// City
				addrName += ", " + addr.AddressCity;
			}
			return addrName;
		}


		/// <summary>
		/// Returns Address query
		/// </summary>
		public DataSet GetAddresses(string where, string orderBy)
		{
			string selectStr = "SELECT * FROM COM_Address";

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
		/// Unlike the two-argument overload, this one is handed to the built-in provider.
		/// </summary>
		public DataSet GetAddresses(string where, string orderBy, int topN, string columns)
		{
			return AddressInfoProvider.GetAddresses(where, orderBy, topN, columns);
		}

		/// <summary>
		/// Checks if there are any dependencies on current address. 
		/// If there are some, returns true.
		/// </summary>
		/// <param name="addressId">Address id</param>
		/// <returns>If there are any dependencies, returns true.</returns>
		public bool CheckDependencies(int addressId)
		{
			return AddressInfoProvider.CheckDependencies(addressId);
		}

		#endregion
	}
}
