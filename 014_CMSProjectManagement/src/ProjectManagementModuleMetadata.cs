using CMS;
using CMS.Core;
using CMS.ProjectManagement;

// Registers the module metadata
[assembly: RegisterModule(typeof(ProjectManagementModuleMetadata))]

namespace CMS.ProjectManagement
{
    /// <summary>
    /// Represents the metadata of the Project management module.
    /// </summary>
    public class ProjectManagementModuleMetadata : ModuleMetadata
    {
        #region "Constructors"

        /// <summary>
        /// Initializes a new instance of the <see cref="ProjectManagementModuleMetadata"/> classs.
        /// </summary>
        public ProjectManagementModuleMetadata()
            : base("CMS.ProjectManagement")
        {
            // Virtual root for the module's administration files; paths built from the module
            // metadata resolve against this folder.
            RootPath = "~/CMSModules/ProjectManagement/";
        }

        #endregion
    }
}
