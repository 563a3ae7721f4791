namespace CMS.PortalEngine
{
    /// <summary>
    /// View mode got only when it is read: PortalContext.ViewMode on the first read of Value.
    /// </summary>
    public class ViewModeOnDemand
    {
        private ViewModeEnum mValue = ViewModeEnum.Unknown;


        /// <summary>
        /// The view mode.
        /// </summary>
        public ViewModeEnum Value
        {
            get { return (mValue != ViewModeEnum.Unknown) ? mValue : (mValue = PortalContext.ViewMode); }
            set { mValue = value; }
        }
    }
}
