// Stand-in for the host's Utility library: only the members that the plug-in calls

namespace Utility
{
    public class Feature
    {
        public string FeatureId { get; set; }
        public string ShortName { get; set; }
    }

    public class OsGlbFeature : Feature
    {
        public string OccupancySharingEnabled => "OccupancySharingEnabled";
        public string GroupLightBehavior => "GroupLightBehavior";
        public string Values => "Values";
    }

    public static class FeatureSet
    {
        public static OsGlbFeature OsGlb { get; } = new OsGlbFeature {FeatureId = "OsGlb", ShortName = "OS/GLB"};
    }

    public interface IFeatures
    {
    }

    public class PrivilegesData
    {
    }

    public static class Conversion
    {
        public static byte ToByte(bool value)
        {
            return value ? (byte) 1 : (byte) 0;
        }
    }
}
