using System;
using System.Collections.Generic;

using CMS.SettingsProvider;


namespace CMS.Forums
{
    /// <summary>
    /// Forums module - Object types
    /// </summary>
    public static class ForumsObjectType
    {
        #region "Special object types"

        /// <summary>
        /// Forums meta value - use to copy/delete all forums module objects
        /// </summary>
        public const string GROUP_FORUMS = "##FORUMS##";

        #endregion


        #region "Object types"

        /// <summary>
        /// Object type for forum group info object.
        /// </summary>
        public const string FORUMGROUP = "forums.forumgroup";


        /// <summary>
        /// Object type for forum group info object.
        /// </summary>
        public const string GROUPFORUMGROUP = "forums.groupforumgroup";


        /// <summary>
        /// Object type for forum info object.
        /// </summary>
        public const string FORUM = "forums.forum";


        /// <summary>
        /// Object type for forum info object in group context.
        /// </summary>
        public const string GROUPFORUM = "forums.groupforum";


        /// <summary>
        /// Object type for forum post info object.
        /// </summary>
        public const string FORUMPOST = "forums.forumpost";


        /// <summary>
        /// Object type for forum subscription info objects.
        /// </summary>
        public const string FORUMSUBSCRIPTION = "forums.forumsubscription";


        /// <summary>
        /// Object type for forum subscription with post info objects.
        /// </summary>
        public const string FORUMSUBSCRIPTIONWITHPOST = "forums.forumsubscriptionwithpost";


        /// <summary>
        /// Object type for forum attachment info objects.
        /// </summary>
        public const string FORUMATTACHMENT = "forums.forumattachment";


        /// <summary>
        /// Object type for forum user favorites info objects.
        /// </summary>
        public const string FORUMUSERFAVORITES = "forums.forumuserfavorites";

        
        /// <summary>
        /// Object type for forum role for info objects.
        /// </summary>
        public const string FORUMROLE = "forums.forumrole";

        
        /// <summary>
        /// Object type for forum moderator info objects.
        /// </summary>
        public const string FORUMMODERATOR = "forums.forummoderator";  

        #endregion


        #region "Methods"

        /// <summary>
        /// Returns list of processed data types. Use NULL for all objects.
        /// </summary>
        /// <param name="objectTypes">Object types for processing</param>
        public static List<string> GetTypes(string objectTypes)
        {
            // The list starts empty and is returned as is when nothing matches, so a null or empty
            // input yields an empty list, not every type, whatever the summary says.
            List<string> result = new List<string>();

            if (objectTypes != null)
            {
                // Entries are matched exactly: no trimming or case folding is done, so "
                // ##FORUMS##" or "##forums##" is not recognised.
                string[] types = objectTypes.Split(';');
                foreach (string type in types)
                {
                    // Empty entries from doubled or trailing separators, as in "##FORUMS##;;", are
                    // skipped.
                    if (type != "")
                    {
                        // Only the meta value is expanded; any other entry, including a plain
                        // forum type such as "forums.forum", falls through and adds nothing.
                        switch (type)
                        {
                            // Expand forums meta value to object types
                            case GROUP_FORUMS:
                                // The expansion leaves out the group-context types, the
                                // subscription-with-post type, and the role and moderator types,
                                // so they are not processed together with the forums group.
                                TypeHelper.AddType(result, FORUMGROUP);
                                TypeHelper.AddType(result, FORUM);
                                TypeHelper.AddType(result, FORUMPOST);
                                TypeHelper.AddType(result, FORUMSUBSCRIPTION);
                                TypeHelper.AddType(result, FORUMATTACHMENT);
                                TypeHelper.AddType(result, FORUMUSERFAVORITES);
                                // Repeating the meta value, as in "##FORUMS##;##FORUMS##", runs
                                // these additions again; the result depends on how
                                // TypeHelper.AddType treats a type that is already in the list.
                                break;
                        }
                    }
                }
            }

            return result;
        }

        #endregion
    }
}
