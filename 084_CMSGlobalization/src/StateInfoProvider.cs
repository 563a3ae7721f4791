using CMS.DataEngine;

namespace CMS.Globalization
{
    /// <summary>
    /// Provider of the state objects.
    /// </summary>
    public class StateInfoProvider : AbstractInfoProvider<StateInfo, StateInfoProvider>
    {
        /// <summary>
        /// Provider keeping the state objects it has read by ID.
        /// </summary>
        public StateInfoProvider()
            : base(true, false, false, LoadHashtableEnum.None)
        {
        }


        /// <summary>
        /// The state with the ID, or null.
        /// </summary>
        public static StateInfo GetStateInfo(int stateId)
        {
            return ProviderObject.GetInfoById(stateId);
        }
    }
}
