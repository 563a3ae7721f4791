/*
 * Registers the "board.subscriptionlist" object type, built on the message board subscription type
 * info, for reading subscriptions together with user columns. Its column list joins the "cms.user"
 * columns to the subscription columns, and its data comes from one named query instead of the
 * default select.
 */
using System.Data;

using System.Collections.Generic;

using CMS.DataEngine;

using CMS.SettingsProvider;

using CMS.Synchronization;

[assembly: CMS.RegisterObjectType(typeof(CMS.MessageBoard.BoardSubscriptionListInfo), "board.subscriptionlist")]



namespace CMS.MessageBoard
{
    #region "Generic list class"

    /// <summary>
    /// Generic typed list for BoardSubscriptionListInfo objects.
    /// </summary>
    internal class BoardSubscriptionListInfo : SynchronizedInfo<BoardSubscriptionListInfo>
    {
        #region "Type information"

        /// <summary>
        /// Type information.
        /// </summary>
        public static TypeInfo TYPEINFO = new ObjectTypeInfo("board.subscriptionlist", BoardSubscriptionInfo.TYPEINFO)
        {
            ModuleName = "CMS.MessageBoards",
        };

        #endregion

        #region "Constructors"

        /// <summary>
        /// Constructor.
        /// </summary>
        public BoardSubscriptionListInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor for de-serialization.
        /// </summary>
        /// <param name="dr">DataRow with the object data.</param>
        public BoardSubscriptionListInfo(DataRow dr) : 
			base(TYPEINFO, dr)
        {
        }       
               
        #endregion
        
        #region "Properties"

        /// <summary>
        /// List: ColumnNames.
        /// </summary>
        public override List<string> ColumnNames
        {
            get
            {
                // The merged list is built on the first read and kept in mMColumnNames; later
                // reads return that same list.
                if (mColumnNames == null)
                {
                    // Both objects are created empty, only to read their column names.
                    BoardSubscriptionInfo ui = new BoardSubscriptionInfo();
                    IDataClass du = DataClassFactory.NewDataClass("cms.user");
                    // User columns come first and subscription columns follow.
                    mColumnNames = TypeHelper.NewList(((IDataContainer)du).ColumnNames, ((BaseInfo)ui).ColumnNames);
                }
                return mColumnNames;
            }
        }

        #endregion
    
        #region "Methods"
        /// <summary>
        /// Gets the data of the info object.
        /// </summary>
        protected override DataSet GetData(QueryDataParameters parameters, string where, string orderBy, int topN, string columns, bool binaryData, int offset, int maxRecords, ref int totalRecords)
        {
            // Uses the named query "board.subscription.selectallwithusername". The where, order,
            // top-N, offset and max-records arguments are passed through unchanged, and
            // totalRecords is set by reference. The binaryData argument is not passed on.
            return SqlHelperClass.ExecuteQuery("board.subscription.selectallwithusername", parameters, columns, where, orderBy, topN, offset, maxRecords, ref totalRecords);
        }
        #endregion
    }

    #endregion
}
