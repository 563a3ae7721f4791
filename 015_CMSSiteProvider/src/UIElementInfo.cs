/*
 * Declares the data object stored under object type cms.uielement and registers it so the data
 * engine can build it from that name. TYPEINFO uses ElementID as the ID column and ElementName for
 * both names. Its last two arguments pair the ElementResourceID column with
 * ResourceInfo.OBJECT_TYPE, which ties every element to a resource as its parent. Because the
 * parent is referenced through that constant, renaming the resource object type carries over here.
 */
using System;
using System.Data;

using CMS;
using CMS.DataEngine;
using CMS.SiteProvider;

[assembly: RegisterObjectType(typeof(UIElementInfo), UIElementInfo.OBJECT_TYPE)]

namespace CMS.SiteProvider
{
    /// <summary>
    /// Element of the user interface of a resource (table CMS_UIElement), granted to roles through CMS_RoleUIElement.
    /// </summary>
    [Serializable]
    public class UIElementInfo : AbstractInfo<UIElementInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "cms.uielement";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(UIElementInfoProvider), OBJECT_TYPE, "cms.uielement", "ElementID", null, null, "ElementName", "ElementName", null, null, "ElementResourceID", ResourceInfo.OBJECT_TYPE);


        public UIElementInfo()
            : base(TYPEINFO)
        {
        }


        public UIElementInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        public virtual int ElementID
        {
            // Falls back to 0 when the column holds no value.
            get { return GetIntegerValue("ElementID", 0); }
            set { SetValue("ElementID", value); }
        }


        public virtual string ElementName
        {
            get { return GetStringValue("ElementName", ""); }
            set { SetValue("ElementName", value); }
        }


        public virtual int ElementResourceID
        {
            // Holds the ResourceId of the owning resource, per the pairing in TYPEINFO; an unset
            // value reads as 0.
            get { return GetIntegerValue("ElementResourceID", 0); }
            set { SetValue("ElementResourceID", value); }
        }
    }
}
