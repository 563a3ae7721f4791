// The namespace of localization (cultures of the newer generation). No type of it is used yet by a built
// file; e-commerce info classes import the namespace, which this declaration makes known.
namespace CMS.Localization
{
}
