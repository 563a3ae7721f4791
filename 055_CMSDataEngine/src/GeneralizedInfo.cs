using System;
using System.Linq;

namespace CMS.DataEngine
{
    /// <summary>
    /// Public access to the general operations and values of an info object.
    /// </summary>
    public class GeneralizedInfo
    {
        private readonly BaseInfo mInfo;


        /// <summary>
        /// Data container of the object; null for objects that have none.
        /// </summary>
        public virtual IDataClass DataClass
        {
            get
            {
                return null;
            }
        }


        /// <summary>
        /// Class name of the object's data.
        /// </summary>
        public string ObjectClassName
        {
            get
            {
                return mInfo.ObjectClassName;
            }
        }


        /// <summary>
        /// Creates the access to the given object.
        /// </summary>
        protected internal GeneralizedInfo(BaseInfo info)
        {
            mInfo = info;
        }


        /// <summary>
        /// Inserts or updates the object.
        /// </summary>
        public void SetObject()
        {
            mInfo.CallSetObject();
        }


        /// <summary>
        /// Deletes the object.
        /// </summary>
        public void DeleteObject()
        {
            mInfo.CallDeleteObject();
        }


        /// <summary>
        /// ID of the object.
        /// </summary>
        public int ObjectID
        {
            get
            {
                return mInfo.ObjectID;
            }
        }


        /// <summary>
        /// GUID of the object.
        /// </summary>
        public Guid ObjectGUID
        {
            get
            {
                return mInfo.ObjectGUID;
            }
        }


        /// <summary>
        /// Code name of the object.
        /// </summary>
        public string ObjectCodeName
        {
            get
            {
                return mInfo.ObjectCodeName;
            }
        }


        /// <summary>
        /// Display name of the object.
        /// </summary>
        public string ObjectDisplayName
        {
            get
            {
                return mInfo.ObjectDisplayName;
            }
        }


        /// <summary>
        /// Site ID of the object.
        /// </summary>
        public int ObjectSiteID
        {
            get
            {
                return mInfo.ObjectSiteID;
            }
        }


        /// <summary>
        /// Last modification time of the object.
        /// </summary>
        public DateTime ObjectLastModified
        {
            get
            {
                return mInfo.ObjectLastModified;
            }
        }


        /// <summary>
        /// GUID column of the object's type, "[Unknown]" for none.
        /// </summary>
        public string GUIDColumn
        {
            get { return mInfo.GUIDColumn; }
        }


        /// <summary>
        /// Code name column of the object's type, "[Unknown]" for none.
        /// </summary>
        public string CodeNameColumn
        {
            get { return mInfo.CodeNameColumn; }
        }


        /// <summary>
        /// Site ID column of the object's type, "[Unknown]" for none.
        /// </summary>
        public string SiteIDColumn
        {
            get { return mInfo.SiteIDColumn; }
        }


        /// <summary>
        /// The first object of the same type meeting the WHERE condition (all objects for an empty one), null for none.
        /// </summary>
        public BaseInfo GetObject(string where)
        {
            var objects = new InfoObjectCollection(mInfo.TypeInfo.ObjectType) { WhereCondition = where, TopN = 1 };
            return objects.Cast<BaseInfo>().FirstOrDefault();
        }
    }
}
