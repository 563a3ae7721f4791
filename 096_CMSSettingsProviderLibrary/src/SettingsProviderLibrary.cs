// The namespace of the settings provider library. No type of it is used yet by a built file;
// ShoppingCartInfoProvider imports the namespace, which this declaration makes known.
namespace CMS.SettingsProviderLibrary
{
}
