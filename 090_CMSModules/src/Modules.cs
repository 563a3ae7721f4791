// The namespace of the modules part. No type of it is used yet by a built file; GetFilePage imports the
// namespace, which this declaration makes known.
namespace CMS.Modules
{
}
