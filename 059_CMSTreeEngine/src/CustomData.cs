namespace CMS.TreeEngine
{
    using System;
    using System.Collections;
    using System.Xml;

    /// <summary>
    /// Represents custom document data.
    /// </summary>
    public class CustomData
    {
        /// <summary>
        /// Hashtable with custom data.
        /// </summary>
        protected Hashtable mData = new Hashtable();

        /// <summary>
        /// Whole document data represented as string. In this case no other operation with instance of CustomData class can be done
        /// </summary>
        protected string mValue;

        /// <summary>
        /// Gets or sets whole document data represented as string. In this case no other operation with instance of CustomData class can be done
        /// </summary>
        public virtual string Value
        {
            get
            {
                return mValue;
            }
            set
            {
                mValue = value;
                // Setting a raw string, even null, drops every named value, so an instance holds
                // either a raw string or named values but never both.
                mData.Clear();
            }
        }
                 

        /// <summary>
        /// Indexer
        /// </summary>
        public string this[string key]
        {
            get
            {
                if (key == null)
                {
                    return null;
                }

                // Keys are stored lower-cased, so lookups match regardless of the caller's casing.
                key = key.ToLower();

                string result = (string)mData[key];

                return result;
            }
            set
            {
                // Writing any named value discards a raw string first; otherwise GetData would
                // keep returning the raw string and ignore the new entry. The field is cleared
                // directly because the Value setter would drop the other named values too.
                mValue = null;
                key = key.ToLower();

                // Assigning null removes the key instead of storing null.
                if (value == null)
                {
                    if (mData.Contains(key))
                    {
                        mData.Remove(key);
                    }
                }
                else
                {
                    mData[key] = value;
                }
            }
        }


        /// <summary>
        /// Loads CustomData from XML.
        /// </summary>
        public void LoadData(string data)
        {
            Value = null;
            mData.Clear();

            // Try convert to custom data collection
            if ((data == null) || (data == ""))
            {
                Value = data;
                return;
            }

            // Text that does not start exactly with the root tag (leading whitespace included) is
            // kept whole as a raw value rather than parsed.
            if (!data.StartsWith("<customdata>", StringComparison.InvariantCulture))
            {
                Value = data;
                return;
            }

            XmlDocument doc = new XmlDocument();
            // With no resolver, external entities and DTDs are not fetched while parsing.
            doc.XmlResolver = null;
            // Text that starts with the root tag but is not well-formed XML throws here, leaving
            // the instance empty.
            doc.LoadXml(data);
            XmlNode xn = doc.DocumentElement;

            foreach (XmlNode node in xn.ChildNodes)
            {
                // Only element children become values; text, comments and other nodes under the
                // root are skipped.
                if (node.NodeType == XmlNodeType.Element)
                {
                    string dataName = node.Name;
                    string value = node.InnerText;

                    // Case insensitive
                    mData[dataName.ToLower()] = value;
                }
            }
        }


        /// <summary>
        /// Returns XML string with custom data.
        /// </summary>
        public string GetData()
        {
            // A raw value takes precedence and is returned unchanged, so unparsed text round-trips
            // exactly.
            if (Value != null)
            {
                return Value;
            }

            if (mData.Count == 0)
            {
                return "";
            }

            bool update = false;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<customdata></customdata>");

            XmlNode root = doc.DocumentElement;
            XmlNode tag;
            foreach (DictionaryEntry de in mData)
            {
                if (de.Value != null)
                {
                    // Keys become element names, so a key that is not a valid XML name makes
                    // CreateElement throw.
                    tag = doc.CreateElement((string)de.Key);
                    tag.InnerText = (string)de.Value;
                    root.AppendChild(tag);
                    update = true;
                }
            }
            if (update)
            {
                return doc.InnerXml;
            }

            return "";
        }


        /// <summary>
        /// Clears current custom data
        /// </summary>
        public void Clear()
        {
            mData.Clear();
            Value = null;
        }


        /// <summary>
        /// Clone CustomData
        /// </summary>
        public CustomData Clone()
        {
            CustomData newData = new CustomData();
            // A shallow copy is enough because the keys and values are immutable strings.
            newData.mData = (Hashtable)mData.Clone();
            newData.mValue = mValue;
            return newData;
        }
    }
}
