using System;
using System.Data;

using CMS.Ecommerce;
using CMS.GlobalHelper;
using CMS.DataEngine;
using CMS.SettingsProvider;

namespace CMS.CMSEcommerce
{
    /// <summary>
    /// Class providing DiscountLevelInfo management.
    /// </summary>
	public static class DiscountLevelInfoProvider
	{
		#region "Private fields"

		private static ProviderIntDictionary discLevelsById = null;
		private static ProviderStringDictionary discLevelsByName = null;
		
		private static object tableLock = new object();

		#endregion


		#region "Private methods"

		/// <summary>
        /// Loads the discount level data into the hashtables.
        /// </summary>
		private static void LoadDiscLevels()
		{
			// Double-checked load: the first test avoids taking the lock on every call, and the
			// repeat inside the lock stops a second thread from reloading after the first has
			// finished.
			if (SettingsHelper.LoadTables(discLevelsById, discLevelsByName))
			{
				lock (tableLock)
				{
					// Check that data is still valid
					if (SettingsHelper.LoadTables(discLevelsById, discLevelsByName))
					{
						ProviderIntDictionary tempAll = new ProviderIntDictionary("ecommerce.discountlevel", "DiscountLevelID");
						ProviderStringDictionary tempByName = new ProviderStringDictionary("ecommerce.discountlevel", "DiscountLevelName");

						// Update the cache  
						if (SettingsHelper.LoadHashTables("ecommerce.discountlevel", LoadHashtableEnum.BySiteName) != LoadHashtableEnum.None)
						{
							// Get the data
							DataSet ds = GetAllDiscountLevelInfo();
							if (!DataHelper.DataSourceIsEmpty(ds))
							{
								foreach (DataRow dr in ds.Tables[0].Rows)
								{
									DiscountLevelInfo discLevel = new DiscountLevelInfo(dr);
									tempAll[discLevel.DiscountLevelID] = discLevel;
									tempByName[discLevel.DiscountLevelName] = discLevel;
								}
							}
						}

						// Both dictionaries are built in temporaries and assigned only at the end,
						// so readers never see a partly filled table.
						discLevelsById = tempAll;
						discLevelsByName = tempByName;
					}
				}
			}
		}

		#endregion


		#region "Public methods"

		/// <summary>
        /// Returns a typed data row with information about the discount level object (from a hashtable or database).
		/// </summary>
		/// <param name="discountLevelId">DiscountLevel ID</param>
        public static DiscountLevelInfo GetDiscountLevelInfo(int discountLevelId)
		{
			// IDs of zero or below are never stored, so they return null without touching the
			// cache or database.
			if (discountLevelId <= 0)
			{
				return null;
			}

            // Try to get the object from a hashtable
		    LoadDiscLevels();

			DiscountLevelInfo discLevelObj = null;

            // Load object from hashtables
            IInfoObject o = null;
			if (discLevelsById.Contains(discountLevelId, out o))
			{
                // Real object
                discLevelObj = (DiscountLevelInfo)o;
			}
            else
            {
                // Check the DB
		        discLevelObj = GetDiscountLevelInfoFromDB(discountLevelId);

                // Add to hashtables
				discLevelsById[discountLevelId] = discLevelObj;
            }

		    return discLevelObj;
		}


		/// <summary>
        /// Returns a typed data row with information about the discount level object (from a hashtable or database).
		/// </summary>
		/// <param name="discountLevelCodeName">The discount level code name.</param>
        public static DiscountLevelInfo GetDiscountLevelInfo(string discountLevelCodeName)
		{
			if (discountLevelCodeName == null)
			{
				return null;
			}

			// Try to get the object from a hashtable
			LoadDiscLevels();

			DiscountLevelInfo discLevelObj = null;

			// Load object from hashtables
			IInfoObject o = null;
			if (discLevelsByName.Contains(discountLevelCodeName, out o))
			{
				// Real object
				discLevelObj = (DiscountLevelInfo)o;
			}
			else
			{
				// Check the DB
				discLevelObj = GetDiscountLevelInfoFromDB(discountLevelCodeName);

				// Add to hashtables
				discLevelsByName[discountLevelCodeName] = discLevelObj;
			}
			return discLevelObj;
		}


        /// <summary>
        /// Returns the discount level from the request stock or database.
        /// </summary>
        /// <param name="discountLevelId">The discount level id.</param>
        private static DiscountLevelInfo GetDiscountLevelInfoFromDB(int discountLevelId)
		{
            // Key of the per-request store; SetDiscountLevelInfo and DeleteDiscountLevelInfo
            // remove the same key, so the format must stay identical in all three places.
            string cameFrom = "discountlevel|" + discountLevelId;

			DiscountLevelInfo discLevelObj = (DiscountLevelInfo)RequestStockHelper.GetItem(cameFrom);
			if (discLevelObj != null)
			{
				return discLevelObj;
			}

            object[,] parameters = new object[1, 3];
			parameters[0, 0] = "@Id";
			parameters[0, 1] = discountLevelId;
			
            GeneralConnection connection = ConnectionHelper.GetConnection();
            DataSet ds = connection.ExecuteQuery("ecommerce.discountlevel.select", parameters);

			if (!DataHelper.DataSourceIsEmpty(ds))
			{
				discLevelObj = new DiscountLevelInfo(ds.Tables[0].Rows[0]);
				// Only found objects are stored per request; a missing ID queries the database
				// again on each call.
				RequestStockHelper.Add(cameFrom, discLevelObj);
			}

            return discLevelObj;
		}


		/// <summary>
		/// Returns a typed data row with information about the discount level object from a database.
		/// </summary>
		/// <param name="discountLevelCodeName">Discount level code name</param>
        public static DiscountLevelInfo GetDiscountLevelInfoFromDB(string discountLevelCodeName)
		{
			GeneralConnection connection = ConnectionHelper.GetConnection();
			DiscountLevelInfo discLevelObj = null;

			// Prepare the parameters
			object[,] parameters = new object[1, 3];
			parameters[0, 0] = "@discountLevelCodeName";
			parameters[0, 1] = discountLevelCodeName;
			
            DataSet ds = connection.ExecuteQuery("ecommerce.discountlevel.selectbycodename", parameters);
			if (!DataHelper.DataSourceIsEmpty(ds))
			{
                discLevelObj = new DiscountLevelInfo(ds.Tables[0].Rows[0]);
			}
			
		    return discLevelObj;
		}



		/// <summary>
        /// Returns complete info about all discount levels.
		/// </summary>
		public static DataSet GetAllDiscountLevelInfo()
		{
			GeneralConnection connection = ConnectionHelper.GetConnection();
            return connection.ExecuteQuery("ecommerce.discountlevel.selectall", null, null, null);
		}


		/// <summary>
        /// Returns complete info about all discount levels.
		/// </summary>
		/// <param name="whereCondition">Where condition</param>
		/// <param name="orderby">Order by expression</param>
		public static DataSet GetAllDiscountLevelInfo(string whereCondition, string orderby)
		{
			GeneralConnection connection = ConnectionHelper.GetConnection();
            return connection.ExecuteQuery("ecommerce.discountlevel.selectall", null, whereCondition, orderby);
		}


        /// <summary>
        /// Returns list of discount levels.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
        /// <param name="columns">Columns</param>
        public static DataSet GetDiscountLevels(string where, string orderBy, string columns)
        {
            return GetDiscountLevels(where, orderBy, 0, columns);
        }

        /// <summary>
        /// Returns list of discount levels.
        /// </summary>
        /// <param name="where">Where condition</param>
        /// <param name="orderBy">Order by clause</param>
		/// <param name="topN">Use only specified number of rows</param>
        /// <param name="columns">Columns</param>
        public static DataSet GetDiscountLevels(string where, string orderBy, int topN, string columns)
        {
            GeneralConnection connection = ConnectionHelper.GetConnection();
            return connection.ExecuteQuery("ecommerce.discountlevel.selectall", null, where, orderBy, topN, columns);
        }


        /// <summary>
        /// Sets (updates or inserts) specified discount level.
        /// </summary>
        /// <param name="discountLevel">DiscountLevel to set</param>
		public static void SetDiscountLevelInfo(DiscountLevelInfo discountLevel)
		{
			if (discountLevel != null)
			{
                // Load the cache
			    LoadDiscLevels();

				// Update the data
				if (discountLevel.DiscountLevelID > 0)
				{
					discountLevel.Update();
				}
				else
				{
					discountLevel.Insert();
				}

                // Clear the cache and hashtables
			    RequestStockHelper.Remove("discountlevel|" + discountLevel.DiscountLevelID);
				discLevelsById.Update(discountLevel.DiscountLevelID, discountLevel);
                discLevelsByName.Update(discountLevel.DiscountLevelName, discountLevel);
			}
			else
			{
				throw new Exception("[DiscountLevelInfoProvider.SetDiscountLevelInfo]: No DiscountLevelInfo object set.");
			}
		}


        /// <summary>
        /// Deletes specified discount level.
        /// </summary>
        /// <param name="discountLevelObj">DiscountLevel to delete</param>
		public static void DeleteDiscountLevelInfo(DiscountLevelInfo discountLevelObj)
		{
			if (discountLevelObj != null)
			{
				int discId =  discountLevelObj.DiscountLevelID;

				// Remove dependences
				object[,] parameters = new object[1, 3];
				parameters[0, 0] = "@DiscountLevelID";
				parameters[0, 1] = discId;
				GeneralConnection connection = ConnectionHelper.GetConnection();
				// Dependent records are removed before the level itself is deleted, so the delete
				// is not blocked by rows that still reference it.
				connection.ExecuteQuery("ecommerce.discountlevel.RemoveDependences", parameters);

                // Clear the cache and hashtables
			    RequestStockHelper.Remove("discountlevel|" + discId);

                // Load the cache
                LoadDiscLevels();
                
                // Delete the discount level
                discountLevelObj.Delete();
                discLevelsById.Delete(discId);
                // The name is read from the passed object, so the old name stays cached if the
                // object holds a changed name.
                discLevelsByName.Delete(discountLevelObj.DiscountLevelName);
            }
		}


		/// <summary>
        /// Deletes specified discount level.
		/// </summary>
        /// <param name="discountLevelId">DiscountLevel id</param>
        public static void DeleteDiscountLevelInfo(int discountLevelId)
		{
            // This lookup calls the provider in the CMS.Ecommerce namespace, not the
            // GetDiscountLevelInfo of this class.
            DiscountLevelInfo discountLevelObj = CMS.Ecommerce.DiscountLevelInfoProvider.GetDiscountLevelInfo(discountLevelId);
            DeleteDiscountLevelInfo(discountLevelObj);
        }


		/// <summary>
		/// Adds the discount level to given department.
		/// </summary>
		/// <param name="discountLevelId">DiscountLevel id</param>
		/// <param name="departmentId">Department id</param>
		public static void AddToDepartment(int discountLevelId, int departmentId)
		{
			DiscountLevelDepartmentInfoProvider.AddDiscountLevelToDepartment(discountLevelId, departmentId);
		}


		/// <summary>
		/// Removes the given discount from the given department.
		/// </summary>
		/// <param name="discountLevelId">DiscountLevel id</param>
		/// <param name="departmentId">Department id</param>
		public static void RemoveFromDepartment(int discountLevelId, int departmentId)
		{
            DiscountLevelDepartmentInfoProvider.RemoveDiscountLevelFromDepartment(discountLevelId, departmentId);
        }


		/// <summary>
		/// Returns all departments in which specified discount level is used.
		/// </summary>
		/// <param name="discountLevelId">DiscountLevel id</param>
		public static DataSet GetDepartments(int discountLevelId)
		{
            if (discountLevelId > 0)
            {
                object[,] parameters = new object[1, 3];
                parameters[0, 0] = "@DiscountLevelID";
                parameters[0, 1] = discountLevelId;
                GeneralConnection connection = ConnectionHelper.GetConnection();
                return connection.ExecuteQuery("ecommerce.discountlevel.selectdepartments", parameters);
            }
		    // Non-positive IDs give null rather than an empty DataSet, so callers must check for
		    // null.
		    return null;
		}


        /// <summary>
        /// Check discount level dependences
        /// </summary>
        /// <param name="discountLevelId">Discount level ID</param>
        public static bool CheckDependencies(int discountLevelId)
        {
            object[,] parameters = new object[1, 3];
            parameters[0, 0] = "@ID";
            parameters[0, 1] = discountLevelId;
            GeneralConnection connection = ConnectionHelper.GetConnection();
            DataSet ds = connection.ExecuteQuery("ecommerce.discountlevel.checkdependencies", parameters);
            // True means at least one record still uses this discount level.
            return !DataHelper.DataSourceIsEmpty(ds);
        }

        /// <summary>
		/// Removes discount levels from hash tables.
		/// </summary>
		/// <param name="dataText">ID or discount level name</param>
		public static void RemoveFromHash(string dataText)
		{
			if (discLevelsById != null)
			{
                // A non-numeric code name converts to 0, which no cached level uses since only
                // positive IDs are stored.
                discLevelsById.Remove(ValidationHelper.GetInteger(dataText, 0));
            }
			if (discLevelsByName != null)
			{
				discLevelsByName.Remove(dataText);
			}
		}


		/// <summary>
		/// Clears the hashtables.
		/// </summary>
		public static void Clear(bool logTasks)
		{
			SettingsHelper.ClearTables(tableLock, logTasks, discLevelsById, discLevelsByName);
			CMS.Ecommerce.DiscountLevelInfoProvider.ClearCachedLevels(logTasks);
		}

		#endregion
	}
}
