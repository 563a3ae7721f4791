using System;
using System.Web;
using CMS.SettingsProvider;
using CMS.SiteProvider;
using CMS.GlobalHelper;

namespace CMS.UIControls
{
    #region "Enums"

    /// <summary>
    /// Tab with active content.
    /// </summary>
    public enum PropertyTabEnum
    {
        /// <summary>
        /// General tab - Document title, Document name, etc.
        /// </summary>
        General = 0,

        /// <summary>
        /// URLs
        /// </summary>
        URLs = 1,

        /// <summary>
        /// Template
        /// </summary>
        Template = 2,

        /// <summary>
        /// Metadata - Document metadata.
        /// </summary>
        Metadata = 3,

        /// <summary>
        /// Categories - Document categories.
        /// </summary>
        Categories = 4,

        /// <summary>
        /// Document navigation.
        /// </summary>
        Menu = 5,

        /// <summary>
        /// Document workflow tab.
        /// </summary>
        Workflow = 6,

        /// <summary>
        /// Versions - Document version history.
        /// </summary>
        Versions = 7,

        /// <summary>
        /// Relationships - List of related documents.
        /// </summary>
        RelatedDocs = 8,

        /// <summary>
        /// Relationships - List of documents related to this document.
        /// </summary>
        LinkedDocs = 9,

        /// <summary>
        /// Security settings.
        /// </summary>
        Security = 10,

        /// <summary>
        /// Attachments
        /// </summary>
        Attachments = 11,

        /// <summary>
        /// Document language versions
        /// </summary>
        Languages = 12,

        /// <summary>
        /// Document personalization variants
        /// </summary>
        Variants = 13,

        /// <summary>
        /// Document wireframe
        /// </summary>
        Wireframe = 14
    }


    /// <summary>
    /// Used for documents scheduling.
    /// </summary>
    public enum SchedulingModeEnum
    {
        /// <summary>
        /// Once.
        /// </summary>
        Once = 0,


        /// <summary>
        /// Seconds.
        /// </summary>
        Seconds = 1,


        /// <summary>
        /// Minutes.
        /// </summary>
        Minutes = 2,


        /// <summary>
        /// Hours.
        /// </summary>
        Hours = 3,


        /// <summary>
        /// Days.
        /// </summary>
        Days = 4,


        /// <summary>
        /// Weeks.
        /// </summary>
        Weeks = 5,


        /// <summary>
        /// Months.
        /// </summary>
        Months = 6,


        /// <summary>
        /// Month Special.
        /// </summary>
        MonthSpec = 7,


        /// <summary>
        /// Month day.
        /// </summary>
        MonthDate = 8,

        /// <summary>
        /// Years.
        /// </summary>
        Years = 9
    }


    /// <summary>
    /// Used for indicating document status.
    /// </summary>
    public enum PageStatusEnum
    {
        /// <summary>
        /// Document is completed.
        /// </summary>
        Complete = 0,


        /// <summary>
        /// Under Construction.
        /// </summary>
        UnderConstruction = 1,


        /// <summary>
        /// Waiting for review.
        /// </summary>
        RequestReview = 2
    }


    /// <summary>
    /// Tab with active content in Custom table item editing.
    /// </summary>
    public enum ViewTabEnum
    {
        /// <summary>
        /// Preview tab.
        /// </summary>
        View = 0,

        /// <summary>
        /// Validation tab.
        /// </summary>
        Validate = 1
    }


    /// <summary>
    /// Tab with active content in Validation editing.
    /// </summary>
    public enum ValidationTabEnum
    {
        /// <summary>
        /// HTML validation
        /// </summary>
        HTML = 0,

        /// <summary>
        /// CSS validation
        /// </summary>
        CSS = 1,

        /// <summary>
        /// External links validation
        /// </summary>
        Links = 2,

        /// <summary>
        /// WAI validation
        /// </summary>
        Accessibility = 3
    }


    /// <summary>
    /// Tab with active content in Products editing.
    /// </summary>
    public enum ProductTabEnum
    {
        /// <summary>
        /// General properties tab
        /// </summary>
        General = 0,

        /// <summary>
        /// Attachments tab
        /// </summary>
        Attachments = 1,

        /// <summary>
        /// Metadata editing tab
        /// </summary>
        Metadata = 2,

        /// <summary>
        /// Categories tab
        /// </summary>
        Categories = 3,

        /// <summary>
        /// Related products tab
        /// </summary>
        RelatedProducts = 4,

        /// <summary>
        /// Tax classes tab
        /// </summary>
        TaxClasses = 5,

        /// <summary>
        /// Volume discounts tab
        /// </summary>
        VolumeDiscounts = 6,

        /// <summary>
        /// Pickable options tab
        /// </summary>
        Options = 7,

        /// <summary>
        /// Workflow tab
        /// </summary>
        Workflow = 8,

        /// <summary>
        /// Versions tab
        /// </summary>
        Versions = 9,

        /// <summary>
        /// Documents tab
        /// </summary>
        Documents = 10,

        /// <summary>
        /// Preview tab
        /// </summary>
        Preview = 11,

        /// <summary>
        /// Live site
        /// </summary>
        LiveSite = 12
    }


    /// <summary>
    /// Tab with active content in A/B testing editing.
    /// </summary>
    public enum AnalyticsTabEnum
    {
        /// <summary>
        /// Test properties tab
        /// </summary>
        Settings = 0,

        /// <summary>
        /// Web analytics tab
        /// </summary>
        ABTests = 1
    }

    #endregion


    /// <summary>
    /// Represents Context for UI environment.
    /// </summary>
    public class UIContext : AbstractContext<UIContext>
    {
        private static IContext mContextObject;


        /// <summary>
        /// Context object reference.
        /// </summary>
        public static IContext ContextObject
        {
            get
            {
                // Created lazily on first access and then reused; two threads reaching this at
                // once may each create an instance.
                return mContextObject ?? (mContextObject = new UIContext());
            }
        }


        /// <summary>
        /// Constructor
        /// </summary>
        private UIContext()
        {
        }


        /// <summary>
        /// Gets and sets the property tab from context
        /// </summary>
        public static PropertyTabEnum PropertyTab
        {
            get
            {
                // Reads the per-request value first and falls back to the cookie.
                return GetPropertyTab();
            }
            set
            {
                // Sets both the per-request value and the cookie that remembers the tab.
                SetPropertyTab(value);
            }
        }


        /// <summary>
        /// Gets and sets the analytics tab from context
        /// </summary>
        public static AnalyticsTabEnum AnalyticsTab
        {
            get
            {
                return GetAnalyticsTab();
            }
            set
            {
                SetAnalyticsTab(value);
            }
        }


        /// <summary>
        /// Gets and sets the view tab from context
        /// </summary>
        public static ViewTabEnum ViewTab
        {
            get
            {
                return GetViewTab();
            }
            set
            {
                SetViewTab(value);
            }
        }


        /// <summary>
        /// Gets and sets the validation tab from context
        /// </summary>
        public static ValidationTabEnum ValidationTab
        {
            get
            {
                return GetValidationTab();
            }
            set
            {
                SetValidationTab(value);
            }
        }


        /// <summary>
        /// Gets and sets the product tab from context
        /// </summary>
        public static ProductTabEnum ProductTab
        {
            get
            {
                return GetProductTab();
            }
            set
            {
                SetProductTab(value);
            }
        }


        /// <summary>
        /// Gets the current analytics tab active from context
        /// </summary>
        public static AnalyticsTabEnum GetAnalyticsTab()
        {
            // The request-level value takes precedence over the cookie, so a tab set earlier in
            // the same request wins.
            object tab = RequestStockHelper.GetItem("CMSAnalyticsTab", true);

            // This initial value is always replaced below; when no cookie is present the default
            // comes from code 1 instead.
            AnalyticsTabEnum analyticsTab = AnalyticsTabEnum.ABTests;

            if (tab == null)
            {
                // A missing or non-numeric cookie falls back to code 1, unlike the other tabs,
                // which fall back to 0.
                analyticsTab = AnalyticsTabCode.ToEnum(ValidationHelper.GetInteger(CookieHelper.GetValue("CMSAnalyticsTab"), 1));

                // The result is cached for the rest of the request so the cookie is parsed only
                // once.
                RequestStockHelper.Add("CMSAnalyticsTab", analyticsTab, true);
            }
            else
            {
                analyticsTab = (AnalyticsTabEnum)tab;
            }

            return analyticsTab;
        }


        /// <summary>
        /// Sets the analytics tab as an active one.
        /// </summary>
        public static void SetAnalyticsTab(AnalyticsTabEnum value)
        {
            // The new tab is stored for this request before the cookie is written, so later reads
            // in the same request see it at once.
            RequestStockHelper.Add("CMSAnalyticsTab", value, true);

            // Remember last tab
            int code = AnalyticsTabCode.FromEnum(value);

            // The cookie expires one day after it is written, so the remembered tab is lost after
            // a day without a change.
            CookieHelper.SetValue("CMSAnalyticsTab", code.ToString(), DateTime.Now.AddDays(1));
        }


        /// <summary>
        /// Sets the property tab as an active one.
        /// </summary>
        public static void SetPropertyTab(PropertyTabEnum value)
        {
            // The new value is stored for this request first, so later reads here skip the cookie.
            RequestStockHelper.Add("CMSPropertyTab", value, true);

            // Remember last tab
            int code = PropertyTabCode.FromEnum(value);

            CookieHelper.SetValue("CMSPropertyTab", code.ToString(), DateTime.Now.AddDays(1));
        }


        /// <summary>
        /// Gets the current property tab active from context.
        /// </summary>
        public static PropertyTabEnum GetPropertyTab()
        {
            object tab = RequestStockHelper.GetItem("CMSPropertyTab", true);

            PropertyTabEnum propertyTab = PropertyTabEnum.General;

            if (tab == null)
            {
                // A missing or non-numeric cookie gives code 0.
                propertyTab = PropertyTabCode.ToEnum(ValidationHelper.GetInteger(CookieHelper.GetValue("CMSPropertyTab"), 0));

                // Caching the result means a cookie changed later in the same request is not read
                // again.
                RequestStockHelper.Add("CMSPropertyTab", propertyTab, true);
            }
            else
            {
                propertyTab = (PropertyTabEnum)tab;
            }

            return propertyTab;
        }


        /// <summary>
        /// Gets the current view tab active from context.
        /// </summary>
        public static ViewTabEnum GetViewTab()
        {
            object tab = RequestStockHelper.GetItem("CMSViewTab", true);

            ViewTabEnum viewTab = ViewTabEnum.View;

            if (tab == null)
            {
                // A missing or non-numeric cookie gives code 0.
                viewTab = ViewTabCode.ToEnum(ValidationHelper.GetInteger(CookieHelper.GetValue("CMSViewTab"), 0));

                // The parsed tab is cached for the rest of the request.
                RequestStockHelper.Add("CMSViewTab", viewTab, true);
            }
            else
            {
                viewTab = (ViewTabEnum)tab;
            }

            return viewTab;
        }


        /// <summary>
        /// Sets the view tab as an active one.
        /// </summary>
        public static void SetViewTab(ViewTabEnum value)
        {
            // Stored for this request first, then remembered in a one-day cookie as a numeric
            // code.
            RequestStockHelper.Add("CMSViewTab", value, true);

            // Remember last tab
            int code = ViewTabCode.FromEnum(value);

            CookieHelper.SetValue("CMSViewTab", code.ToString(), DateTime.Now.AddDays(1));
        }


        /// <summary>
        /// Gets the current validation tab active from context.
        /// </summary>
        public static ValidationTabEnum GetValidationTab()
        {
            object tab = RequestStockHelper.GetItem("CMSValidationTab", true);

            ValidationTabEnum validationTab = ValidationTabEnum.HTML;

            if (tab == null)
            {
                // A missing or non-numeric cookie gives code 0.
                validationTab = ValidationTabCode.ToEnum(ValidationHelper.GetInteger(CookieHelper.GetValue("CMSValidationTab"), 0));

                // The parsed tab is cached for the rest of the request.
                RequestStockHelper.Add("CMSValidationTab", validationTab, true);
            }
            else
            {
                validationTab = (ValidationTabEnum)tab;
            }

            return validationTab;
        }


        /// <summary>
        /// Sets the validation tab as an active one.
        /// </summary>
        public static void SetValidationTab(ValidationTabEnum value)
        {
            // Stored for this request first, then remembered in a one-day cookie as a numeric
            // code.
            RequestStockHelper.Add("CMSValidationTab", value, true);

            // Remember last tab
            int code = ValidationTabCode.FromEnum(value);

            CookieHelper.SetValue("CMSValidationTab", code.ToString(), DateTime.Now.AddDays(1));
        }


        /// <summary>
        /// Gets the current product tab active from context.
        /// </summary>
        public static ProductTabEnum GetProductTab()
        {
            object tab = RequestStockHelper.GetItem("CMSProductTab", true);

            ProductTabEnum productTab = ProductTabEnum.General;

            if (tab == null)
            {
                // A missing or non-numeric cookie gives code 0.
                productTab = ProductTabCode.ToEnum(ValidationHelper.GetInteger(CookieHelper.GetValue("CMSProductTab"), 0));

                // The parsed tab is cached for the rest of the request.
                RequestStockHelper.Add("CMSProductTab", productTab, true);
            }
            else
            {
                productTab = (ProductTabEnum)tab;
            }

            return productTab;
        }


        /// <summary>
        /// Sets the product tab as an active one.
        /// </summary>
        public static void SetProductTab(ProductTabEnum value)
        {
            // Stored for this request first, then remembered in a one-day cookie as a numeric
            // code.
            RequestStockHelper.Add("CMSProductTab", value, true);

            // Remember last tab
            int code = ProductTabCode.FromEnum(value);

            CookieHelper.SetValue("CMSProductTab", code.ToString(), DateTime.Now.AddDays(1));
        }


        /// <summary>
        /// Registers the predefined column type for context properties.
        /// </summary>
        protected override void RegisterColumns()
        {
            base.RegisterColumns();

            // Only the property tab is registered as a context column; the other tabs are
            // reachable only through their static properties.
            RegisterColumn<PropertyTabEnum>("PropertyTab", m => PropertyTab);
        }
    }
}
