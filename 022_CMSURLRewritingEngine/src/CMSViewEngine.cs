using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.Mvc;
using System.Web.Hosting;
using System.Web.Compilation;

using CMS.IO;
using CMS.GlobalHelper;
using CMS.PortalEngine;
using CMS.CMSHelper;
using CMS.DataEngine;

namespace CMS.URLRewritingEngine
{
    /// <summary>
    /// CMS view engine to support finding views dynamically in the CMS folders with views and caching
    /// </summary>
    public class CMSViewEngine : WebFormViewEngine
    {
        /// <summary>
        /// Registers the CMS aware view engine
        /// </summary>
        public static void RegisterViewEngine()
        {
            ViewEngines.Engines.Add(Instance);
        }


        /// <summary>
        /// Finds the partial view
        /// </summary>
        /// <param name="controllerContext">Controller context</param>
        /// <param name="partialViewName">Partial view name</param>
        /// <param name="useCache">If true, use cache</param>
        public override ViewEngineResult FindPartialView(ControllerContext controllerContext, string partialViewName, bool useCache)
        {
            return base.FindPartialView(controllerContext, partialViewName, useCache);
        }


        /// <summary>
        /// Finds the view in the CMS files folder
        /// </summary>
        /// <param name="controllerContext">Controller context</param>
        /// <param name="viewName">View name</param>
        /// <param name="masterName">Master name</param>
        /// <param name="useCache">If true, use cache</param>
        public override ViewEngineResult FindView(ControllerContext controllerContext, string viewName, string masterName, bool useCache)
        {
            // Try the standard locations first
            ViewEngineResult result = base.FindView(controllerContext, viewName, masterName, useCache);
            // A missing result or one without a view both fall through to the CMS folder lookup. A
            // view found in the standard locations is returned as is.
            if ((result == null) || (result.View == null))
            {
                // If not found in the controller configurations, try to find it in the file system folders
                List<string> paths = null;
                string viewPath = GetPath(controllerContext, viewName, useCache, ref paths);

                if (viewPath != null)
                {
                    IView view = this.CreateView(controllerContext, viewPath, null);
                    return new ViewEngineResult(view, this);
                }
                else
                {
                    // The not-found result lists the CMS folder paths first, then the standard
                    // locations searched by the base engine.
                    if ((result != null) && (result.SearchedLocations != null))
                    {
                        // Add the paths to the list of the the original paths marked as not found
                        paths.AddRange(result.SearchedLocations);
                    }

                    return new ViewEngineResult(paths);
                }
            }
            else
            {
                return result;
            }
        }


        /// <summary>
        /// Gets the path to the view file
        /// </summary>
        /// <param name="controllerContext">Controller context</param>
        /// <param name="viewName">View name</param>
        /// <param name="useCache">If true, use cache</param>
        /// <param name="paths">List of paths where to find the view</param>
        private static string GetPath(ControllerContext controllerContext, string viewName, bool useCache, ref List<string> paths)
        {
            string result = null;

            string siteName = CMSContext.CurrentSiteName;
            string controllerName = ValidationHelper.GetString(controllerContext.RouteData.Values["Controller"], "");
            string controllerFullName = ValidationHelper.GetString(controllerContext.RouteData.Values["ControllerFullName"], "");
            if (String.IsNullOrEmpty(controllerFullName))
            {
                controllerFullName = controllerName;
            }

            // The cache key covers the site, both controller names and the view name, so each site
            // resolves its own view. A found path is kept for 1440 minutes, one day.
            using (CachedSection<string> cSection = new CachedSection<string>(ref result, 1440, useCache, null, "viewpath", siteName, controllerFullName, controllerName, viewName))
            {
                if (cSection.LoadData)
                {
                    // The list order is the lookup priority: module views, then site views, then
                    // global views, with .aspx before .ascx in each folder.
                    paths = new List<string>();

                    // A dot in the full name marks a controller inside a module, whose views live
                    // in a folder tree that mirrors its namespace.
                    if (controllerFullName.Contains('.'))
                    {
                        // Controller inside a module
                        if (controllerFullName.StartsWith("cms.controllers.", StringComparison.InvariantCultureIgnoreCase))
                        {
                            // Drops the 16-character "cms.controllers." prefix, so
                            // "CMS.Controllers.Forums.Board" becomes "Forums.Board" and then
                            // "Forums/Board".
                            controllerFullName = controllerFullName.Substring(16);
                        }

                        controllerFullName = controllerFullName.Replace('.', '/');

                        paths.Add(String.Format("~/Views/{0}/{1}.aspx", controllerFullName, viewName));
                        paths.Add(String.Format("~/Views/{0}/{1}.ascx", controllerFullName, viewName));
                    }

                    // Craft the paths for the site files
                    paths.Add(String.Format("~/Views/{0}/{1}/{2}.aspx", siteName, controllerName, viewName));
                    paths.Add(String.Format("~/Views/{0}/{1}/{2}.ascx", siteName, controllerName, viewName));

                    // Craft the paths for the global files
                    paths.Add(String.Format("~/Views/Global/{0}/{1}.aspx", controllerName, viewName));
                    paths.Add(String.Format("~/Views/Global/{0}/{1}.ascx", controllerName, viewName));

                    string path = null;
                    // Try to find the path and use it
                    foreach (string p in paths)
                    {
                        // Paths are kept in virtual "~/" form for CreateView and are mapped to
                        // physical paths only to test whether the file exists.
                        path = controllerContext.HttpContext.Server.MapPath(p);
                        if (File.Exists(path))
                        {
                            // The first existing file wins. Breaking here leaves path holding the
                            // physical path of that file, which the cache dependency below relies
                            // on.
                            result = p;
                            break;
                        }
                    }

                    cSection.Data = result;
                    if (result != null)
                    {
                        // Set cache dependency
                        cSection.CacheDependency = CacheHelper.GetCacheDependency(new string[] { path }, null);
                    }
                    else
                    {
                        // A miss is not cached, so a view added later is found on the next
                        // request.
                        cSection.CacheMinutes = 0;
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// One shared instance is what RegisterViewEngine adds to the engine list.
        /// </summary>
        private static CMSViewEngine Instance = new CMSViewEngine();
    }
}
