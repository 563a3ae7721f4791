/*
 * Declares an abstract class EditLayout that adds no members to CMSAbstractPortalUserControl.
 */
using CMS.PortalEngine;

namespace CMS.PortalControls
{
    public abstract class EditLayout : CMSAbstractPortalUserControl
    {
    }
}
