using System;
using System.Data;

using CMS.DataEngine;
using CMS.SettingsProvider;

namespace CMS.FormEngine
{
	/// <summary>
    /// Associated type provider for CMS.AlternativeForm
    /// </summary>
    public static class AlternativeFormObjectType
    {
        #region "Constants - Object types"

        /// <summary>
        /// Object type constant
        /// </summary>
        public const string ALTERNATIVEFORM = "alternativeform.form";

        #endregion


        #region "Static methods"

        /// <summary>
        /// Handles object creation from DataRow
        /// </summary>
        /// <param name="objectRow">DataRow where first 2 columns are ClassID and primary key column</param>
        /// <param name="objectType">Object type</param>
        /// <param name="infoObj">CMS Object</param>
        public static void GetObject(DataRow objectRow, string objectType, ref IInfoObject infoObj)
        {
            // The ref overload replaces infoObj outright, so a caller's earlier value is lost and
            // becomes null for any other object type.
            infoObj = GetObject(objectRow, objectType);
        }


        /// <summary>
        /// Handles object creation from DataRow
        /// </summary>
        /// <param name="objectRow">DataRow where first 2 columns are ClassID and primary key column</param>
        /// <param name="objectType">Object type</param>
        public static IInfoObject GetObject(DataRow objectRow, string objectType)
        {
            // Postprocess object type
            objectType = objectType.ToLower();

            // Any type other than ALTERNATIVEFORM leaves this null.
            IInfoObject infoObj = null;

            // Resolve object type
            if (infoObj == null)
            {
                // The match holds only because ALTERNATIVEFORM is all lower case; an upper-case
                // letter in the constant would make every request miss. A null objectType throws
                // at ToLower before this point.
                switch (objectType)
                {
                    case ALTERNATIVEFORM:
                        // The row is handed over as given; its column layout is not checked here.
                        infoObj = new AlternativeFormInfo(objectRow);
                        break;
                }
            }

            // Return created info
            return infoObj;
        }

        #endregion
    }
}
