using System;

using CMS.DataEngine;
using CMS.Helpers;

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Provides access to the project's properties
    /// </summary>
    public interface IProjectInfo : IInfo
    {
        /// <summary>
        /// Gets or sets the project id
        /// </summary>
        int ProjectID
        {
            // Unique identifier of the project record.
            get;
            set;
        }


        /// <summary>
        /// Project description.
        /// </summary>
        string ProjectDescription
        {
            get;
            set;
        }


        /// <summary>
        /// Project start date.
        /// </summary>
        DateTime ProjectStartDate
        {
            get;
            set;
        }


        /// <summary>
        /// User ID of the project owner.
        /// </summary>
        int ProjectOwner
        {
            get;
            set;
        }


        /// <summary>
        /// ID of the user who created the project.
        /// </summary>
        int ProjectCreatedByID
        {
            get;
            set;
        }


        /// <summary>
        /// Determines project name.
        /// </summary>
        string ProjectName
        {
            get;
            set;
        }


        /// <summary>
        /// Project GUID.
        /// </summary>
        Guid ProjectGUID
        {
            get;
            set;
        }


        /// <summary>
        /// Identifier of the site where the project is saved.
        /// </summary>
        int ProjectSiteID
        {
            // The reminder job uses this site ID to find the site name for notification emails.
            get;
            set;
        }


        /// <summary>
        /// Determines whether project can be ordered (drag-n-drop ordering)
        /// </summary>
        bool ProjectAllowOrdering
        {
            get;
            set;
        }


        /// <summary>
        /// Date the project must be settled.
        /// </summary>
        DateTime ProjectDeadline
        {
            get;
            set;
        }


        /// <summary>
        /// Identifier of the project status.
        /// </summary>
        int ProjectStatusID
        {
            // Holds the ID of the project's status record.
            get;
            set;
        }


        /// <summary>
        /// Project group ID.
        /// </summary>
        int ProjectGroupID
        {
            get;
            set;
        }


        /// <summary>
        /// Date of the last modification of the project.
        /// </summary>
        DateTime ProjectLastModified
        {
            get;
            set;
        }


        /// <summary>
        /// Project node ID.
        /// </summary>
        int ProjectNodeID
        {
            get;
            set;
        }


        /// <summary>
        /// Determines the project display name.
        /// </summary>
        string ProjectDisplayName
        {
            get;
            set;
        }


        /// <summary>
        /// Access applicable to the project.
        /// </summary>
        int ProjectAccess
        {
            // Holds the access level as an integer; the Allow properties below give permissions
            // per operation.
            get;
            set;
        }


        /// <summary>
        /// Allow read permission of the current user on the access security level.
        /// </summary>
        SecurityAccessEnum AllowRead
        {
            // Each Allow property holds the access level for one operation: read, create, modify
            // or delete.
            get;
            set;
        }


        /// <summary>
        /// Allow create permission of the current user on the access security level.
        /// </summary>
        SecurityAccessEnum AllowCreate
        {
            get;
            set;
        }


        /// <summary>
        /// Allow modify permission of the current user on the access security level.
        /// </summary>
        SecurityAccessEnum AllowModify
        {
            get;
            set;
        }


        /// <summary>
        /// Allow delete permission of the current user on the access security level.
        /// </summary>
        SecurityAccessEnum AllowDelete
        {
            get;
            set;
        }
    }
}
