/*
 * Base user control that saves a column's resource string. SaveColumnDetails first validates the
 * key read from ResKey. When the key passes, it loads the stored ResourceStringInfo if ResID is
 * positive, or builds a new one. It fills the record from ResKey, CultureCode and ResText and
 * writes it through SqlResourceManager, then runs SaveValidator. SaveResString catches exceptions
 * and reports both validation failures and errors as text in ErrorMessage, which callers read once
 * SaveColumnDetails returns.
 */
using System;
using System.Collections;
using System.Data;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;

using CMS.UIControls;
using CMS.CMSHelper;
using CMS.SettingsProvider;
using CMS.GlobalHelper;
using CMS.SiteProvider;
using CMS.ResourceManager;

namespace CMS.GalvoLix
{
    /// <summary>
    /// The virtual Res and Val properties are the save's only inputs besides ResID and CultureCode,
    /// so overriding their getters is how a subclass changes what gets saved.
    /// </summary>
    public class ColumnEdit : CMSUserControl
    {
        #region "Private variables"

        /// <summary>
        /// Zero or less means there is no stored resource string yet, so SaveResString builds a new
        /// ResourceStringInfo instead of loading one.
        /// </summary>
        private int mResId = 0;
        private string mColumnName = "";
        /// <summary>
        /// An empty string marks the culture as not yet resolved, and the CultureCode getter fills
        /// it on first read.
        /// </summary>
        private string mCultureCode = "";
        private ArrayList mAdditionalValidation = new ArrayList();
        private string mErrorMessage = "";

        #endregion

        #region "Public properties"

        /// <summary>
        /// Name of the column 
        /// </summary>
        public string ColumnName
        {
            get
            {
                return mColumnName;
            }
            set
            {
                mColumnName  = value;
            }
        }

        /// <summary>
        /// CultureCode used for SaveResString() method, which saves ResString to DB 
        /// </summary>
        public string CultureCode
        {
            get
            {
                // Resolved once and then cached. The current document's culture wins, otherwise
                // the preferred culture is used. Later changes to either are not picked up until
                // the setter assigns an empty string again.
                if (mCultureCode == "")
                {
                    if (CMSContext.CurrentDocumentCulture != null)
                    {
                        mCultureCode = CMSContext.CurrentDocumentCulture.CultureCode;
                    }
                    else
                    {
                        mCultureCode = CMSContext.PreferredCultureCode;
                    }
                }
                return mCultureCode;
            }
            set
            {
                mCultureCode = value;
            }
        }

        /// <summary>
        /// List of additional validation entries 
        /// </summary>
        public ArrayList AdditionalValidation
        {
            get
            {
                return this.mAdditionalValidation;
            }
            set
            {
                this.mAdditionalValidation = value;
            }
        }

        public string ErrorMessage
        {
            get
            {
                return this.mErrorMessage;
            }
            set
            {
                mErrorMessage = value;
            }
        }

        #endregion

        #region "Public properties"

        /// <summary>
        /// ID of the resource string 
        /// </summary>
        public int ResID
        {
            get
            {
                return this.mResId;
            }
            set
            {
                this.mResId = value;
            }
        }

        /// <summary>
        /// Database type of the resource string 
        /// </summary>    
        public virtual string ResType
        {
            get
            {
                // The base returns an empty string and discards assignments. ResKey, ResText and
                // the Val properties below behave the same way, so with base values the key is
                // empty when it reaches validation.
                return "";
            }
            set
            {
            }
        }

        /// <summary>
        /// Name of the resource string (key) 
        /// </summary>   
        public virtual string ResKey
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        /// <summary>
        /// Text of the resource string 
        /// </summary>   
        public virtual string ResText
        {
            get
            {
                return "";
            }
            set
            {

            }
        }

        /// <summary>
        /// Validation type 
        /// </summary>   
        public virtual string ValType
        {
            get
            {
                return "";
            }
            set
            {

            }
        }

        /// <summary>
        /// Error message text 
        /// </summary>   
        public virtual string ValErrMsgText
        {
            get
            {
                return "";
            }
            set
            {

            }
        }

        /// <summary>
        /// Validation detailed setting - depends on validation type 
        /// </summary>   
        public virtual string ValTypeSpecificDetails
        {
            get
            {
                return "";
            }
            set
            {

            }
        }

        #endregion

        #region "Save to database methods"

        /// <summary>
        /// The resource-string save runs first and the validator save second; the second still runs
        /// when the first failed and set ErrorMessage.
        /// </summary>
        public void SaveColumnDetails()
        {
            // save resource string
            SaveResString();

            // save validation
            SaveValidator();
        }

        #endregion

        #region "Methods"

        /// <summary>
        /// Assign values to UI elements 
        /// </summary>    
        protected void LoadExistingInfo()
        {
            
        }

        #endregion

        #region "Save info to database methods"

        /// <summary>
        /// Saves resource stirng to the database 
        /// </summary>   
        private void SaveResString()
        {
            try
            {
                string valResult = "";
                // The key is trimmed here and again in ValidateResForm, so surrounding spaces are
                // neither checked nor stored; for example, ' MyKey ' is saved as 'MyKey'.
                string resKey = this.ResKey.Trim();

                // validate input
                valResult = ValidateResForm();
                // An empty validation result means both key checks passed, and only then is
                // anything written to the database.
                if (valResult == "")
                {
                    UICultureInfo uiCultureInfo = UICultureInfoProvider.GetUICultureInfo(this.CultureCode);

                    ResourceStringInfo resStrInfoObj = null;

                    // A positive ResID loads the stored string with that ID so it gets updated;
                    // ResID 0 builds a new record under resKey.
                    if (this.ResID > 0)
                    {
                        resStrInfoObj = SqlResourceManager.GetResourceStringInfo(this.ResID);
                    }
                    else
                    {
                        resStrInfoObj = new ResourceStringInfo();
                    }

                    resStrInfoObj.StringKey = resKey;
                    // Every save marks the string as not custom and assigns it to CultureCode,
                    // overwriting whatever values a loaded record had.
                    resStrInfoObj.StringIsCustom = false;
                    resStrInfoObj.UICultureCode = this.CultureCode;
                    resStrInfoObj.TranslationText = this.ResText;
                    
                    // save cultureString
                    SqlResourceManager.SetResourceStringInfo(resStrInfoObj);
                }

                // ErrorMessage is written only on failure, so a message from an earlier failed
                // save stays until a caller resets it.
                if (valResult != "")
                {
                    this.ErrorMessage = valResult;
                }
            }
            catch (Exception ex)
            {
                // Any exception, database failures included, becomes the localized general error
                // text followed directly by the exception message, with no separator added between
                // them.
                this.ErrorMessage = ResHelper.GetString("General.ErrorOccured") + ex.Message;
            }
        }   

        /// <summary>
        /// Saves validator to the database 
        /// </summary>   
        private void SaveValidator()
        {

        }
        #endregion

        #region "Validations"

        /// <summary>
        /// Validating input on form 
        /// </summary>   
        private string ValidateResForm()
        {
            // initialization
            string filledResKey = this.ResKey.Trim();

            // The checks run in chain order: the key must be non-empty and must pass the code-name
            // rule, and each check has its own localized message.
            Validator val = new Validator();

            // chceck input
            val.NotEmpty(filledResKey, ResHelper.GetString("Administration-UICulture_String_New.EmptyKey"))
                .IsCodeName(filledResKey, ResHelper.GetString("Administration-UICulture_String_New.InvalidCodeName"));
            // Empty when the checks pass; otherwise it holds the error text that SaveResString
            // copies into ErrorMessage.
            return val.Result;
        }

        #endregion

    }
}
