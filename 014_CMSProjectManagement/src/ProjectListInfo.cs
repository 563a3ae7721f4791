using System;
using System.Data;
using System.Collections.Generic;

using CMS.Helpers;
using CMS.DataEngine;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// ProjectListInfo data container class.
    /// </summary>
    public class ProjectListInfo : AbstractInfo<ProjectListInfo>
    {
        #region "Type information"

        /// <summary>
        /// Object type.
        /// </summary>
        public new const string OBJECT_TYPE = "pm.projectlist";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(OBJECT_TYPE, ProjectInfo.TYPEINFO)
        {
            ModuleName = "cms.projectmanagement",
        };

        #endregion


        #region "Abstract methods"

        /// <summary>
        /// Returns query for all joined data.
        /// </summary>
        protected override IDataQuery GetDataQueryInternal()
        {
            // Reads from the joined selectalljoined query, so the objects are for listing only and
            // are not saved back through this type.
            return new DataQuery("pm.project", "selectalljoined");
        }

        #endregion


        #region "Properties"

        /// <summary>
        /// Column names of the joined data.
        /// </summary>
        public override List<string> ColumnNames
        {
            get
            {
                // These must match the columns returned by selectalljoined; a name missing there
                // reads as empty.
                return CombineColumnNames(
                    "ProjectID",
                    "ProjectDisplayName",
                    "ProjectDeadline",
                    "ProjectOwnerFullName",
                    "ProjectOwnerUserName",
                    "ProjectStatus",
                    "ProjectStatusColor",
                    "ProjectDescription",
                    "ProjectStatusIcon",
                    "ProjectNodeID",
                    "ProjectGroupID",
                    "StatusIsFinished",
                    "ProjectOwner",
                    "ProjectSiteID",
                    "ProjectAccess",
                    "NodeAliasPath",
                    "ProjectProgress",
                    "ProjectCreatedByID",
                    "ProjectCreatedFullName",
                    "ProjectCreatedUserName");
            }
        }

        #endregion


        #region "Constructors"

        /// <summary>
        /// Constructor for de-serialization
        /// </summary>
        public ProjectListInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Constructor - Creates an empty ProjectListInfo object from the DataRow.
        /// </summary>
        /// <param name="dr">DataRow with the object data.</param>
        public ProjectListInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }

        #endregion
    }
}
