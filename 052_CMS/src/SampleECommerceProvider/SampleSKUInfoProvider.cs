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
	/// SKU info data provider class
	/// </summary>
	public class SampleSKUInfoProvider : ISKUInfoProvider
	{
		#region "Methods"

		/// <summary>
		/// Returns SKU info data
		/// </summary>
		/// <param name="sKUId">SKU ID</param>        
		public object GetSKUInfo(int sKUId)
		{
			// Only the first row is used; with no match the method returns null instead of
			// throwing.
			string selectStr = "SELECT * FROM COM_SKU WHERE SKUID = " + sKUId;
			DataSet ds = SqlHelperClass.ExecuteQuery(selectStr, null, QueryTypeEnum.Text);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				return new SKUInfo(ds.Tables[0].Rows[0]);
			}
			else
			{
				return null;
			}
		}


        /// <summary>
        /// Returns SKU info data
        /// </summary>
        /// <param name="sKUGuid">SKU GUID</param>        
        public object GetSKUInfo(Guid sKUGuid)
        {
            // The GUID is written in its standard hyphenated form inside quotes, so the SQL
            // compares it as text converted to uniqueidentifier.
            string selectStr = "SELECT * FROM COM_SKU WHERE SKUGUID = '" + sKUGuid + "'";
            DataSet ds = SqlHelperClass.ExecuteQuery(selectStr, null, QueryTypeEnum.Text);
            // An empty result gives null, so callers must check before using the returned object.
            if (!DataHelper.DataSourceIsEmpty(ds))
            {
                return new SKUInfo(ds.Tables[0].Rows[0]);
            }
            else
            {
                return null;
            }
        }
       

		/// <summary>
		/// Updates record in database
		/// </summary>
		/// <param name="sKU">SKU object</param>
		public void SetSKUInfo(object sKU)
		{
			// A null argument is ignored and nothing is written.
			if (sKU == null)
			{
				return;
			}
			SKUInfo info = (SKUInfo)sKU;
			string statement = null;

			// Each row holds a parameter name in column 0 and its value in column 1; column 2 is
			// left empty. There are 18 rows, 17 columns plus the SKUID key, so adding a column
			// means growing the array and both statements.
			object[,] parameters = new object[18, 3];
            parameters[0, 0] = "@SKUNumber";
            parameters[0, 1] = info.SKUNumber;
            parameters[1, 0] = "@SKUName";
			parameters[1, 1] = info.SKUName;
            parameters[2, 0] = "@SKUDescription";
			parameters[2, 1] = info.SKUDescription;
            parameters[3, 0] = "@SKUPrice";
			parameters[3, 1] = info.SKUPrice;
            parameters[4, 0] = "@SKUEnabled";
			parameters[4, 1] = info.SKUEnabled;
            parameters[5, 0] = "@SKUDepartmentID";
            // Foreign keys of zero or less are stored as NULL, so a new product with no
            // department, manufacturer, statuses or supplier does not point at a missing row.
            if (info.SKUDepartmentID > 0)
            {
                parameters[5, 1] = info.SKUDepartmentID;
            }
            else
            {
                parameters[5, 1] = System.DBNull.Value;
            }
            parameters[6, 0] = "@SKUManufacturerID";
            if (info.SKUManufacturerID > 0)
            {
                parameters[6, 1] = info.SKUManufacturerID;
            }
            else
            {
                parameters[6, 1] = System.DBNull.Value;
            }
            parameters[7, 0] = "@SKUInternalStatusID";
            if (info.SKUInternalStatusID > 0)
            {
                parameters[7, 1] = info.SKUInternalStatusID;
            }
            else
            {
                parameters[7, 1] = System.DBNull.Value;
            }
            parameters[8, 0] = "@SKUPublicStatusID";
            if (info.SKUPublicStatusID > 0)
            {
                parameters[8, 1] = info.SKUPublicStatusID;
            }
            else
            {
                parameters[8, 1] = System.DBNull.Value;
            }
            parameters[9, 0] = "@SKUSupplierID";
            if (info.SKUSupplierID > 0)
            {
                parameters[9, 1] = info.SKUSupplierID;
            }
            else
            {
                parameters[9, 1] = System.DBNull.Value;
            }
			parameters[10, 0] = "@SKUAvailableInDays";
			parameters[10, 1] = info.SKUAvailableInDays;
			parameters[11, 0] = "@SKUGUID";
			parameters[11, 1] = info.SKUGUID;
            parameters[12, 0] = "@SKUImagePath";
            parameters[12, 1] = info.SKUImagePath;
            parameters[13, 0] = "@SKUWeight";
            parameters[13, 1] = info.SKUWeight;
            parameters[14, 0] = "@SKUWidth";
            parameters[14, 1] = info.SKUWidth;
            parameters[15, 0] = "@SKUDepth";
            parameters[15, 1] = info.SKUDepth;
            parameters[16, 0] = "@SKUHeight";
            parameters[16, 1] = info.SKUHeight;
			
			// SKUID is always passed, but the INSERT statement does not reference it; it only
			// matters for the UPDATE.
			parameters[17, 0] = "@SKUID";
			parameters[17, 1] = info.SKUID;
			// A positive ID means the row already exists and is updated; zero or a negative value
			// means a new row is inserted.
			if (info.SKUID > 0)
			{
                statement = "UPDATE COM_SKU SET " +
					" [SKUNumber] = @SKUNumber," +
					" [SKUName] = @SKUName," +
					" [SKUDescription] = @SKUDescription," +
					" [SKUPrice] = @SKUPrice," +
					" [SKUEnabled] = @SKUEnabled," +
					" [SKUDepartmentID] = @SKUDepartmentID," +
					" [SKUManufacturerID] = @SKUManufacturerID," +
					" [SKUInternalStatusID] = @SKUInternalStatusID," +
					" [SKUPublicStatusID] = @SKUPublicStatusID," +
					" [SKUSupplierID] = @SKUSupplierID," +
					" [SKUAvailableInDays] = @SKUAvailableInDays," +
					" [SKUGUID] = @SKUGUID," +
					" [SKUImagePath] = @SKUImagePath," + 
					" [SKUWeight] = @SKUWeight," +
					" [SKUWidth] = @SKUWidth," +
					" [SKUDepth] = @SKUDepth," +
					" [SKUHeight] = @SKUHeight" +
					" WHERE [SKUID] = @SKUID";
			}
			else
			{
				// SCOPE_IDENTITY returns the identity created by this INSERT in this scope, so the
				// new ID is read back in the same round trip.
				statement = "INSERT INTO COM_SKU (" +
					" [SKUNumber]," +
					" [SKUName]," +
					" [SKUDescription]," +
					" [SKUPrice]," +
					" [SKUEnabled]," +
					" [SKUDepartmentID]," +
					" [SKUManufacturerID]," +
					" [SKUInternalStatusID]," +
					" [SKUPublicStatusID]," +
					" [SKUSupplierID]," +
					" [SKUAvailableInDays]," +
					" [SKUGUID]," +
                    " [SKUImagePath]," +
					" [SKUWeight]," +
					" [SKUWidth]," +
					" [SKUDepth]," +
					" [SKUHeight]" +
					" ) VALUES (" +
					"  @SKUNumber," +
					" @SKUName," +
					" @SKUDescription," +
					" @SKUPrice," +
					" @SKUEnabled," +
					" @SKUDepartmentID," +
					" @SKUManufacturerID," +
					" @SKUInternalStatusID," +
					" @SKUPublicStatusID," +
					" @SKUSupplierID," +
					" @SKUAvailableInDays," +
					" @SKUGUID," +
                    " @SKUImagePath," +
					" @SKUWeight," +
					" @SKUWidth," +
					" @SKUDepth," +
					" @SKUHeight); " + 
					"SELECT SCOPE_IDENTITY() AS [SKUID]";
			}

			DataSet ds = SqlHelperClass.ExecuteQuery(statement, parameters, QueryTypeEnum.Text);

			// Only the INSERT returns a row, so after an UPDATE this block is skipped and SKUID
			// keeps its value.
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				// If the value cannot be read as an integer, the object's ID is set to 0.
				int newSKUID = ValidationHelper.GetInteger(ds.Tables[0].Rows[0]["SKUID"], 0);
				info.SKUID = newSKUID;
			}
		}

		
		/// <summary>
		/// Deletes object using appropriate provider.
		/// </summary>
		/// <param name="sKU">SKU object</param>
		public void DeleteSKUInfo(object sKU)
		{
			// Deleting by object is handed to the built-in provider, while deleting by ID runs its
			// own SQL below.
			SKUInfoProvider.DeleteSKUInfo((SKUInfo)sKU);
		}
		

		/// <summary>
		/// Deletes object using appropriate provider.
		/// </summary>
		/// <param name="sKUId">SKU id</param>
		public void DeleteSKUInfo(int sKUId)
		{
			string deleteStr = "DELETE FROM COM_SKU WHERE SKUID = " + sKUId;
			SqlHelperClass.ExecuteQuery(deleteStr, null, QueryTypeEnum.Text);
		}

		/// <summary>
		/// Checks if there are any dependencies on current SKU. 
		/// If there are some, returns true.
		/// </summary>
		/// <param name="sKUId">SKU id</param>
		/// <returns>If there are any dependencies, returns true.</returns>
		public bool CheckDependencies(int sKUId)
		{
			// Always reports no dependencies, so a delete is never blocked by this check.
			return false;
		}    

		/// <summary>
		/// Returns SKUs query
		/// </summary>
		public DataSet GetSKUs()
		{
			return GetSKUs(null, null);
		}


		/// <summary>
		/// Returns SKUs query
		/// </summary>
		public DataSet GetSKUs(string where, string orderBy)
		{
			string selectStr = "SELECT * FROM COM_SKU";

			// The where and orderBy strings are appended to the SQL as they are, so callers must
			// give valid SQL fragments.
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
		/// Returns SKUs query
		/// </summary>
		public DataSet GetSKUs(string where, string orderBy, int topN, string columns)
		{
			// The placeholders are filled only when a value is given and are removed afterwards.
			// For example, topN 5 with columns "SKUID, SKUName" gives "SELECT TOP 5 SKUID, SKUName
			// FROM COM_SKU".
			string selectStr = "SELECT ##TOPN## ##COLUMNS## FROM COM_SKU";

			if (!string.IsNullOrEmpty(where))
			{
				selectStr += " WHERE " + where;
			}
			if (!string.IsNullOrEmpty(orderBy))
			{
				selectStr += " ORDER BY " + orderBy;
			}
			if (topN > 0)
			{
				selectStr = selectStr.Replace("##TOPN##", "TOP " + topN);
			}
			if (!string.IsNullOrEmpty(columns))
			{
				// If columns is empty, the placeholder is removed and the SQL has no column list,
				// so columns should be given whenever this overload is used.
				selectStr = selectStr.Replace("##COLUMNS##", columns);
			}
			
			// Clear rest
			selectStr = selectStr.Replace("##TOPN##", "");
			selectStr = selectStr.Replace("##COLUMNS##", "");

			return SqlHelperClass.ExecuteQuery(selectStr, null, QueryTypeEnum.Text);
		}

        /// <summary>
		/// Returns SKUs query
		/// </summary>
        public DataSet GetSKUs(bool products, bool productOptins, string where, string orderBy)
        {
            return SKUInfoProvider.GetSKUs(products, productOptins, where, orderBy);
        }

		/// <summary>
		/// Returns SKUs with all neccessary settings
		/// </summary>
		public DataSet GetSKUList(string where, string orderBy)
		{
			// LEFT JOIN keeps products that have no public or internal status; the status display
			// names are NULL for them.
			string selectStr = "SELECT COM_SKU.*, COM_PublicStatus.PublicStatusDisplayName, COM_InternalStatus.InternalStatusDisplayName " + 
				"FROM COM_SKU LEFT JOIN COM_PublicStatus ON COM_SKU.SKUPublicStatusID = COM_PublicStatus.PublicStatusID" + 
				" LEFT JOIN COM_InternalStatus ON COM_SKU.SKUInternalStatusID = COM_InternalStatus.InternalStatusID";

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
		/// Returns SKUs with all neccessary settings
		/// </summary>
		public DataSet GetSKUList(string where, string orderBy, string columns)
		{
			// The columns and topN arguments are ignored; the full list from the two-argument
			// overload is returned.
			return GetSKUList(where, orderBy);
		}

		/// <summary>
		/// Returns SKUs with all neccessary settings
		/// </summary>
		public DataSet GetSKUList(string where, string orderBy, string columns, int topN)
		{
			return GetSKUList(where, orderBy);
		}

		// Wishlist methods
		/// <summary>
		/// Adds a product SKU to user's wishlist
		/// </summary>
		/// <param name="skuId">SKU id</param>
		/// <param name="userId">User id</param>
		public void AddSKUToWishlist(int userId, int skuId, int siteId)
        {

        }

		/// <summary>
		/// Removes a product SKU to user's wishlist
		/// </summary>
		/// <param name="skuId">SKU id</param>
		/// <param name="userId">User id</param>
		public void RemoveSKUFromWishlist(int userId, int skuId, int siteId)
        {

        }

		/// <summary>
		/// Checks if the specified product SKU is in user's wishlist
		/// </summary>
		/// <param name="skuId">SKU id</param>
		/// <param name="userId">User id</param>
		public bool IsSKUInWishlist(int userId, int skuId, int siteId)
        {
			// Wishlists are not stored by this provider: add and remove do nothing, this check
			// always returns false, and GetWishlist returns null.
			return false;
        }

		/// <summary>
		/// Returns a table with information about user's wishlist
		/// </summary>
		/// <param name="userId">User id</param>
		public DataSet GetWishlist(int userId, int siteId)
        {
			return null;
        }

		#endregion
        #region "Option categories"

        /// <summary>
        /// Returns dataset of SKU items of specified product option category.
        /// </summary>
        /// <param name="categoryId">Category ID</param>
        /// <param name="where">Where condition</param>
        public DataSet GetOptionCategorySKUs(int categoryId, string where, string orderBy, int topN, string columns)
        {
            return SKUInfoProvider.GetOptionCategorySKUs(categoryId, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Returns dataset of SKU items of specified product option category.
        /// </summary>
        /// <param name="categoryId">Category ID</param>
        /// <param name="where">Where condition</param>
        public DataSet GetOptionCategorySKUs(int categoryId, string where)
        {
            return SKUInfoProvider.GetOptionCategorySKUs(categoryId, where);
        }


        /// <summary>
        /// Moves product option up in order
        /// </summary>
        /// <param name="skuId">SKU id</param>
        public void MoveSKUOptionUp(int skuId)
        {
            SKUInfoProvider.MoveSKUOptionUp(skuId);
        }


        /// <summary>
        /// Moves product option down in order
        /// </summary>
        /// <param name="skuId">SKU id</param>
        public void MoveSKUOptionDown(int skuId)
        {
            SKUInfoProvider.MoveSKUOptionDown(skuId);
        }
        #endregion
        #region "Products"

        /// <summary>
        /// Returns dataset of SKU items with most sales.
        /// </summary>
        public DataSet GetTopNProductsBySales(int topN, int siteId, string where)
        {
            return SKUInfoProvider.GetTopNProductsBySales(topN, siteId, where);
        }


        /// <summary>
        /// Returns product URL specified by its GUID
        /// </summary>
        /// <param name="skuGuid">SKU GUID</param>
        /// <param name="skuName">SKU name</param>
        public string GetSKUUrl(Guid skuGuid, string skuName)
        {
            return SKUInfoProvider.GetSKUUrl(skuGuid, skuName);
        }


        /// <summary>
        /// Returns product URL specified by its GUID
        /// </summary>
        /// <param name="skuGuid">SKU GUID</param>
        /// <param name="skuName">SKU name</param>
        /// <param name="siteName">SKU site name</param>
        public string GetSKUUrl(Guid skuGuid, string skuName, string siteName)
        {
            return SKUInfoProvider.GetSKUUrl(skuGuid, skuName, siteName);
        }
        #endregion
}
}
