/*
 * Rewrites the stored parameter definition of every form user control and saves each one. An
 * inherited control, one with a positive parent ID, keeps only the difference between its parent's
 * parameters and its own merged parameters. Any other control has its parameters parsed into a
 * form definition and written back out as regenerated XML.
 */
using System;
using CMS.Base;
using CMS.DataEngine;
using CMS.FormEngine.Internal;
using CMS.IO;
using CMS.Synchronization;

namespace CMS.FormEngine.Internal
{

    /// <summary>
    /// Helper class used to provide "backward compatibility" when restoring data to the database (e.g. by import or staging).
    /// </summary>
    public static class BackwardCompatibilityImportHelper
    {
        #region "Public methods"

        /// <summary>
        /// Refresh form user controls parameters.
        /// </summary>
        public static void RefreshFormControlsParameters()
        {
            // Every control is refreshed and then saved, whether or not its parameters changed.
            InfoDataSet<FormUserControlInfo> formControls = FormUserControlInfoProvider.GetAllFormUserControls();

            foreach (FormUserControlInfo formControl in formControls)
            {
                RefreshFormControlParameters(formControl);
                // Saving after the refresh stores the recalculated parameters.
                FormUserControlInfoProvider.SetFormUserControlInfo(formControl);
            }
        }
        #endregion

        #region "Private methods"

        /// <summary>
        /// Refresh form user control parameters.
        /// </summary>
        /// <param name="formControl">Form user control object</param>
        internal static void RefreshFormControlParameters(FormUserControlInfo formControl)
        {
            if (formControl == null)
            {
                return;
            }

            // A parent ID of zero or less marks a base control, which goes to the else branch.
            if (formControl.UserControlParentID > 0)
            {
                FormUserControlInfo parentControl = FormUserControlInfoProvider.GetFormUserControlInfo(formControl.UserControlParentID);
                // If the parent cannot be loaded, the parameters are left as they are.
                if (parentControl != null)
                {
                    string formDefinitionDifference = FormHelper.GetFormDefinitionDifference(parentControl.UserControlParameters, formControl.UserControlMergedParameters, true);
                    // An empty difference keeps the existing parameters instead of blanking them.
                    if (!String.IsNullOrEmpty(formDefinitionDifference))
                    {
                        formControl.UserControlParameters = formDefinitionDifference;
                    }
                }
            }
            else
            {
                // Parsing the parameters and serializing them again rebuilds the stored definition
                // from its parsed form.
                FormInfo dummyForm = new FormInfo(formControl.UserControlParameters);
                formControl.UserControlParameters = dummyForm.GetXmlDefinition();
            }
        }

        #endregion


    }
}
