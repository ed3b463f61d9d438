/*
 * Holds the two OsGlb parameters in the base Parameters dictionary under FeatureSet names, with
 * defaults and a 0–1 range for the group light behaviour. Clone, Copy and the device comparison
 * all require the other object to be an OsGlbViewModelData. OsGlbViewModelDefaults supplies
 * display labels for the two behaviour values.
 */
using System;
using System.Collections.Generic;
using FeatureGenerics.ViewModel;
using Utility;

namespace FeatureOsGlb
{
    public class OsGlbViewModelData : FeatureViewModel
    {
        public OsGlbViewModelData(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null)
            : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            // The dictionary must exist before SetMissingParameters reaches the parameters through
            // the typed accessors.
            InitializeParameterDictionary();
            SetMissingParameters();
        }

        public OsGlbViewModelData(OsGlbViewModelData model)
            : base(model.FeatureId, model.ReadableName, model.FeatureVersion, model.FeatureIdExtension)
        {
            InitializeParameterDictionary();
            // The copy constructor skips the defaults and calls base.Copy directly, so cloning
            // raises no ViewModelChanged notification.
            base.Copy(model);
        }

        /// <summary>
        /// The cast throws if the dictionary entry under this key is not a Parameter&lt;bool&gt;.
        /// </summary>
        public Parameter<bool> OccupancySharingEnabled =>
            (Parameter<bool>) Parameters[FeatureSet.OsGlb.OccupancySharingEnabled];

        public Parameter<byte> GroupLightBehavior => (Parameter<byte>) Parameters[FeatureSet.OsGlb.GroupLightBehavior];

        public override object Clone()
        {
            return new OsGlbViewModelData(this);
        }

        public override void Copy(FeatureViewModel model)
        {
            var otherObject = model as OsGlbViewModelData;

            // A null model or one of another type throws before any value is copied.
            if (otherObject == null)
            {
                throw new ArgumentException(
                    "Model must be not null, not the same object and must be and instance of " +
                    "OsGlbViewModelData. \r \n Received object type: {model.GetType()}");
            }

            base.Copy(model);
            InvokeViewModelChanged(false);
        }

        public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
            bool compareConfiguration)
        {
            var otherModel = other as OsGlbViewModelData;

            if (otherModel == null)
            {
                throw new ArgumentException(
                    "Model must be not null, not the same object and must be and instance of " +
                    "OsGlbViewModelData. \r \n Received object type: {model.GetType()}");
            }

            // The two flags pass straight to the base comparison.
            return base.EqualsWithParams(otherModel, compareEnable, compareConfiguration);
        }

        /// <summary>
        /// Sealed because the constructors call it, so a subclass cannot change what runs during
        /// construction.
        /// </summary>
        public sealed override void InitializeParameterDictionary()
        {
            Parameters = new Dictionary<string, Parameter>
            {
                {FeatureSet.OsGlb.OccupancySharingEnabled, new Parameter<bool>(FeatureSet.OsGlb.OccupancySharingEnabled, Strings.OccupancySharingDescription)},
                {FeatureSet.OsGlb.GroupLightBehavior, new Parameter<byte>(FeatureSet.OsGlb.GroupLightBehavior, Strings.GroupLightBehaviorDescription)}
            };
        }

        private void SetMissingParameters()
        {
            // Values are not available - set them to default
            HasEnabled = false;
            // The defaults are behaviour 0 with sharing on, and HasEnabled is false.
            GroupLightBehavior.Value = 0;
            OccupancySharingEnabled.Value = true;
            
            // Set min/max
            GroupLightBehavior.Max = 1;
            // The range 0..1 matches the two entries in OsGlbViewModelDefaults.
            GroupLightBehavior.Min = 0;
        }
    }
    
    public static class OsGlbViewModelDefaults
    {
        /// <summary>
        /// A new dictionary is built on each access, so changes a caller makes to it are not kept.
        /// </summary>
        public static Dictionary<byte, string> GroupLightBehavior => new Dictionary<byte, string>
        {
            {0, "Group On/Off and Group Dimming"},
            {1, "Group On/Off Only"}
        };
    }
}
