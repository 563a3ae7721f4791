// The namespace of the resource (culture and string) management part. No type of it is used yet by a built
// file; ContextResolver imports the namespace, which this declaration makes known.
namespace CMS.ResourceManager
{
}
