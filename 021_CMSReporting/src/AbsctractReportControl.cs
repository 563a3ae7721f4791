using System;
using System.Data;

using CMS.GlobalHelper;
using CMS.ExtendedControls;
using CMS.CMSHelper;
using CMS.DataEngine;
using CMS.IDataConnectionLibrary;
using CMS.SettingsProvider;

namespace CMS.Reporting
{
    /// <summary>
    /// Abstract class for report controls.
    /// </summary>    
    public class AbsctractReportControl : InlineUserControl
    {
        #region "Variables"

        /// <summary>
        /// Report parameters
        /// </summary>
        private DataRow mReportParameters = null;

        /// <summary>
        /// Contextual parameters
        /// </summary>
        private DataRow mContextParameters = null;

        /// <summary>
        /// All available parameters (context and input)
        /// </summary>
        private object[,] mAllParameters = null;

        /// <summary>
        /// Query SQL statement.
        /// </summary>
        private string mQueryText = null;

        /// <summary>
        /// Query stored procedure
        /// </summary>
        private bool mQueryIsStoredProcedure = false;

        /// <summary>
        /// Saved report guid
        /// </summary>
        private Guid mSavedReportGuid = Guid.Empty;

        /// <summary>
        /// Saved report ID
        /// </summary>
        private int mSavedReportID = 0;

        /// <summary>
        /// Context resolver
        /// </summary>
        private ContextResolver mContextResolver = null;

        #endregion


        #region "Properties"

        /// <summary>
        /// Gets or sets the GUID related to the saved report item.
        /// </summary>
        public Guid SavedReportGuid
        {
            get
            {
                return this.mSavedReportGuid;
            }
            set
            {
                mSavedReportGuid = value;
            }
        }


        /// <summary>
        /// Saved report ID
        /// </summary>
        public int SavedReportID
        {
            get
            {
                return this.mSavedReportID;
            }
            set
            {
                this.mSavedReportID = value;
            }
        }


        /// <summary>
        /// Report parameters
        /// </summary>
        public virtual DataRow ReportParameters
        {
            get
            {
                return this.mReportParameters;
            }
            set
            {
                this.mReportParameters = value;
                // Setting new report inputs drops the merged set, so it is rebuilt from both rows
                // on the next read of AllParameters.
                mAllParameters = null;
            }
        }


        /// <summary>
        /// Sets or returns ready parameters
        /// </summary>
        public virtual DataRow ContextParameters
        {
            get
            {
                if (this.mContextParameters == null)
                {
                    // The context row is loaded from the current context on first read only.
                    // Assigning null makes the next read load it again.
                    this.mContextParameters = CMSContext.GetContextParametersDataRow();
                }
                return this.mContextParameters;
            }
            set
            {
                this.mContextParameters = value;
                // Dropping the merged set here makes the next read combine the new context row
                // with the current report inputs.
                mAllParameters = null;
            }
        }


        /// <summary>
        /// Returns All parameters (context and input)
        /// </summary>
        public virtual object[,] AllParameters
        {
            get
            {
                if (this.mAllParameters == null)
                {
                    // Context values come first and report inputs second in the merged set, and
                    // this order is kept when they are converted to query parameters.
                    DataRow[] rows = new DataRow[] { ContextParameters, ReportParameters };
                    IDataConnection connection = null;
                    this.mAllParameters = SpecialFunctions.ConvertDataRowsToParams(rows, connection);
                }
                return this.mAllParameters;
            }
            set
            {
                // A value set here is used as is until ReportParameters or ContextParameters is
                // set again, which clears it.
                this.mAllParameters = value;
            }
        }


        /// <summary>
        /// Query SQL statement.
        /// </summary>
        public virtual string QueryText
        {
            get
            {
                return mQueryText;
            }
            set
            {
                mQueryText = value;
            }
        }


        /// <summary>
        /// Query stored procedure
        /// </summary>
        public virtual bool QueryIsStoredProcedure
        {
            get
            {
                return mQueryIsStoredProcedure;
            }
            set
            {
                mQueryIsStoredProcedure = value;
            }
        }


        /// <summary>
        /// Context resolver
        /// </summary>
        public ContextResolver ContextResolver
        {
            get
            {
                if (this.mContextResolver == null)
                {
                    // The resolver is built once as a child of the current resolver. It takes
                    // AllParameters as they are at that moment, so later parameter changes reach
                    // macros only after ClearResolver.
                    this.mContextResolver = CMSContext.CurrentResolver.CreateContextChild();
                    this.mContextResolver.SourceParameters = this.AllParameters;
                }
                return this.mContextResolver;
            }
        }

        #endregion


        #region "Methods"

        /// <summary>
        /// Loads data according to the report parameters.
        /// </summary>
        public virtual DataSet LoadData()
        {
            // Resolve macros in the query text
            string queryText = ResolveMacros(this.QueryText);

            // Execute query
            if (this.QueryIsStoredProcedure)
            {
                // The same merged parameters go to both the stored procedure and the plain query.
                // Only the command type differs.
                return SqlHelperClass.ExecuteQuery(queryText, AllParameters, QueryTypeEnum.StoredProcedure);
            }
            else
            {
                return SqlHelperClass.ExecuteQuery(queryText, AllParameters, QueryTypeEnum.SQLQuery);
            }
        }


        /// <summary>
        /// Reloads the data. The <paramref name="forceLoad"/> flag requests a hard reload.
        /// </summary>
        /// <param name="forceLoad">Forces the hard reload if true.</param>
        public virtual void ReloadData(bool forceLoad)
        {
        }


        /// <summary>
        /// Resolves the given text using current resolver
        /// </summary>
        /// <param name="inputText">Source text</param>
        public virtual string ResolveMacros(string inputText)
        {
            // The first call creates the resolver, which also builds AllParameters if they are not
            // cached yet.
            return this.ContextResolver.ResolveMacros(inputText);
        }


        /// <summary>
        /// Clears the context resolver
        /// </summary>
        public virtual void ClearResolver()
        {
            // The next access to ContextResolver creates a new child resolver from the current
            // AllParameters.
            this.mContextResolver = null;
        }

        #endregion
    }
}
