using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Web;

using CMS;
using CMS.DataEngine;
using CMS.Helpers;
using CMS.IO;
using CMS.GlobalHelper;
using CMS.PortalEngine;

[assembly: RegisterObjectType(typeof(InlineControlInfo), InlineControlInfo.OBJECT_TYPE)]

namespace CMS.PortalEngine
{
    /// <summary>
    /// Data container class for <see cref="InlineControlInfo"/>.
    /// </summary>
    public class InlineControlInfo : AbstractInfo<InlineControlInfo>
    {
        #region "Type information"

        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.inlinecontrol";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(InlineControlInfoProvider), OBJECT_TYPE, "CMS.InlineControl", "ControlID", "ControlLastModified", "ControlGUID", "ControlName", "ControlDisplayName", null, null, null, null)
        {
            DependsOn = new List<ObjectDependency>()
            {
                new ObjectDependency("ControlResourceID", "cms.resource", ObjectDependencyEnum.Required),
            },
            ResourceIDColumn = "ControlResourceID",

            ImportExportSettings =
            {
                IncludeToWebTemplateExport = ObjectRangeEnum.All,
                IsExportable = true,
                LogExport = true,
                ObjectTreeLocations = new List<ObjectTreeLocation>
                {
                    new ObjectTreeLocation("##GLOBAL##", "##DEVELOPMENT##")
                }
            },
            SynchronizationSettings =
            {
                LogSynchronization = SynchronizationTypeEnum.LogObject,
                ObjectTreeLocations = new List<ObjectTreeLocation>
                {
                    new ObjectTreeLocation("##GLOBAL##", "##DEVELOPMENT##")
                }
            },
            LogEvents = true,
            TouchCacheDependencies = true,
            SupportsVersioning = false,
            DefaultData = new DefaultDataSettings(),
            ContinuousIntegrationSettings =
            {
                Enabled = true
            }
        };


        /// <summary>
        /// Description of the Inline control.
        /// </summary>
        [DatabaseField]
        public virtual string ControlDescription
        {
            get
            {
                return GetStringValue("ControlDescription", "");
            }
            set
            {
                SetValue("ControlDescription", value);
            }
        }


        /// <summary>
        /// Dispaly name of the Inline control.
        /// </summary>
        [DatabaseField]
        public virtual string ControlDisplayName
        {
            get
            {
                return GetStringValue("ControlDisplayName", "");
            }
            set
            {
                SetValue("ControlDisplayName", value);
            }
        }


        /// <summary>
        /// Id of the Inline control.
        /// </summary>
        [DatabaseField]
        public virtual int ControlID
        {
            get
            {
                return GetIntegerValue("ControlID", 0);
            }
            set
            {
                SetValue("ControlID", value);
            }
        }


        /// <summary>
        /// Name of the Inline control.
        /// </summary>
        [DatabaseField]
        public virtual string ControlName
        {
            get
            {
                return GetStringValue("ControlName", "");
            }
            set
            {
                SetValue("ControlName", value);
            }
        }


        /// <summary>
        /// Path to physical file of the Inline control.
        /// </summary>
        [DatabaseField]
        public virtual string ControlFileName
        {
            get
            {
                return GetStringValue("ControlFileName", "");
            }
            set
            {
                SetValue("ControlFileName", value);
            }
        }


        /// <summary>
        /// Guid of the Inline control.
        /// </summary>
        [DatabaseField]
        public virtual Guid ControlGUID
        {
            get
            {
                return GetGuidValue("ControlGUID", Guid.Empty);
            }
            set
            {
                // Guid.Empty is stored as null, so an unset GUID reads back as Guid.Empty instead
                // of a stored all-zero value.
                SetValue("ControlGUID", value, Guid.Empty);
            }
        }


        /// <summary>
        /// Date and time of last modification.
        /// </summary>
        [DatabaseField]
        public virtual DateTime ControlLastModified
        {
            get
            {
                return GetDateTimeValue("ControlLastModified", DateTimeHelper.ZERO_TIME);
            }
            set
            {
                // The ZERO_TIME sentinel is stored as null and read back as ZERO_TIME, so "never
                // modified" survives the round trip.
                SetValue("ControlLastModified", value, DateTimeHelper.ZERO_TIME);
            }
        }


        /// <summary>
        /// ID of Control Resource.
        /// </summary>
        [DatabaseField]
        public int ControlResourceID
        {
            get
            {
                return GetIntegerValue("ControlResourceID", 0);
            }
            set
            {
                // Only a positive value is written as given; zero or a negative number is stored
                // as null, which keeps the row valid for the required resource dependency.
                SetValue("ControlResourceID", value, (value > 0));
            }
        }

        #endregion

        #region "Custom methods"

        /// <summary>
        /// Deletes object using appropriate provider.
        /// </summary>
        protected override void DeleteObject()
        {
            // Deletion goes through the provider so its hashtables and events stay consistent with
            // the database.
            InlineControlInfoProvider.DeleteInlineControlInfo(this);
        }


        /// <summary>
        /// Updates object using appropriate provider.
        /// </summary>        
        protected override void SetObject()
        {
            // Saving goes through the provider, which decides between insert and update.
            InlineControlInfoProvider.SetInlineControlInfo(this);
        }


        /// <summary>
        /// Constructor - Creates an empty InlineControlInfo object.
        /// </summary>
        public InlineControlInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor - Creates a new InlineControlInfo object from the given DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data</param>
        public InlineControlInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// Inserts the object as a clone, optionally copying the physical control file.
        /// </summary>
        /// <param name="settings">Clone settings. <see cref="CMS.DataEngine.CloneSettings"/></param>
        /// <param name="result">Clone result container</param>
        /// <param name="originalObject">Original object that is cloned</param>
        protected override void InsertAsCloneInternal(CloneSettings settings, CloneResult result, BaseInfo originalObject)
        {
            // Files are copied only when the caller asks for it through the clone custom
            // parameters; with no parameters the clone keeps the file name it was given and
            // nothing is copied on disk.
            bool copyFiles = false;

            // Get custom parameters
            Hashtable customParameters = settings.CustomParameters;
            if (customParameters != null)
            {
                // The file name parameter overwrites ControlFileName even when it is missing, in
                // which case the clone gets an empty file name and its path falls back to the
                // control name.
                ControlFileName = ValidationHelper.GetString(customParameters["cms.inlinecontrol.filename"], "");
                copyFiles = ValidationHelper.GetBoolean(customParameters["cms.inlinecontrol.files"], false);
            }

            // Insert control (at first to obtain inline control ID needed for target location)
            Insert();

            // Copy physical file to target location, if specified
            if (copyFiles)
            {
                // The source path comes from the original object, not from this clone, because
                // ControlFileName was already replaced with the target name above; this needs a
                // current HTTP request for MapPath.
                string sourceControlPath = HttpContext.Current.Server.MapPath(originalObject.GetStringValue("ControlFileName", ""));
                // A missing source file is skipped without error, so the clone is still inserted,
                // just without a copied file.
                if (File.Exists(sourceControlPath))
                {
                    // Prepare target path
                    var physicalControlPath = URLHelper.GetPhysicalPath(ControlFileName);

                    // The target name is passed along with its physical path so the copied source
                    // can be adjusted to the new file name.
                    FileHelper.CloneControlSource(sourceControlPath, physicalControlPath, ControlFileName);
                }
            }
        }

        #endregion
    }
}
