using System.Collections;
using System.Web.UI;

namespace CMS.Controls
{
    /// <summary>
    /// Handler of an action without arguments.
    /// </summary>
    public delegate void ActionEventHandler();


    /// <summary>
    /// Filter of the data of a control: a control registered under its name whose where condition and order the filtered
    /// controls take (InitDataProperties) and reload on a change.
    /// </summary>
    public abstract class CMSAbstractBaseFilterControl : UserControl
    {
        /// <summary>Raised when the filter changes.</summary>
        public event ActionEventHandler OnFilterChanged;

        /// <summary>Where condition of the filter.</summary>
        public virtual string WhereCondition { get; set; }

        /// <summary>Order of the filter.</summary>
        public virtual string OrderBy { get; set; }

        /// <summary>Name the filter is registered under.</summary>
        public virtual string FilterName { get; set; }


        /// <summary>
        /// Registers the filter under its name (or ID).
        /// </summary>
        protected override void OnInit(System.EventArgs e)
        {
            CMSControlsHelper.SetFilter(string.IsNullOrEmpty(FilterName) ? ID : FilterName, this);
            base.OnInit(e);
        }


        /// <summary>
        /// Gives the filtered control the filter's where condition and order.
        /// </summary>
        public virtual void InitDataProperties(CMSAbstractMenuProperties control)
        {
            if (!string.IsNullOrEmpty(WhereCondition))
            {
                control.WhereCondition = string.IsNullOrEmpty(control.WhereCondition) ? WhereCondition : "(" + control.WhereCondition + ") AND (" + WhereCondition + ")";
            }
            if (!string.IsNullOrEmpty(OrderBy))
            {
                control.OrderBy = OrderBy;
            }
        }


        /// <summary>
        /// Raises OnFilterChanged.
        /// </summary>
        protected void RaiseOnFilterChanged()
        {
            OnFilterChanged?.Invoke();
        }
    }
}
