/*
 * The live view model holds event subscriptions, which are dropped while a copy is applied.
 */
using FeatureGenerics.ViewModel;

namespace FeatureOsGlb
{
    public sealed class OsGlbViewModel : OsGlbViewModelData
    {
        public OsGlbViewModel(string featureId, string readableName, int featureVersion = 1,
            int? featureIdExtension = null) : base(featureId, readableName, featureVersion, featureIdExtension)
        {
            SubscribeEvents();
        }

        public override void Copy(FeatureViewModel model)
        {
            // The copy runs without those subscriptions, and a single change notification follows
            // it.
            UnsubscribeEvents();
            base.Copy(model);
            SubscribeEvents();
            InvokeViewModelChanged(false);
        }
    }
}
