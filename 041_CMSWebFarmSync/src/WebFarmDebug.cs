using System;
using System.Data;

using CMS.Core;
using CMS.GlobalHelper;

namespace CMS.WebFarmSync
{
    /// <summary>
    /// Debug of the web farm operations: with the app setting CMSDebugWebFarm on, the operations of a
    /// request or worker pass are kept in the log table.
    /// </summary>
    public static class WebFarmDebug
    {
        /// <summary>
        /// Settings of the web farm debug.
        /// </summary>
        public static WebFarmDebugSettings Settings { get; } = new WebFarmDebugSettings();


        /// <summary>
        /// True if the operations of the current request (or thread) are logged.
        /// </summary>
        [ThreadStatic]
        public static bool DebugCurrentRequest;


        /// <summary>
        /// The logged operations (Operation, TextData, BinaryData, Target, Time).
        /// </summary>
        public static DataTable Log { get; } = CreateLog();


        /// <summary>
        /// Logs the operation when the current request is debugged; returns its row, or null.
        /// </summary>
        public static DataRow LogWebFarmOperation(string operation, string textData, BinaryData binaryData, string target)
        {
            if (!DebugCurrentRequest)
            {
                return null;
            }

            lock (Log)
            {
                DataRow dr = Log.NewRow();
                dr["Operation"] = operation;
                dr["TextData"] = textData;
                dr["BinaryData"] = (binaryData != null) ? DataHelper.GetSizeString(binaryData.Length) : null;
                dr["Target"] = target;
                dr["Time"] = DateTime.Now;
                Log.Rows.Add(dr);
                return dr;
            }
        }


        private static DataTable CreateLog()
        {
            var table = new DataTable("WebFarmLog");
            table.Columns.Add("Operation");
            table.Columns.Add("TextData", typeof(object));
            table.Columns.Add("BinaryData");
            table.Columns.Add("Target");
            table.Columns.Add("Time", typeof(DateTime));
            return table;
        }
    }


    /// <summary>
    /// Settings of the web farm debug.
    /// </summary>
    public class WebFarmDebugSettings
    {
        /// <summary>
        /// True when the app setting CMSDebugWebFarm is on.
        /// </summary>
        public bool Enabled
        {
            get
            {
                return ValidationHelper.GetBoolean(SettingsHelper.AppSettings["CMSDebugWebFarm"], false);
            }
        }
    }
}
