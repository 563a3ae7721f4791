// The namespace CMS.WorkflowEngine, imported by built files (040 PathMacroroMethods) that use none of its types yet;
// its classes (029_CMS/src/WorkflowEngine) are not in the build. Remove this file when the first of them comes in.
namespace CMS.WorkflowEngine
{
}
