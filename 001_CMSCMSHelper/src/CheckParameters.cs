/*
 * Filters the names of incoming form and query string parameters against rules read once from
 * ~/parameters.config, whenever AllowCheck is on (by default it comes from the CMSCheckParameters
 * app setting). LoadSettings parses <location> elements into eight lowercased lookup tables, split
 * by form or query, by allow or deny, and by whether the rule targets a path (a trailing "/%"
 * covers descendants) or a page URL. CheckPath and CheckPage merge those rules into one flat table
 * of allowed and DENIED names for each requested path or page, cache it, and pass every request
 * key through CheckKey. The overloads without ref lists turn a failed check into an
 * InvalidParametersException when ReportParameters is on, or a RequestHelper.Respond404 call
 * otherwise.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Xml;

using CMS.Base;
using CMS.IO;
using CMS.GlobalHelper;
using CMS.SettingsProvider;
using CMS.DocumentEngine;

namespace CMS.CMSHelper
{
    /// <summary>
    /// Checks the request form and query string parameters against the allowed parameters configuration.
    /// </summary>
    public static class CheckParameters
    {
        #region "Variables"

        /// <summary>
        /// Table containing the allowed parameters by page
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mQueryAllowedByPage = null;

        /// <summary>
        /// Table containing the deny parameters by page
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mQueryDeniedByPage = null;

        /// <summary>
        /// Table containing form's parameters by page
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mFormAllowedByPage = null;

        /// <summary>
        /// Table containing denied form's parameters by page
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mFormDeniedByPage = null;


        /// <summary>
        /// Table containing the allowed parameters by path
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mQueryAllowedByPath = null;

        /// <summary>
        /// Table containing the deny parameters by path
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mQueryDeniedByPath = null;

        /// <summary>
        /// Table containing form's parameters by path
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mFormAllowedByPath = null;

        /// <summary>
        /// Table containing denied form's parameters by path
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mFormDeniedByPath = null;


        /// <summary>
        /// Table containing all allowed parameters by path
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mFormAllAllowedByPath = new SafeDictionary<string, SafeDictionary<string, string>>();


        /// <summary>
        /// Table containing all allowed parameters by path
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mQueryAllAllowedByPath = new SafeDictionary<string, SafeDictionary<string, string>>();


        /// <summary>
        /// Table containing all allowed parameters by page
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mFormAllAllowedByPage = new SafeDictionary<string, SafeDictionary<string, string>>();


        /// <summary>
        /// Table containing all allowed parameters by page
        /// </summary>
        private static SafeDictionary<string, SafeDictionary<string, string>> mQueryAllAllowedByPage = new SafeDictionary<string, SafeDictionary<string, string>>();


        // Allow checking auto?
        private static bool? mAllowCheck = null;

        // Report parameters
        private static bool? mReportParameters = null;

        // Configuration file source
        private static string mConfigurationFile = null;

        /// <summary>
        /// Query names written into the "/%" path allow table for each parsed &lt;location&gt;.
        /// They pass a path check when the upward walk reaches the root without a more specific
        /// deny. They are the alias path and language parameter names exposed by URLHelper.
        /// </summary>
        private static string[] mDefaultQueryParameters =
        {
            URLHelper.AliasPathParameterName,
            URLHelper.LanguageParameterName
        };

        /// <summary>
        /// Form counterpart of the query defaults; it is empty, so the loop that copies it into the
        /// "/%" form table adds nothing.
        /// </summary>
        private static string[] mDefaultFormParameters =
        {
        };


        #endregion


        #region "Public constants"

        /// <summary>
        /// Key for disabled parameters.
        /// </summary>
        public const string DENIED = "##DENIED##";

        #endregion


        #region "Public properties"

        /// <summary>
        /// Check allowed.
        /// </summary>
        public static bool AllowCheck
        {
            // Reads the CMSCheckParameters app setting once, falling back to false, and keeps the
            // result in mAllowCheck; Load may later force it to false when the configuration file
            // is absent.
            get
            {
                if (mAllowCheck == null)
                {
                    mAllowCheck = ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSCheckParameters"], false);
                }
                return (bool)mAllowCheck;
            }
            // Replaces the cached value, so later reads skip the app setting; CheckPath and
            // CheckPage return true at once while it is false.
            set
            {
                mAllowCheck = value;
            }
        }


        /// <summary>
        /// Report invalid parameters.
        /// </summary>
        public static bool ReportParameters
        {
            // Read once from the CMSReportCheckParameters app setting with false as fallback. When
            // true, failed checks in the redirecting overloads throw InvalidParametersException
            // listing the rejected names instead of calling RequestHelper.Respond404.
            get
            {
                if (mReportParameters == null)
                {
                    mReportParameters = ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSReportCheckParameters"], false);
                }
                return (bool)mReportParameters;
            }
            set
            {
                mReportParameters = value;
            }
        }


        #endregion


        #region "Private methods"

        /// <summary>
        /// Returns the inner table stored under key, creating and storing an empty one when the
        /// lookup yields null, so repeated rules for the same path or page accumulate in one table.
        /// Example: two &lt;allow&gt; elements for path "/news" both land in table["/news"].
        /// </summary>
        private static SafeDictionary<string, string> EnsureTable(SafeDictionary<string, SafeDictionary<string, string>> table, string key)
        {
            SafeDictionary<string, string> res = table[key];
            if (res == null)
            {
                res = new SafeDictionary<string, string>();
                table[key] = res;
                return res;
            }
            return res;
        }


        /// <summary>
        /// Loads the settings tables from the configuration XML.
        /// </summary>
        private static void Load()
        {
            // Parses the configuration only while at least one of the eight rule tables is null;
            // LoadSettings assigns all eight in its finally block, so after the first attempt this
            // method touches the file no more.
            if ((mFormAllowedByPath == null) || (mFormDeniedByPath == null) || (mQueryAllowedByPath == null) || (mQueryDeniedByPath == null) ||
                (mFormAllowedByPage == null) || (mFormDeniedByPage == null) || (mQueryAllowedByPage == null) || (mQueryDeniedByPage == null))
            {
                // Needs a live HttpContext to map the virtual path to a physical file, so Load can
                // run only during a request.
                string filepath = HttpContext.Current.Server.MapPath("~/parameters.config");
                if (File.Exists(filepath))
                {
                    LoadSettings(filepath);
                }
                else
                {
                    // Without a configuration file the check is switched off, which is why callers
                    // test AllowCheck again after Load; the tables stay null, but later calls
                    // return on the first AllowCheck test before reaching Load.
                    mAllowCheck = false;
                }
            }
        }


        /// <summary>
        /// Opens and loads the XML file with at the given path.
        /// </summary>
        /// <param name="filepath">Path to the XML file</param>
        public static void LoadSettings(string filepath)
        {
            // Rules are collected into fresh tables and become visible in the static fields only
            // in the finally block, so the old tables stay in use until parsing ends. The merged
            // per-path and per-page caches below are emptied first because they were derived from
            // the old rules. If parsing throws, the tables built up to that point are still
            // installed, the exception propagates, and mConfigurationFile keeps its earlier value.
            SafeDictionary<string, SafeDictionary<string, string>> newFormAllowedByPath = new SafeDictionary<string, SafeDictionary<string, string>>();
            SafeDictionary<string, SafeDictionary<string, string>> newFormDeniedByPath = new SafeDictionary<string, SafeDictionary<string, string>>();
            SafeDictionary<string, SafeDictionary<string, string>> newQueryAllowedByPath = new SafeDictionary<string, SafeDictionary<string, string>>();
            SafeDictionary<string, SafeDictionary<string, string>> newQueryDeniedByPath = new SafeDictionary<string, SafeDictionary<string, string>>();
            SafeDictionary<string, SafeDictionary<string, string>> newFormAllowedByPage = new SafeDictionary<string, SafeDictionary<string, string>>();
            SafeDictionary<string, SafeDictionary<string, string>> newFormDeniedByPage = new SafeDictionary<string, SafeDictionary<string, string>>();
            SafeDictionary<string, SafeDictionary<string, string>> newQueryAllowedByPage = new SafeDictionary<string, SafeDictionary<string, string>>();
            SafeDictionary<string, SafeDictionary<string, string>> newQueryDeniedByPage = new SafeDictionary<string, SafeDictionary<string, string>>();


            // Clear all allowed values
            mQueryAllAllowedByPath.Clear();
            mQueryAllAllowedByPage.Clear();
            mFormAllAllowedByPath.Clear();
            mFormAllAllowedByPage.Clear();

            try
            {
                XmlDocument doc = new XmlDocument();
                // With XmlResolver set to null, XmlDocument does not resolve external resources
                // such as DTDs or external entities named in the file.
                doc.XmlResolver = null;
                doc.Load(filepath);

                // Only direct children of the root element are scanned; elements other than
                // <location>, and non-element nodes such as comments, are ignored.
                foreach (XmlNode node in doc.DocumentElement.ChildNodes)
                {
                    if (node.NodeType == XmlNodeType.Element)
                    {
                        if (node.Name == "location")
                        {
                            // A <location> needs a path attribute, a page attribute, or both; with
                            // both, every rule inside it is recorded in the path tables and the
                            // page tables alike.
                            if ((node.Attributes["path"] == null) && (node.Attributes["page"] == null))
                            {
                                // A malformed file aborts parsing with this exception; the finally
                                // block still installs whatever was read before it.
                                throw new Exception("[CheckParameters.LoadSettings]: <location> Missing path or page parameter.");
                            }

                            string path = null;
                            string page = null;
                            if (node.Attributes["path"] != null)
                            {
                                // Paths and pages are stored lowercased to match the lowercasing
                                // of the requested path and page before lookup. A path ending in
                                // "/%" applies to every level of the walk in CheckPath, while a
                                // bare path applies only when it is the requested path itself.
                                path = node.Attributes["path"].Value.ToLowerCSafe();
                            }
                            if (node.Attributes["page"] != null)
                            {
                                page = node.Attributes["page"].Value.ToLowerCSafe();
                            }

                            // Put the defaults
                            foreach (string parameter in mDefaultFormParameters)
                            {
                                EnsureTable(newFormAllowedByPath, "/%")[parameter] = "*";
                            }

                            // Put the defaults
                            foreach (string parameter in mDefaultQueryParameters)
                            {
                                // The defaults are rewritten for each <location>, so they exist
                                // only when the file has at least one location; repeated writes
                                // just store the same "*" value again.
                                EnsureTable(newQueryAllowedByPath, "/%")[parameter] = "*";
                            }

                            // Inside a location, <formparameters> and <queryparameters> blocks are
                            // read; each may hold <allow param=...> and <deny param=...> children,
                            // and any other child is skipped.
                            foreach (XmlNode childNode in node.ChildNodes)
                            {
                                if (childNode.NodeType == XmlNodeType.Element)
                                {
                                    if (childNode.Name == "formparameters")
                                    {
                                        XmlNode formparameters = childNode;

                                        // Allow parameters                
                                        XmlNodeList list = formparameters.SelectNodes("allow");
                                        // SelectNodes("allow") matches only the direct <allow>
                                        // children of this block.
                                        if (list != null)
                                        {
                                            foreach (XmlNode parameter in list)
                                            {
                                                if (parameter.Attributes["param"] == null)
                                                {
                                                    // Each <allow> must carry a param attribute; the
                                                    // first one without it stops the whole load.
                                                    throw new Exception("[CheckParameters.LoadSettings]: <allow> Missing param parameter.");
                                                }

                                                // Names are lowercased because CheckKey lowercases
                                                // the request key before lookup. The stored "*"
                                                // value is only a presence marker, since AddAllowed
                                                // copies keys alone. A param of "*" itself, once
                                                // merged, makes CheckKey accept any name.
                                                string param = parameter.Attributes["param"].Value.ToLowerCSafe();

                                                if (path != null)
                                                {
                                                    EnsureTable(newFormAllowedByPath, path)[param] = "*";
                                                }
                                                if (page != null)
                                                {
                                                    EnsureTable(newFormAllowedByPage, page)[param] = "*";
                                                }
                                            }
                                        }

                                        // Deny parameters                
                                        XmlNodeList listDeny = formparameters.SelectNodes("deny");
                                        if (listDeny != null)
                                        {
                                            foreach (XmlNode parameter in listDeny)
                                            {
                                                if (parameter.Attributes["param"] == null)
                                                {
                                                    throw new Exception("[CheckParameters.LoadSettings]: <deny> Missing param parameter.");
                                                }

                                                // Denied names go into separate tables; a deny of
                                                // "*" makes DenyAll true for this path or page,
                                                // which stops the upward walk in CheckPath and
                                                // rejects every name that is not explicitly allowed.
                                                string param2 = parameter.Attributes["param"].Value.ToLowerCSafe();

                                                if (path != null)
                                                {
                                                    EnsureTable(newFormDeniedByPath, path)[param2] = "*";
                                                }
                                                if (page != null)
                                                {
                                                    EnsureTable(newFormDeniedByPage, page)[param2] = "*";
                                                }

                                            }
                                        }
                                    }

                                    else if (childNode.Name == "queryparameters")
                                    {
                                        // Query string rules are parsed exactly like form rules
                                        // but written into the query tables.
                                        XmlNode queryparameters = childNode;

                                        // Allow parameters                
                                        XmlNodeList list = queryparameters.SelectNodes("allow");
                                        if (list != null)
                                        {
                                            foreach (XmlNode parameter in list)
                                            {
                                                if (parameter.Attributes["param"] == null)
                                                {
                                                    throw new Exception("[CheckParameters.LoadSettings]: <allow> Missing param parameter.");
                                                }

                                                string param = parameter.Attributes["param"].Value.ToLowerCSafe();

                                                if (path != null)
                                                {
                                                    EnsureTable(newQueryAllowedByPath, path)[param] = "*";
                                                }
                                                if (page != null)
                                                {
                                                    EnsureTable(newQueryAllowedByPage, page)[param] = "*";
                                                }
                                            }
                                        }

                                        // Deny parameters                
                                        XmlNodeList listDeny = queryparameters.SelectNodes("deny");
                                        if (listDeny != null)
                                        {
                                            foreach (XmlNode parameter in listDeny)
                                            {
                                                if (parameter.Attributes["param"] == null)
                                                {
                                                    throw new Exception("[CheckParameters.LoadSettings]: <deny> Missing param parameter.");
                                                }

                                                string param = parameter.Attributes["param"].Value.ToLowerCSafe();

                                                if (path != null)
                                                {
                                                    EnsureTable(newQueryDeniedByPath, path)[param] = "*";
                                                }
                                                if (page != null)
                                                {
                                                    EnsureTable(newQueryDeniedByPage, page)[param] = "*";
                                                }
                                            }
                                        }
                                    }
                                }

                            }
                        }
                    }
                }
            }
            finally
            {
                // Runs even when parsing threw, so all eight fields become non-null and Load will
                // not retry the file.
                mFormAllowedByPath = newFormAllowedByPath;
                mFormDeniedByPath = newFormDeniedByPath;
                mQueryAllowedByPath = newQueryAllowedByPath;
                mQueryDeniedByPath = newQueryDeniedByPath;
                mFormAllowedByPage = newFormAllowedByPage;
                mFormDeniedByPage = newFormDeniedByPage;
                mQueryAllowedByPage = newQueryAllowedByPage;
                mQueryDeniedByPage = newQueryDeniedByPage;
            }

            // Recorded only after a parse that did not throw.
            mConfigurationFile = filepath;
        }

        #endregion


        #region "Public methods"


        /// <summary>
        /// Checks the path for given request. Unvalid request is redirected to 404 page.
        /// </summary>
        /// <param name="path">Path to check</param>
        public static bool CheckPath(string path)
        {
            // Redirecting variant: a failed check either throws or goes to
            // RequestHelper.Respond404, as chosen by ReportParameters.
            return CheckPath(path, true);
        }


        /// <summary>
        /// Checks the path for given request. Unvalid request is redirected to 404 page.
        /// </summary>
        /// <param name="path">Path to check</param>
        /// <param name="redirect">If true, invlaid request is redirected to 404 page</param>
        public static bool CheckPath(string path, bool redirect)
        {
            List<string> invalidFormParams = null;
            List<string> invalidQueryParams = null;

            // The lists stay null unless CheckKey rejects a name, and the exception message prints
            // a section only for non-null lists.
            bool check = CheckPath(path, ref invalidFormParams, ref invalidQueryParams);

            // If allowed or invalid
            if (redirect && !check)
            {
                // Log or redirect invalid request
                if (ReportParameters)
                {
                    // The path is passed and the url left null, so the message names the current
                    // path.
                    throw new InvalidParametersException(invalidFormParams, invalidQueryParams, path, null);
                }
                else
                {
                    RequestHelper.Respond404();
                }
            }

            // Without redirect the caller receives the result and decides what to do.
            return check;
        }


        /// <summary>
        /// Checker for standard CMS based constraints of URL parameters and Form parameters.
        /// </summary>
        /// <param name="path">Path to check</param>
        /// <param name="invalidFormParams">[Output] List of invalid form parameters</param>
        /// <param name="invalidQueryParams">[Output] List of invalid query parameters</param>
        public static bool CheckPath(string path, ref List<string> invalidFormParams, ref List<string> invalidQueryParams)
        {
            // If not allowed, return OK
            if (!AllowCheck)
            {
                // With checking off every request is accepted and the output lists are left
                // untouched.
                return true;
            }

            // Load must run before the tables are read, and it can switch AllowCheck off when
            // parameters.config is missing, hence the second test.
            Load();
            if (!AllowCheck)
            {
                return true;
            }

            // Check the page for invalid parameters
            bool check = true;

            // Lowercasing makes both the cache key and the rule lookups case-insensitive, matching
            // how LoadSettings stored paths.
            path = path.ToLowerCSafe();

            // Form parameters                       
            SafeDictionary<string, string> allowedKeys = mFormAllAllowedByPath[path];
            // The merged table for this exact path is built once and reused by later requests for
            // the same path until LoadSettings clears the cache.
            if (allowedKeys == null)
            {
                allowedKeys = new SafeDictionary<string, string>();

                // The walk starts at the requested path and climbs through parent paths, applying
                // the subtree rule (path plus "/%") at each level. Because AddAllowed and
                // AddDenied never overwrite a name, the first verdict found wins: deeper levels
                // beat ancestors, and within one level allow beats deny. Example: for "/news",
                // with "/news/%" allowing id and "/news" denying id, id is set to "" first and the
                // deny leaves it alone.
                string fullPath = path;
                bool first = true;

                // Go through recursive
                while (true)
                {
                    // Default for this node
                    AddAllowed(allowedKeys, mFormAllowedByPath[fullPath.TrimEnd('/') + "/%"]);
                    // The exact-path table is consulted only for the requested path itself, never
                    // for ancestors; TrimEnd('/') above makes "/" map to "/%" and "/news/" to
                    // "/news/%".
                    if (first)
                    {
                        AddAllowed(allowedKeys, mFormAllowedByPath[fullPath]);
                    }
                    AddDenied(allowedKeys, mFormDeniedByPath[fullPath.TrimEnd('/') + "/%"]);
                    if (first)
                    {
                        AddDenied(allowedKeys, mFormDeniedByPath[fullPath]);
                    }

                    // If everything denied
                    if (DenyAll(mFormDeniedByPath[fullPath]))
                    {
                        // A deny of "*" in the exact table of the current level ends the walk, so
                        // no ancestor rule can add further names; this test runs at every level,
                        // not just the first.
                        break;
                    }

                    // If everything currently denied or reached the root
                    if (DenyAll(mFormDeniedByPath[fullPath.TrimEnd('/') + "/%"]) || (fullPath == "/") || (fullPath == ""))
                    {
                        // A subtree deny of "*" also stops the climb, as does reaching "/" or the
                        // empty path, which ends the loop once GetParentPath arrives at one of
                        // them.
                        break;
                    }

                    fullPath = TreePathUtils.GetParentPath(fullPath);
                    first = false;
                }

                // Add all allowed keys
                mFormAllAllowedByPath[path] = allowedKeys;
            }

            // Every posted form key is checked even after a failure, so the list collects all
            // rejected names. With no applicable rules the merged table is empty and every named
            // key is rejected, unlike CheckPage.
            foreach (string key in HttpContext.Current.Request.Form.AllKeys)
            {
                if (!CheckKey(key, allowedKeys, ref invalidFormParams))
                {
                    check = false;
                }
            }


            // Query string parameters                       
            allowedKeys = mQueryAllAllowedByPath[path];
            // Query rules are merged the same way from the query tables, so a path may accept a
            // name in the form and reject it in the query string.
            if (allowedKeys == null)
            {
                allowedKeys = new SafeDictionary<string, string>();

                string fullPath = path;
                bool first = true;

                // Go through recursive
                while (true)
                {
                    // Default for this node
                    AddAllowed(allowedKeys, mQueryAllowedByPath[fullPath.TrimEnd('/') + "/%"]);
                    if (first)
                    {
                        AddAllowed(allowedKeys, mQueryAllowedByPath[fullPath]);
                    }
                    AddDenied(allowedKeys, mQueryDeniedByPath[fullPath.TrimEnd('/') + "/%"]);
                    if (first)
                    {
                        AddDenied(allowedKeys, mQueryDeniedByPath[fullPath]);
                    }

                    // If everything denied
                    if (DenyAll(mQueryDeniedByPath[fullPath]))
                    {
                        break;
                    }

                    // If everything currently denied or reached the root
                    if (DenyAll(mQueryDeniedByPath[fullPath.TrimEnd('/') + "/%"]) || (fullPath == "/") || (fullPath == ""))
                    {
                        break;
                    }

                    fullPath = TreePathUtils.GetParentPath(fullPath);
                    first = false;
                }

                // Add all allowed keys
                mQueryAllAllowedByPath[path] = allowedKeys;
            }
            // Query keys also meet the "/%" defaults merged during the walk, so the alias path and
            // language parameters usually pass here.
            foreach (string key in HttpContext.Current.Request.QueryString.AllKeys)
            {
                if (!CheckKey(key, allowedKeys, ref invalidQueryParams))
                {
                    check = false;
                }
            }

            return check;
        }


        /// <summary>
        /// Checks the page for given request. Unvalid request is redirected to 404 page.
        /// </summary>
        /// <param name="url">Page URL</param>
        public static bool CheckPage(string url)
        {
            return CheckPage(url, true);
        }


        /// <summary>
        /// Checks the page for given request. Unvalid request is redirected to 404 page.
        /// </summary>
        /// <param name="url">Page URL</param>
        /// <param name="redirect">If true, invlaid request is redirected to 404 page</param>
        public static bool CheckPage(string url, bool redirect)
        {
            List<string> invalidFormParams = null;
            List<string> invalidQueryParams = null;

            bool check = CheckPage(url, ref invalidFormParams, ref invalidQueryParams);

            // If allowed or invalid
            if (redirect && !check)
            {
                // Log or redirect invalid request
                if (ReportParameters)
                {
                    throw new InvalidParametersException(invalidFormParams, invalidQueryParams, null, url);
                }
                else
                {
                    RequestHelper.Respond404();
                }
            }

            return check;
        }


        /// <summary>
        /// Checker for standard CMS based constraints of URL parameters and Form parameters.
        /// </summary>
        /// <param name="url">Page URL</param>
        /// <param name="invalidFormParams">[Output] List of invalid form parameters</param>
        /// <param name="invalidQueryParams">[Output] List of invalid query parameters</param>
        public static bool CheckPage(string url, ref List<string> invalidFormParams, ref List<string> invalidQueryParams)
        {
            // If not allowed, return OK
            if (!AllowCheck)
            {
                return true;
            }

            Load();
            if (!AllowCheck)
            {
                return true;
            }

            bool check = true;

            // Page rules are keyed by the URL without query string, application path or leading
            // slashes, so page values in the configuration must be written in that form.
            url = URLHelper.RemoveApplicationPath(URLHelper.RemoveQuery(url)).TrimStart('/');

            if (url.StartsWithCSafe("~/"))
            {
                // A remaining "~/" prefix is removed as well; for example "~/cmspages/x.aspx"
                // becomes "cmspages/x.aspx".
                url = url.Substring(2);
            }

            string cleanURL = url.ToLowerCSafe();

            SafeDictionary<string, string> allowedKeys = mFormAllAllowedByPage[cleanURL];

            // If no record found in cache
            if (allowedKeys == null)
            {
                // Create new record
                allowedKeys = new SafeDictionary<string, string>();
                // Unlike CheckPath there is no walk: only rules for this exact page apply, allow
                // before deny, so a name both allowed and denied ends up allowed.
                AddAllowed(allowedKeys, mFormAllowedByPage[cleanURL]);
                AddDenied(allowedKeys, mFormDeniedByPage[cleanURL]);

                mFormAllAllowedByPage[cleanURL] = allowedKeys;
            }

            // An empty merged table means no rule names this page, and then form keys are not
            // checked at all; a page with any rule rejects every key it does not allow, unless "*"
            // is allowed.
            if (allowedKeys.Count > 0)
            {
                foreach (string key in HttpContext.Current.Request.Form.AllKeys)
                {
                    if (!CheckKey(key, allowedKeys, ref invalidFormParams))
                    {
                        check = false;
                    }
                }
            }

            // Form and query caches are kept apart, both keyed by the same cleaned URL.
            allowedKeys = mQueryAllAllowedByPage[cleanURL];

            // If no record found in cache
            if (allowedKeys == null)
            {
                // Create new record
                allowedKeys = new SafeDictionary<string, string>();
                AddAllowed(allowedKeys, mQueryAllowedByPage[cleanURL]);
                AddDenied(allowedKeys, mQueryDeniedByPage[cleanURL]);

                mQueryAllAllowedByPage[cleanURL] = allowedKeys;
            }

            // Query keys follow the same rule; the path defaults are not merged for pages, so the
            // alias path and language parameters must be allowed explicitly where a page has query
            // rules.
            if (allowedKeys.Count > 0)
            {
                foreach (string key in HttpContext.Current.Request.QueryString.AllKeys)
                {
                    if (!CheckKey(key, allowedKeys, ref invalidQueryParams))
                    {
                        check = false;
                    }
                }
            }

            return check;
        }


        /// <summary>
        /// Checks given key for constraints stored in allowedKeys.
        /// </summary>
        /// <param name="key">Key for check</param>
        /// <param name="allowedKeys">Allowed keys for this check</param>
        /// <param name="invalidList">[Output] List of invalid parameters</param>
        private static bool CheckKey(string key, SafeDictionary<string, string> allowedKeys, ref List<string> invalidList)
        {
            // Null keys, which ASP.NET reports for nameless items such as a bare "?flag", are
            // always accepted.
            if (key != null)
            {
                // Example with allowedKeys {id:"", debug:DENIED}: "ID" maps to "" and passes, and
                // "debug" hits DENIED and fails. "page" finds nothing and falls back to the "*"
                // entry, which is absent, so it fails too; had "*" been allowed with value "",
                // "page" would pass.
                string allow = allowedKeys[key.ToLowerCSafe()];
                bool invalid = false;

                // Deny current key
                if (allow == DENIED)
                {
                    invalid = true;
                }
                else if (allow == null)
                {
                    allow = allowedKeys["*"];

                    // Deny all
                    if ((allow == null) || (allow == CheckParameters.DENIED))
                    {
                        invalid = true;
                    }
                }

                // Invalid key
                if (invalid)
                {
                    // The list is created on first use, so callers can tell from null that no name
                    // in that collection failed.
                    if (invalidList == null)
                    {
                        invalidList = new List<string>();
                    }
                    invalidList.Add(key);
                }

                return !invalid;
            }

            return true;
        }


        /// <summary>
        /// Returns true if all items are denied.
        /// </summary>
        /// <param name="denied">Denied items table</param>
        private static bool DenyAll(SafeDictionary<string, string> denied)
        {
            // A missing table means nothing is denied at that level; any "*" entry, whatever its
            // value, counts as denying everything.
            if (denied == null)
            {
                return false;
            }
            return (denied["*"] != null);
        }


        /// <summary>
        /// Adds all allowed items to the given results. 
        /// </summary>
        /// <param name="result">Result table</param>
        /// <param name="allowed">Allowed items</param>
        private static void AddAllowed(SafeDictionary<string, string> result, SafeDictionary<string, string> allowed)
        {
            // Only names are copied, with "" as the allowed marker; a name already present keeps
            // its earlier verdict, which gives precedence to the first level processed.
            if (allowed != null)
            {
                foreach (string key in allowed.Keys)
                {
                    if (result[key] == null)
                    {
                        result[key] = "";
                    }
                }
            }
        }


        /// <summary>
        /// Adds all denied items to the given results. 
        /// </summary>
        /// <param name="result">Result table</param>
        /// <param name="denied">Denied items</param>
        private static void AddDenied(SafeDictionary<string, string> result, SafeDictionary<string, string> denied)
        {
            // Denied names get the DENIED marker unless the name already has a verdict, so an
            // earlier allow for the same name survives.
            if (denied != null)
            {
                foreach (string key in denied.Keys)
                {
                    if (result[key] == null)
                    {
                        result[key] = DENIED;
                    }
                }
            }
        }
        #endregion
    }
}
