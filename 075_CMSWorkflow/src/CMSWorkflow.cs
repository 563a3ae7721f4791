// The namespace of the workflow part. No type of it is used yet by a built file; 002's
// CustomWorkflowHandler imports the namespace, which this declaration makes known.
namespace CMS.Workflow
{
}
