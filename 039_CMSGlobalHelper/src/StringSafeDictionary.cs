using CMS.Base;

namespace CMS.GlobalHelper
{
    /// <summary>
    /// Dictionary by string keys that several threads can use at once; reading a missing key gives
    /// the default value.
    /// </summary>
    public class StringSafeDictionary<TValue> : SafeDictionary<string, TValue>
    {
    }
}
