using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Caching;
using System.Web.UI;

using CMS.Base;
using CMS.DataEngine;
using CMS.DocumentEngine;
using CMS.Globalization;
using CMS.Helpers;
using CMS.IO;
using CMS.LicenseProvider;
using CMS.Membership;
using CMS.Modules;
using CMS.OutputFilter;
using CMS.PortalEngine;
using CMS.SiteProvider;
using CMS.URLRewritingEngine;
using CMS.WebAnalytics;
using CMS.CMSHelper;
using CMS.FileManager;
using CMS.GlobalHelper;
using CMS.ExtendedControls;

namespace CMS.UIControls
{
    /// <summary>
    /// GetFilePage for handling streaming
    /// </summary>
    public abstract class GetFilePage : AbstractCMSPage
    {
        #region "Variables"

        /// <summary>
        /// Flag indicating whether the processing is complete.
        /// </summary>
        protected bool mCompleted = true;
        /// <summary>
        /// A value of -1 means "not yet loaded". Each lazy property below reads its setting or
        /// query value the first time any negative value is seen, so assigning a negative value
        /// makes the property reload on the next read.
        /// </summary>
        protected int mCacheMinutes = -1;
        protected int mClientCacheMinutes = -1;
        protected bool? mRevalidateClientCache;
        protected int mWidth = -1;
        protected int mHeight = -1;
        protected int mMaxSideSize = -1;

        protected bool? mResizeToDevice;

        /// <summary>
        /// The maximum amount of bytes the output stream can take per second. 0 (default value) indicates unlimited amount.
        /// </summary>
        protected int mMaxByteStream;

        protected DocumentBase mDocumentBase;
        protected ViewModeEnum mViewMode = ViewModeEnum.Unknown;


        /// <summary>
        /// This controls how NotFound replies: with a real 404 status when true, or with an empty
        /// page when false.
        /// </summary>
        protected bool throw404WhenNotFound = true;


        /// <summary>
        /// Determines whether the given page can be cached  
        /// </summary>
        protected bool? mAllowCache;


        #region "Ranges"

        private const string HTTP_HEADER_IF_NONE_MATCH = "If-None-Match";
        private const string HTTP_HEADER_IF_MODIFIED_SINCE = "If-Modified-Since";


        static Regex mRangeRegExp;

        /// <summary>
        /// HTTP RFC 2616 regexp used to check if request contains Range http header of the other startbyte-* format.
        /// </summary>
        protected static Regex RangeRegExp
        {
            get
            {
                // The pattern captures only the start offset of a "bytes=start-" header. An empty
                // capture is possible when the header has the "bytes=-suffix" form.
                return mRangeRegExp ?? (mRangeRegExp = RegexHelper.GetRegex("bytes=([0-9]*)-"));
            }
        }

        /// <summary>
        /// Extensions in this list will not be streamed by ranges. Requests for them will stream all.
        /// </summary>
        private static string mExcludedResumableExtensions;

        /// <summary>
        /// Extensions in this list will not be streamed by ranges. Requests for them will stream all.
        /// </summary>
        protected static string ExcludedResumableExtensions
        {
            get
            {
                // This is computed once per application domain and then kept in a static field, so
                // changing the app setting has no effect until a restart.
                if (mExcludedResumableExtensions == null)
                {
                    string excludedResumableExtensions = ValidationHelper.GetString(SettingsHelper.AppSettings["CMSGetFileExcludedResumableExtensions"], string.Empty);

                    // Format into ;ext1;ext2;
                    excludedResumableExtensions = ";" + excludedResumableExtensions.ToLowerCSafe().Trim(';') + ";";
                    mExcludedResumableExtensions = excludedResumableExtensions;
                }

                return mExcludedResumableExtensions;
            }
        }

        #endregion


        /// <summary>
        /// Custom cache item name used for the output data cache.
        /// </summary>
        protected string useCacheItemName = null;

        /// <summary>
        /// If true, response is resized according to the device in which the request comes in.
        /// </summary>
        protected bool deviceResizeIsUsed = false;


        #region "Watermark"

        string mWatermark;

        /// <summary>
        /// The value -1 is not a member of the enum, so it serves as the "not yet loaded" marker
        /// for WatermarkPosition.
        /// </summary>
        ImageHelper.ImagePositionEnum mWatermarkPosition = (ImageHelper.ImagePositionEnum)(-1);

        #endregion
        #endregion


        #region "Properties"

        /// <summary>
        /// Determines whether the given page can be cached
        /// </summary>
        public abstract bool AllowCache { get; set; }


        /// <summary>
        /// Size of the output buffer of the output stream, in bytes.
        /// </summary>
        [Obsolete("This member was not intended for public use.")]
        // ReSharper disable once ConvertToConstant.Global
        public static int BUFFER_SIZE => 65535;


        /// <summary>
        /// Running timeout (in minutes) of the transmission started by this page. Default is 1 minute.
        /// </summary>
        [Obsolete("This member was not intended for public use.")]
        // ReSharper disable once ConvertToConstant.Global
        public static int CONNECTION_TIMEOUT => 1;


        /// <summary>
        /// Interval (in seconds) in which the ASP.NET is being tested whether it's still connected with the client. Default is every 10 seconds.
        /// </summary>
        [Obsolete("This member was not intended for public use.")]
        // ReSharper disable once ConvertToConstant.Global
        public static int CONNECTION_CHECK => 10;


        /// <summary>
        /// When the stream is being limited, this sets the miliseconds to wait by Thread.Sleep between writing of two chunks. 100 is good for dial-up connections.
        /// </summary>
        [Obsolete("This member was not intended for public use.")]
        // ReSharper disable once ConvertToConstant.Global
        public static int STREAM_LIMIT_SLEEP => 100;


        /// <summary>
        /// If One-byte range is requested, this holds the start of the requested range.
        /// </summary>
        [Obsolete("This member was not intended for public use.")]
        // ReSharper disable once ConvertToConstant.Global
        public static int RANGE_START => 0;


        /// <summary>
        /// If One-byte range is requested, this holds the end of the requested range.
        /// </summary>
        [Obsolete("This member was not intended for public use.")]
        // ReSharper disable once ConvertToConstant.Global
        public static int RANGE_END => 1;

        #region "Watermark settings variables"

        /// <summary>
        /// Watermark text. If set to empty string, watermark is not applied.
        /// </summary>
        public string Watermark
        {
            get
            {
                // An empty string is cached like any other value, so the setting is read at most
                // once per page instance. Only a null value triggers a reload.
                return mWatermark ?? (mWatermark = ValidationHelper.GetString(SettingsKeyInfoProvider.GetValue(CurrentSiteName + ".CMSImageWatermark"), ""));
            }
            set
            {
                mWatermark = value;
            }
        }


        /// <summary>
        /// Position of the watermark.
        /// </summary>
        [DefaultValue(ImageHelper.ImagePositionEnum.BottomRight)]
        public ImageHelper.ImagePositionEnum WatermarkPosition
        {
            get
            {
                if (mWatermarkPosition == (ImageHelper.ImagePositionEnum)(-1))
                {
                    mWatermarkPosition = ImageHelper.GetPositionEnum(SettingsKeyInfoProvider.GetValue(CurrentSiteName + ".CMSImageWatermarkPosition"));
                }
                return mWatermarkPosition;
            }
            set
            {
                mWatermarkPosition = value;
            }
        }

        #endregion


        #region "Sending data"

        private ResponseDataSender mSender;

        /// <summary>
        /// Sender used for sending content to client
        /// </summary>
        protected ResponseDataSender Sender
        {
            get { return mSender ?? (mSender = new ResponseDataSender(Context)); }
            set { mSender = value; }
        }


        /// <summary>
        /// Length of data that will be written to output
        /// </summary>
        public long DataLength => Sender.DataLength;


        /// <summary>
        /// Indicates whether this is range request
        /// </summary>
        public bool IsRangeRequest => Sender.IsRangeRequest;


        /// <summary>
        /// Indicates whether requested ranges are valid (satisfiable)
        /// </summary>
        public bool AreRangesValid => Sender.AreRangesValid;


        /// <summary>
        /// Indicates whether the range is one-byte or multipart
        /// </summary>
        public bool IsMultipart => Sender.IsMultipart;


        /// <summary>
        /// Array containing requested ranges in following format:
        /// 2D array [rangeCount,2]<br />
        /// [i, Ranges.RANGE_START] = rangeI.Start;<br />
        /// [i, Ranges.RANGE_END] = rangeI.End;
        /// </summary>
        public long[,] Ranges => Sender.Ranges;


        /// <summary>
        /// Gets whether the End method should be invoked to end response.
        /// </summary>
        protected static bool GetFileEndRequest => RequestHelper.GetFileEndRequest;


        /// <summary>
        /// Indicates whether ranges are to be accepted.
        /// </summary>
        protected bool AcceptRange { get; set; }


        /// <summary>
        /// Indicates whether ranges are to be accepted performance-wise
        /// </summary>
        protected static bool AcceptRanges => ResponseDataSender.AcceptRanges;

        #endregion


        /// <summary>
        /// Document base object.
        /// </summary>
        public virtual DocumentBase DocumentBase => mDocumentBase ?? (mDocumentBase = new DocumentBase(this));


        /// <summary>
        /// Name of the current site. Used when no other sitename is given
        /// </summary>
        public virtual string CurrentSiteName { get { return DocumentBase.CurrentSiteName; } set { DocumentBase.CurrentSiteName = value; } }


        /// <summary>
        /// Site info object of the current site
        /// </summary>
        public virtual SiteInfo CurrentSite => DocumentBase.CurrentSite;


        /// <summary>
        /// Gets the CurrentUserInfo object
        /// </summary>
        public virtual CurrentUserInfo CurrentUser => DocumentBase.CurrentUser;


        /// <summary>
        /// Cache item name.
        /// </summary>
        public virtual string CacheItemName => CacheHelper.GetCacheItemName(null, "getfile", CurrentSiteName, CacheHelper.BaseCacheKey, RequestContext.RawURL);


        /// <summary>
        /// Timeout for the on-server cache, in minutes.
        /// </summary>
        public virtual int CacheMinutes
        {
            get
            {
                if (mCacheMinutes < 0)
                {
                    mCacheMinutes = CacheHelper.CacheImageMinutes(CurrentSiteName);
                    // When caching is not allowed, the timeout is forced to 0 even if the site
                    // setting is positive. SaveOutputDataToCache relies on this, because it stores
                    // data only when CacheMinutes is greater than 0.
                    if (!AllowCache)
                    {
                        mCacheMinutes = 0;
                    }
                }
                return mCacheMinutes;
            }
            set
            {
                mCacheMinutes = value;
            }
        }


        /// <summary>
        /// Timeout (in minutes) for the client cache, testing when was the file last modified.
        /// </summary>
        public virtual int ClientCacheMinutes
        {
            get
            {
                if (mClientCacheMinutes < 0)
                {
                    mClientCacheMinutes = CacheHelper.ClientCacheMinutes(CurrentSiteName);
                    if (!AllowCache)
                    {
                        mClientCacheMinutes = 0;
                    }
                }
                return mClientCacheMinutes;
            }
            set
            {
                mClientCacheMinutes = value;
            }
        }


        /// <summary>
        /// Determines whether the client cache is enabled
        /// </summary>
        public virtual bool AllowClientCache => DocumentBase.AllowClientCache();


        /// <summary>
        /// Determines whether the client cache should be revalidated on each request
        /// </summary>
        public virtual bool RevalidateClientCache
        {
            get
            {
                if (!mRevalidateClientCache.HasValue)
                {
                    mRevalidateClientCache = CacheHelper.RevalidateClientCache(CurrentSiteName);
                }
                return mRevalidateClientCache.Value;
            }
            set
            {
                mRevalidateClientCache = value;
            }
        }


        /// <summary>
        /// Item name used for output cache
        /// </summary>
        public virtual string OutputDataCacheItemName => "fileoutputdata|" + CacheHelper.GetCacheItemName(useCacheItemName, CacheHelper.GetBaseCacheKey(false, true), SiteContext.CurrentSiteName, RequestContext.RawURL);


        /// <summary>
        /// Width of the resized image.
        /// </summary>
        public virtual int Width
        {
            get
            {
                if (mWidth < 0)
                {
                    mWidth = QueryHelper.GetInteger("width", 0);
                }
                return mWidth;
            }
            set
            {
                mWidth = value;
            }
        }


        /// <summary>
        /// Height of the resized image.
        /// </summary>
        public virtual int Height
        {
            get
            {
                if (mHeight < 0)
                {
                    mHeight = QueryHelper.GetInteger("height", 0);
                }
                return mHeight;
            }
            set
            {
                mHeight = value;
            }
        }


        /// <summary>
        /// Max. side of the resized image.
        /// </summary>
        public virtual int MaxSideSize
        {
            get
            {
                if (mMaxSideSize < 0)
                {
                    mMaxSideSize = QueryHelper.GetInteger("maxsidesize", 0);
                }
                return mMaxSideSize;
            }
            set
            {
                mMaxSideSize = value;
            }
        }


        /// <summary>
        /// Determines whether the resizing should adjust to the current device screen.
        /// </summary>
        public virtual bool ResizeToDevice
        {
            get
            {
                if (!mResizeToDevice.HasValue)
                {
                    var resizeEnum = ImageHelper.GetResizeEnum(QueryHelper.GetString("resizemode", "auto"));
                    // Any resize mode other than "auto" turns off device resizing. A missing
                    // "resizemode" value falls back to "auto", so device resizing is on by
                    // default.
                    mResizeToDevice = resizeEnum == ImageResizeEnum.auto;
                }

                return mResizeToDevice.Value;
            }
            set
            {
                mResizeToDevice = value;
            }
        }


        /// <summary>
        /// ETag returned as a Etag HTTP header.
        /// </summary>
        public virtual string ETag { get; set; }


        /// <summary>
        /// The maximum amount of bytes the output stream can take per second. 0 (default value) indicates unlimited amount.
        /// </summary>
        public virtual int MaxByteStream
        {
            get
            {
                return mMaxByteStream;
            }
            set
            {
                mMaxByteStream = value;
            }
        }


        /// <summary>
        /// Current page view Mode.
        /// </summary>
        public virtual ViewModeEnum ViewMode
        {
            get
            {
                // Cache current mode - improve performance
                if (mViewMode == ViewModeEnum.Unknown)
                {
                    mViewMode = PortalContext.ViewMode;
                }
                return mViewMode;
            }
            set
            {
                mViewMode = value;
            }
        }


        /// <summary>
        /// If true, exceptions are being logged into the event log.
        /// Correctness of the request and output integrity cannot be guaranteed if set to false.
        /// </summary>
        public virtual bool LogExceptions { get; set; }


        /// <summary>
        /// If true, communication exceptions are being logged into the event log.
        /// Correctness of the request and output integrity cannot be guaranteed if set to true.
        /// </summary>
        public virtual bool LogCommunicationExceptions { get; set; }


        /// <summary>
        /// If true, the current view mode is the live site.
        /// </summary>
        protected bool IsLiveSite => mIsLiveSite ?? (mIsLiveSite = ViewMode.IsLiveSite()).GetValueOrDefault();

        private bool? mIsLiveSite;

        #endregion


        #region "Methods"

        /// <summary>
        /// Constructor
        /// </summary>
        protected GetFilePage()
        {
            // Disable standard page features
            IsStandardPage = false;

            // Ranges are accepted by default
            AcceptRange = true;
        }


        protected override void OnPreInit(EventArgs e)
        {
            RequestDebug.LogRequestOperation("OnPreInit");

            base.OnPreInit(e);
        }


        protected override void OnInit(EventArgs e)
        {
            RequestDebug.LogRequestOperation("OnInit");

            base.OnInit(e);
        }


        protected override void OnLoad(EventArgs e)
        {
            RequestDebug.LogRequestOperation("OnLoad");

            base.OnLoad(e);
        }


        protected override void OnPreRender(EventArgs e)
        {
            RequestDebug.LogRequestOperation("OnPreRender");

            base.OnPreRender(e);
        }


        protected override void OnUnload(EventArgs e)
        {
            RequestDebug.LogRequestOperation("OnUnload");

            base.OnUnload(e);
        }


        /// <summary>
        /// Render
        /// </summary>
        /// <param name="writer">Writer</param>
        protected override void Render(HtmlTextWriter writer)
        {
            RequestDebug.LogRequestOperation("Render");

            // Page markup is rendered only when processing was left incomplete. A finished file
            // response must stay exactly the file bytes.
            if (!mCompleted)
            {
                base.Render(writer);
            }
        }


        #region "Protected methods"

        protected static void ValidateCulture()
        {
            var preferredCultureOnDemand = new PreferredCultureOnDemand();
            var lSiteNameOnDemand = new SiteNameOnDemand();
            var lViewModeOnDemand = new ViewModeOnDemand();

            URLRewriter.ValidateCulture(lSiteNameOnDemand, lViewModeOnDemand, preferredCultureOnDemand, null);
        }


        /// <summary>
        /// Disables debugging
        /// </summary>
        protected void DisableDebugging()
        {
            DebugHelper.DisableDebug();

            OutputFilterContext.LogCurrentOutputToFile = false;
        }


        /// <summary>
        /// Loads the sitename from the request
        /// </summary>
        protected virtual void LoadSiteName()
        {
            var sitename = QueryHelper.GetString("sitename", string.Empty);
            // An empty "sitename" parameter leaves the site taken from the document base
            // unchanged.
            if (sitename != String.Empty)
            {
                CurrentSiteName = sitename;
            }
        }


        /// <summary>
        /// Gets the cached output data.
        /// </summary>
        protected virtual byte[] GetCachedOutputData()
        {
            // Returns null when image caching is disabled for the site or not allowed for this
            // page. Callers must then produce the data themselves.
            if (!CacheHelper.CacheImageEnabled(CurrentSiteName) || !AllowCache)
            {
                return null;
            }
            string cacheName = OutputDataCacheItemName;
            byte[] data;
            CacheHelper.TryGetItem(cacheName, out data);
            return data;
        }


        /// <summary>
        /// Saves output data to the cache.
        /// </summary>
        protected virtual void SaveOutputDataToCache(byte[] data, CMSCacheDependency cd)
        {
            // Null data is never stored. Items are dropped after an absolute CacheMinutes period,
            // and CacheImageAllowed can reject data that is too large.
            if (data != null && CacheMinutes > 0 && CacheHelper.CacheImageAllowed(CurrentSiteName, data.Length))
            {
                string cacheName = OutputDataCacheItemName;
                CacheHelper.Add(cacheName, data, cd, DateTime.Now.AddMinutes(CacheMinutes), Cache.NoSlidingExpiration, CacheHelper.CacheItemPriority);
            }
        }


        /// <summary>
        /// Gets the base cache key.
        /// </summary>
        protected virtual string GetBaseCacheKey()
        {
            // This must run before deviceResizeIsUsed is read. It sets that flag as a side effect,
            // and the key must then include the device profile so that images resized for
            // different devices do not share one cache entry.
            HandleDeviceResize();

            string baseKey = CacheHelper.BaseCacheKey;

            if (deviceResizeIsUsed)
            {
                baseKey = $"{baseKey}|deviceprofilename|{DeviceContext.CurrentDeviceProfileName}";
            }
            return baseKey;
        }


        /// <summary>
        /// If true, adds device resize features to the file request.
        /// </summary>
        protected virtual void HandleDeviceResize()
        {
            if (ResizeToDevice)
            {
                // Calling this more than once is harmless. Once MaxSideSize holds the device size,
                // a second pass returns the same value.
                MaxSideSize = HandleDeviceDimension(MaxSideSize);
            }
        }


        /// <summary>
        /// Gets new cache dependency.
        /// </summary>
        /// <param name="dependencies">List of item dependencies</param>
        protected virtual CMSCacheDependency GetCacheDependency(List<string> dependencies)
        {
            // The flag is valid only after HandleDeviceResize has run, normally through
            // GetBaseCacheKey. The dependencies list passed in is modified in place.
            if (deviceResizeIsUsed)
            {
                dependencies.Add("deviceimage");
                dependencies.Add("cms.deviceprofile|byname|" + DeviceContext.CurrentDeviceProfileName);
            }

            return CacheHelper.GetCacheDependency(dependencies);
        }


        /// <summary>
        /// Sets up the Cacheability HTTP header
        /// </summary>
        protected virtual void SetCacheability()
        {
            // Expires is set to now here. SetTimeStamps can later move it forward by
            // ClientCacheMinutes when client caching is allowed.
            Response.Cache.SetExpires(DateTime.Now);
            // When no ETag is set, a new random GUID is sent with each response. A later
            // If-None-Match will then never equal it in ETagsMatch.
            Response.Cache.SetETag(!String.IsNullOrEmpty(ETag) ? ETag : Guid.NewGuid().ToString());
            Response.Cache.SetCacheability(HttpCacheability.Public);
            SetRevalidation();
        }


        /// <summary>
        /// Sets revalidation depending on the RevalidateCache property.
        /// </summary>
        protected virtual void SetRevalidation()
        {
            if (RevalidateClientCache)
            {
                Response.Cache.SetRevalidation(HttpCacheRevalidation.AllCaches);
            }
            else
            {
                Response.Cache.SetRevalidation(HttpCacheRevalidation.None);
            }
        }


        /// <summary>
        /// Sets client cache.
        /// </summary>
        /// <param name="lastModified">Last modification timestamp</param>
        /// <param name="publicCache">Indicates whether cache is available for anonymous response</param>
        protected virtual void SetTimeStamps(DateTime lastModified, bool publicCache = true)
        {
            // Set time stamps for client cache
            var expires = DateTime.Now;

            Response.Cache.SetLastModified(lastModified);
            Response.Cache.SetCacheability(publicCache ? HttpCacheability.Public : HttpCacheability.ServerAndPrivate);

            if (AllowClientCache)
            {
                expires = DateTime.Now.AddMinutes(ClientCacheMinutes);
            }

            Response.Cache.SetExpires(expires);
        }


        /// <summary>
        /// Sets Content-Disposition HTTP header to attachment. Attachment width is fully qualified URL.
        /// </summary>
        /// <param name="fileName">Filename to set in the dialog</param>
        protected virtual void SetDisposition(string fileName, string extension)
        {
            HTTPHelper.SetFileDisposition(fileName, extension);
        }


        protected virtual void CompleteRequest()
        {
            if (GetFileEndRequest)
            {
                RequestHelper.EndResponse();
            }
            else
            {
                RequestHelper.CompleteRequest();
            }

            // This flag makes Render skip output. It is set even when the response is completed
            // without ending it, so no page markup is added after the file data.
            mCompleted = true;
        }


        /// <summary>
        /// Writes file to output stream using the Sender.
        /// </summary>
        /// <param name="filepath">Full path to the file to write</param>
        /// <param name="returnOutputData">If true, data is returned from the function</param>
        protected virtual byte[] WriteFile(string filepath, bool returnOutputData = false)
        {
            // Initialize the sender
            SetupSender();

            return Sender.WriteFile(filepath, returnOutputData);
        }


        /// <summary>
        /// Writes data to output stream using Sender.
        /// </summary>
        /// <param name="data">File content</param>
        protected virtual void WriteBytes(byte[] data)
        {
            // Initialize the sender
            SetupSender();

            Sender.WriteBytes(data);
        }



        /// <summary>
        /// Gets range specified in request header.
        /// </summary>
        /// <param name="size">Length of the entire file</param>
        /// <param name="currentContext">Current context</param>
        protected virtual long[,] GetRange(long size, HttpContext currentContext)
        {
            // Initialize the sender
            SetupSender();

            return Sender.GetRange(size, currentContext);
        }


        /// <summary>
        /// Responds with 404 error.
        /// </summary>
        protected virtual void NotFound()
        {
            // When this is off, a minimal empty HTML document is written with the default status
            // instead of a 404.
            if (throw404WhenNotFound)
            {
                RequestHelper.Respond404();
            }
            else
            {
                Response.Write("<html></html>");
            }
        }


        /// <summary>
        /// Responds with the 304 Not Modified status code.
        /// </summary>
        /// <param name="eTag">ETag to use</param>
        /// <param name="publicCache">If true, the cache is public; private otherwise</param>
        protected virtual void RespondNotModified(string eTag, bool publicCache = true)
        {
            var currResponse = HttpContext.Current.Response;
            // A 304 status is set directly on the current response, and the request is then
            // completed so that no body follows.
            currResponse.StatusCode = 304;
            currResponse.Cache.SetCacheability(publicCache ? HttpCacheability.Public : HttpCacheability.ServerAndPrivate);
            currResponse.Cache.SetETag(eTag);

            RequestDebug.LogRequestOperation("304NotModified", eTag);

            CompleteRequest();
        }


        /// <summary>
        /// Indicated whether client cache is outdated.
        /// </summary>
        /// <param name="eTag">ETag to look up in the cache</param>
        /// <param name="lastModified">Modification timestamp</param>
        protected virtual bool ETagsMatch(string eTag, DateTime lastModified)
        {
            var requestETag = RequestHelper.GetHeader(HTTP_HEADER_IF_NONE_MATCH, null);
            var ifModifiedSince = RequestHelper.GetHeader(HTTP_HEADER_IF_MODIFIED_SINCE, null);

            DateTime cachedModified;

            // Returns true only when all four conditions hold: an If-Modified-Since header is
            // present, the request's If-None-Match equals eTag exactly, the date before any ";"
            // parses, and lastModified is not later than that date. A request with no
            // If-Modified-Since never matches, even when the ETag is equal.
            if (
                (ifModifiedSince != null) &&
                (requestETag == eTag) &&
                (DateTime.TryParse(ifModifiedSince.Split(";".ToCharArray())[0], out cachedModified)) &&
                (lastModified.ToUniversalTime() <= cachedModified.ToUniversalTime().AddSeconds(1)))
            {
                // Not modified, let browser know using 304 response
                return true;
            }

            return false;
        }


        /// <summary>
        /// Gets whether the extension can't be parsed by ranges.
        /// </summary>
        /// <param name="extension">Extension of the file</param>
        protected virtual bool IsExtensionExcludedFromRanges(string extension)
        {
            if (extension == null)
            {
                extension = string.Empty;
            }

            // Format as ";png;avi;" with no other formats or dots
            extension = extension.ToLowerCSafe().TrimStart('.');
            // The excluded list may hold entries with or without a leading dot, so both ";png;"
            // and ";.png;" forms are checked. A null or empty extension becomes ";;", which
            // matches only if the setting leaves an empty entry between two separators.
            return (ExcludedResumableExtensions.Contains(";" + extension + ";")) || (ExcludedResumableExtensions.Contains(";." + extension + ";"));
        }


        /// <summary>
        /// Determines whether the mime type of the current request matches the mime type required by the request.
        /// </summary>
        /// <param name="atInfo">Attachment info</param>
        /// <returns>True if matches, false otherwise. If redirection paramters are given and not met, redirects and returns false.</returns>
        protected bool CheckRequiredMimeType(AttachmentInfo atInfo)
        {
            string requiredType = QueryHelper.GetString("requiredtype", string.Empty);
            if (!String.IsNullOrEmpty(requiredType))
            {
                // This assumes the attachment MIME type has a "type/subtype" form. When
                // requiredsubtype is given, mimeInfo[1] is read.
                var mimeInfo = atInfo.AttachmentMimeType.Split("/".ToCharArray());
                string requiredSubType = QueryHelper.GetString("requiredsubtype", string.Empty);

                if (mimeInfo[0] != requiredType || (!string.IsNullOrEmpty(requiredSubType) && mimeInfo[1] != requiredSubType))
                {
                    string defaultFilePath = QueryHelper.GetString("defaultfilepath", string.Empty);

                    // Only application-relative "~" paths and root-relative "/" paths are accepted
                    // for the redirect, so a query value cannot send the visitor to an absolute
                    // or protocol-relative ("//host") external URL.
                    bool filePathOk = defaultFilePath.StartsWithCSafe("~") || (defaultFilePath.StartsWithCSafe("/") && !defaultFilePath.StartsWithCSafe("//") && !defaultFilePath.StartsWithCSafe("/\\"));
                    if (String.IsNullOrEmpty(defaultFilePath) || !filePathOk)
                    {
                        // A mismatch with no usable default path returns false and leaves the
                        // decision to the caller. After a redirect, control reaches "return true"
                        // only if the redirect returns.
                        return false;
                    }

                    // Redirect to the URL
                    URLHelper.Redirect(UIHelper.ResolveImageUrl(defaultFilePath));
                }
            }

            return true;
        }


        /// <summary>
        /// Verifies whether the device settings can improve the maxSideSize and updates the maxSideSize variable according to the result.
        /// </summary>
        /// <param name="maxSideSize">Input max side size</param>
        protected int HandleDeviceDimension(int maxSideSize)
        {
            bool resizeToDevice = SettingsKeyInfoProvider.GetBoolValue(SiteContext.CurrentSiteName + ".CMSResizeImagesToDevice");
            if (resizeToDevice)
            {
                var device = DeviceContext.CurrentDeviceProfile;
                if (device != null)
                {
                    // The larger preview side is used as the limit. For example, a 320×480 profile
                    // gives 480.
                    int deviceMaxSide = Math.Max(device.ProfilePreviewWidth, device.ProfilePreviewHeight);
                    if (deviceMaxSide > 0)
                    {
                        // A requested size of 0 means "no limit", so the device size applies.
                        // Otherwise the device size replaces the request only when it is smaller:
                        // a request of 1000 becomes 480, but a request of 300 stays 300.
                        if ((maxSideSize == 0) || (deviceMaxSide < maxSideSize))
                        {
                            // This flag also changes the cache key and the cache dependencies, so
                            // it is set only when the result actually comes from the device.
                            deviceResizeIsUsed = true;
                            return deviceMaxSide;
                        }
                    }
                }
            }

            return maxSideSize;
        }

        #endregion


        #region "Private methods"

        /// <summary>
        /// This copies the page's current settings onto the Sender before each write or range call,
        /// so changes made after an earlier call still take effect.
        /// </summary>
        private void SetupSender()
        {
            Sender.AcceptRange = AcceptRange;
            Sender.LogCommunicationExceptions = LogCommunicationExceptions;
            Sender.LogExceptions = LogExceptions;
            Sender.MaxByteStream = MaxByteStream;
        }

        #endregion

        #endregion
    }
}
