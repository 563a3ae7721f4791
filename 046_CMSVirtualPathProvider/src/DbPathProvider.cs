using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Web;
using System.Web.Caching;
using System.Web.Hosting;

using CMS.PortalEngine;
using CMS.VirtualPathHelper;

namespace CMS.VirtualPathProvider
{
    /// <summary>
    /// Virtual path provider serving the virtual objects kept in the database: the ASCX code of the
    /// transformations (CMS_Transformation) as "~/CMSVirtualFiles/Transformations/[=vg=version/]classname/name.ascx"
    /// (VirtualPathHelper.GetVirtualFileRelativePath) and the code of the page layouts (CMS_Layout) as
    /// "~/CMSVirtualFiles/Layouts/codename.ascx"; every other path goes to the previous provider.
    /// </summary>
    public class DbPathProvider : System.Web.Hosting.VirtualPathProvider, IVirtualPathProvider
    {
        /// <summary>
        /// Virtual directory of the transformations.
        /// </summary>
        public const string TRANSFORMATIONS_DIRECTORY = "~/CMSVirtualFiles/Transformations";


        /// <summary>
        /// Virtual directory of the page layouts.
        /// </summary>
        public const string LAYOUTS_DIRECTORY = "~/CMSVirtualFiles/Layouts";


        /// <summary>
        /// Directives of a layout's code: its web part zones and the controls of 049 (without line pragmas, whose line
        /// numbers Mono's compiler refuses for the server controls of a file that only the database holds).
        /// </summary>
        private const string LAYOUT_DIRECTIVES = "<%@ Control Language=\"C#\" LinePragmas=\"false\" %><%@ Register Assembly=\"CMS\" Namespace=\"CMS.PortalControls\" TagPrefix=\"cms\" %>"
            + "<%@ Register Assembly=\"CMS\" Namespace=\"CMS.Controls\" TagPrefix=\"cms\" %>\n";


        /// <summary>
        /// Registers the provider with the hosting environment.
        /// </summary>
        public void Register()
        {
            HostingEnvironment.RegisterVirtualPathProvider(this);
        }


        /// <summary>
        /// Code of the virtual file at the path (with the control directive), null when the path is
        /// no transformation of the database.
        /// </summary>
        private static string GetCode(string virtualPath)
        {
            var prefixes = new List<string>();
            if (VirtualPathUtility.ToAppRelative(virtualPath).StartsWith(LAYOUTS_DIRECTORY + "/", StringComparison.OrdinalIgnoreCase))
            {
                LayoutInfo layout = LayoutInfoProvider.GetLayoutInfo(VirtualPathHelper.VirtualPathHelper.GetVirtualObjectName(virtualPath, LAYOUTS_DIRECTORY, ref prefixes));
                return (layout != null) ? LAYOUT_DIRECTIVES + layout.LayoutCode : null;
            }
            if (!VirtualPathUtility.ToAppRelative(virtualPath).StartsWith(TRANSFORMATIONS_DIRECTORY + "/", StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            string name = VirtualPathHelper.VirtualPathHelper.GetVirtualObjectName(virtualPath, TRANSFORMATIONS_DIRECTORY, ref prefixes);
            TransformationInfo transformation = (prefixes.Count > 0) ? TransformationInfoProvider.GetTransformation(prefixes[prefixes.Count - 1] + "." + name) : null;
            if (transformation == null)
            {
                return null;
            }

            VirtualPathHelper.VirtualPathHelper.LogVirtualToFile(virtualPath, VirtualPathHelper.VirtualDirectoryEnum.Transformations);
            return "<%@ Control Language=\"C#\" %>" + transformation.TransformationCode;
        }


        public override bool FileExists(string virtualPath)
        {
            return (GetCode(virtualPath) != null) || Previous.FileExists(virtualPath);
        }


        public override VirtualFile GetFile(string virtualPath)
        {
            string code = GetCode(virtualPath);
            return (code != null) ? new DbVirtualFile(virtualPath, code) : Previous.GetFile(virtualPath);
        }


        /// <summary>
        /// No file dependency for a virtual file of the database.
        /// </summary>
        public override CacheDependency GetCacheDependency(string virtualPath, IEnumerable virtualPathDependencies, DateTime utcStart)
        {
            return (GetCode(virtualPath) != null) ? null : Previous.GetCacheDependency(virtualPath, virtualPathDependencies, utcStart);
        }


        /// <summary>
        /// Virtual file with the given code.
        /// </summary>
        private class DbVirtualFile : VirtualFile
        {
            private readonly string mCode;


            public DbVirtualFile(string virtualPath, string code)
                : base(virtualPath)
            {
                mCode = code;
            }


            public override Stream Open()
            {
                return new MemoryStream(Encoding.UTF8.GetBytes(mCode));
            }
        }
    }
}
