// The namespace of the membership part (users, roles and their contexts). No type of it is used yet by a built
// file; 017's activity logging imports the namespace, which this declaration makes known.
namespace CMS.Membership
{
}
