// The namespace of the e-commerce provider interfaces. No type of it is used yet by a built file;
// ShoppingCartInfoProvider imports the namespace, which this declaration makes known.
namespace CMS.IECommerce
{
}
