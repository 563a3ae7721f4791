// The namespace of the globalization part (countries, states, time zones). No type of it is used yet by a built
// file; GetFilePage imports the namespace, which this declaration makes known.
namespace CMS.Globalization
{
}
