using System.Data;

using CMS.DataEngine;

namespace CMS.EmailEngine
{
    /// <summary>
    /// E-mails of the queue (table CMS_Email).
    /// </summary>
    public class EmailInfoProvider
    {
        /// <summary>
        /// Numbers of the e-mails matching the where condition, per site: columns EmailSiteID and EmailCount
        /// (query cms.email.selectcountforsites).
        /// </summary>
        /// <param name="where">Where condition, null for all e-mails</param>
        public static DataSet GetEmailCountForSites(string where)
        {
            return ConnectionHelper.GetConnection().ExecuteQuery("cms.email.selectcountforsites", null, where);
        }
    }
}
