using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;

namespace FeatureOsGlb
{
    [GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [DebuggerNonUserCode]
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Strings()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    var manager = new global::System.Resources.ResourceManager(StringStore.LookupString(10874),
                        typeof(Strings).Assembly);
                    resourceMan = manager;
                }

                return resourceMan;
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        internal static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string GroupLightBehaviorDescription =>
            ResourceManager.GetString(StringStore.LookupString(10863), resourceCulture);

        internal static string OccupancySharingDescription =>
            ResourceManager.GetString(StringStore.LookupString(10823), resourceCulture);
    }
}
