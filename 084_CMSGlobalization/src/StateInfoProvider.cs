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


        /// <summary>
        /// The state with the code name, or null.
        /// </summary>
        public static StateInfo GetStateInfo(string stateName)
        {
            return ProviderObject.GetInfoByCodeName(stateName);
        }


        /// <summary>
        /// Inserts or updates the state.
        /// </summary>
        public static void SetStateInfo(StateInfo state)
        {
            ProviderObject.SetInfo(state);
        }
    }
}
