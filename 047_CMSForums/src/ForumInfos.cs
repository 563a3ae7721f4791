using System;
using System.Data;

using CMS.DataEngine;

namespace CMS.Forums
{
    /// <summary>
    /// A group of forums of a site (table Forums_ForumGroup).
    /// </summary>
    [Serializable]
    public class ForumGroupInfo : AbstractInfo<ForumGroupInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "forums.forumgroup";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ForumGroupInfoProvider), OBJECT_TYPE, "forums.forumgroup", "GroupID", null, null, "GroupName", "GroupDisplayName", null, "GroupSiteID", null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public ForumGroupInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public ForumGroupInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the group.
        /// </summary>
        public virtual int GroupID
        {
            get { return GetIntegerValue("GroupID", 0); }
            set { SetValue("GroupID", value); }
        }


        /// <summary>
        /// ID of the site.
        /// </summary>
        public virtual int GroupSiteID
        {
            get { return GetIntegerValue("GroupSiteID", 0); }
            set { SetValue("GroupSiteID", value); }
        }
    }


    /// <summary>
    /// Saves the forum groups.
    /// </summary>
    public class ForumGroupInfoProvider : AbstractInfoProvider<ForumGroupInfo, ForumGroupInfoProvider>
    {
        /// <summary>
        /// Inserts or updates the object.
        /// </summary>
        public static void SetForumGroupInfo(ForumGroupInfo info)
        {
            ProviderObject.SetInfo(info);
        }
    }


    /// <summary>
    /// A forum of a group (table Forums_Forum).
    /// </summary>
    [Serializable]
    public class ForumInfo : AbstractInfo<ForumInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "forums.forum";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ForumInfoProvider), OBJECT_TYPE, "forums.forum", "ForumID", null, null, "ForumName", "ForumDisplayName", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public ForumInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public ForumInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the forum.
        /// </summary>
        public virtual int ForumID
        {
            get { return GetIntegerValue("ForumID", 0); }
            set { SetValue("ForumID", value); }
        }


        /// <summary>
        /// ID of the forum group.
        /// </summary>
        public virtual int ForumGroupID
        {
            get { return GetIntegerValue("ForumGroupID", 0); }
            set { SetValue("ForumGroupID", value); }
        }


        /// <summary>
        /// ID of the document the forum belongs to, 0 for none.
        /// </summary>
        public virtual int ForumDocumentID
        {
            get { return GetIntegerValue("ForumDocumentID", 0); }
            set { SetValue("ForumDocumentID", (value > 0) ? (object)value : null); }
        }
    }


    /// <summary>
    /// Saves the forums and their roles.
    /// </summary>
    public class ForumInfoProvider : AbstractInfoProvider<ForumInfo, ForumInfoProvider>
    {
        /// <summary>
        /// Inserts or updates the object.
        /// </summary>
        public static void SetForumInfo(ForumInfo info)
        {
            ProviderObject.SetInfo(info);
        }


        /// <summary>
        /// Lets the role moderate/post in the forum (Forums_ForumRoles).
        /// </summary>
        public static void AddRoleToForum(int roleId, int forumId)
        {
            ConnectionHelper.ExecuteQuery("forums.forum.addroletoforum", new object[,] { { "@RoleID", roleId, null }, { "@ForumID", forumId, null } });
        }
    }


    /// <summary>
    /// A post of a forum (table Forums_ForumPost).
    /// </summary>
    [Serializable]
    public class ForumPostInfo : AbstractInfo<ForumPostInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "forums.forumpost";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ForumPostInfoProvider), OBJECT_TYPE, "forums.forumpost", "PostId", null, null, "PostSubject", "PostSubject", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public ForumPostInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public ForumPostInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the post.
        /// </summary>
        public virtual int PostId
        {
            get { return GetIntegerValue("PostId", 0); }
            set { SetValue("PostId", value); }
        }


        /// <summary>
        /// ID of the forum.
        /// </summary>
        public virtual int PostForumID
        {
            get { return GetIntegerValue("PostForumID", 0); }
            set { SetValue("PostForumID", value); }
        }


        /// <summary>
        /// ID of the parent post, 0 for a thread.
        /// </summary>
        public virtual int PostParentID
        {
            get { return GetIntegerValue("PostParentID", 0); }
            set { SetValue("PostParentID", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// ID of the author, 0 for an anonymous one.
        /// </summary>
        public virtual int PostUserID
        {
            get { return GetIntegerValue("PostUserID", 0); }
            set { SetValue("PostUserID", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// ID of the approving user, 0 for none.
        /// </summary>
        public virtual int PostApprovedByUserID
        {
            get { return GetIntegerValue("PostApprovedByUserID", 0); }
            set { SetValue("PostApprovedByUserID", (value > 0) ? (object)value : null); }
        }
    }


    /// <summary>
    /// Saves the forum posts.
    /// </summary>
    public class ForumPostInfoProvider : AbstractInfoProvider<ForumPostInfo, ForumPostInfoProvider>
    {
        /// <summary>
        /// Inserts or updates the object.
        /// </summary>
        public static void SetForumPostInfo(ForumPostInfo info)
        {
            ProviderObject.SetInfo(info);
        }
    }


    /// <summary>
    /// A subscription to a forum or post (table Forums_ForumSubscription).
    /// </summary>
    [Serializable]
    public class ForumSubscriptionInfo : AbstractInfo<ForumSubscriptionInfo>
    {
        /// <summary>
        /// Object type.
        /// </summary>
        public const string OBJECT_TYPE = "forums.forumsubscription";


        /// <summary>
        /// Type information.
        /// </summary>
        public static ObjectTypeInfo TYPEINFO = new ObjectTypeInfo(typeof(ForumSubscriptionInfoProvider), OBJECT_TYPE, "forums.forumsubscription", "SubscriptionID", null, null, null, "SubscriptionEmail", null, null, null, null);


        /// <summary>
        /// Creates an empty object.
        /// </summary>
        public ForumSubscriptionInfo()
            : base(TYPEINFO)
        {
        }


        /// <summary>
        /// Creates the object from a row of its table.
        /// </summary>
        public ForumSubscriptionInfo(DataRow dr)
            : base(TYPEINFO, dr)
        {
        }


        /// <summary>
        /// ID of the subscription.
        /// </summary>
        public virtual int SubscriptionID
        {
            get { return GetIntegerValue("SubscriptionID", 0); }
            set { SetValue("SubscriptionID", value); }
        }


        /// <summary>
        /// ID of the forum.
        /// </summary>
        public virtual int SubscriptionForumID
        {
            get { return GetIntegerValue("SubscriptionForumID", 0); }
            set { SetValue("SubscriptionForumID", value); }
        }


        /// <summary>
        /// ID of the post, 0 for the whole forum.
        /// </summary>
        public virtual int SubscriptionPostID
        {
            get { return GetIntegerValue("SubscriptionPostID", 0); }
            set { SetValue("SubscriptionPostID", (value > 0) ? (object)value : null); }
        }


        /// <summary>
        /// ID of the subscribed user, 0 for an e-mail only.
        /// </summary>
        public virtual int SubscriptionUserID
        {
            get { return GetIntegerValue("SubscriptionUserID", 0); }
            set { SetValue("SubscriptionUserID", (value > 0) ? (object)value : null); }
        }
    }


    /// <summary>
    /// Saves the forum subscriptions.
    /// </summary>
    public class ForumSubscriptionInfoProvider : AbstractInfoProvider<ForumSubscriptionInfo, ForumSubscriptionInfoProvider>
    {
        /// <summary>
        /// Inserts or updates the object.
        /// </summary>
        public static void SetForumSubscriptionInfo(ForumSubscriptionInfo info)
        {
            ProviderObject.SetInfo(info);
        }
    }
}
