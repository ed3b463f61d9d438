/*
 * Maps fixed numeric ids to the plug-in's fixed strings; LookupString indexes the dictionary
 * directly, so an id not in it throws KeyNotFoundException rather than giving null.
 */
using System.Collections.Generic;

namespace FeatureOsGlb
{
    // The plug-in's fixed strings, looked up by their number
    internal static class StringStore
    {
        private static readonly Dictionary<int, string> Store = new Dictionary<int, string>
        {
            {10823, "OccupancySharingDescription"},
            {10863, "GroupLightBehaviorDescription"},
            {10874, "FeatureOsGlb.Strings"},
            {10969, "OfflineScript"}
        };

        internal static string LookupString(int id)
        {
            return Store[id];
        }
    }
}
