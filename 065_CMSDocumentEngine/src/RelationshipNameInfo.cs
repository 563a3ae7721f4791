using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.DocumentEngine
{
    /// <summary>
    /// A name of relationships between documents (table CMS_RelationshipName, bound to sites by
    /// CMS_RelationshipNameSite).
    /// </summary>
    [Serializable]
    public class RelationshipNameInfo : AbstractInfo<RelationshipNameInfo>
    {
        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(RelationshipNameInfoProvider), "cms.relationshipname", "cms.relationshipname", "RelationshipNameID", null, null, "RelationshipName", "RelationshipDisplayName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public RelationshipNameInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public RelationshipNameInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>ID of the relationship name.</summary>
        public virtual int RelationshipNameId
        {
            get { return GetIntegerValue("RelationshipNameID", 0); }
            set { SetValue("RelationshipNameID", value); }
        }


        /// <summary>Code name of the relationship.</summary>
        public virtual string RelationshipName => GetStringValue("RelationshipName", "");
    }


    /// <summary>
    /// Reads and saves the relationship names and their sites.
    /// </summary>
    public class RelationshipNameInfoProvider : AbstractInfoProvider<RelationshipNameInfo, RelationshipNameInfoProvider>
    {
        /// <summary>
        /// The relationship name with the code name, or null.
        /// </summary>
        public static RelationshipNameInfo GetRelationshipNameInfo(string name)
        {
            return ProviderObject.GetInfoByCodeName(name);
        }


        /// <summary>
        /// Inserts or updates the relationship name.
        /// </summary>
        public static void SetRelationshipNameInfo(RelationshipNameInfo info)
        {
            ProviderObject.SetInfo(info);
        }


        /// <summary>
        /// Allows the relationship name on the site.
        /// </summary>
        public static void AddRelationshipNameToSite(int relationshipNameId, int siteId)
        {
            ConnectionHelper.ExecuteQuery("cms.relationshipname.addtosite", new object[,] { { "@RelationshipNameID", relationshipNameId, null }, { "@SiteID", siteId, null } });
        }
    }


    /// <summary>
    /// Relationships between documents (CMS_Relationship: left and right node, relationship name).
    /// </summary>
    public static class RelationshipProvider
    {
        /// <summary>
        /// Relates the left node to the right one with the relationship name of the ID.
        /// </summary>
        public static void AddRelationship(int leftNodeId, int rightNodeId, int relationshipNameId)
        {
            RelationshipNameInfo name = new ObjectQuery<RelationshipNameInfo>().WhereEquals("RelationshipNameID", relationshipNameId);
            var dc = new DataClass("cms.relationship");
            dc.SetValue("LeftNodeID", leftNodeId);
            dc.SetValue("RightNodeID", rightNodeId);
            dc.SetValue("RelationshipName", name.RelationshipName);
            dc.Insert();
        }
    }
}
