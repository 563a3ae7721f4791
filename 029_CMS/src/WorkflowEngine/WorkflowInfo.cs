using CMS.SettingsProvider;

namespace CMS.WorkflowEngine
{
    /// <summary>
    /// Workflow of documents: the steps of its ID (CMS_WorkflowStep.StepWorkflowID). Workflows keep no settings of their
    /// own here: changes are not published automatically and check-in/check-out is the site's setting.
    /// </summary>
    public partial class WorkflowInfo
    {
        /// <summary>Workflow ID.</summary>
        public int WorkflowID { get; set; }

        /// <summary>Display name.</summary>
        public string WorkflowDisplayName { get; set; } = "";

        /// <summary>True if changes of published documents are published without approval.</summary>
        public bool WorkflowAutoPublishChanges { get; set; }


        /// <summary>
        /// True if the site's documents are checked out for editing (settings key CMSUseCheckinCheckout of the site).
        /// </summary>
        public bool UseCheckInCheckOut(string siteName)
        {
            return SettingsKeyProvider.GetBoolValue(siteName + ".CMSUseCheckinCheckout");
        }
    }
}
