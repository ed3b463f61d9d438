/*
 * Plugin entry point for the OsGlb feature: hands out its script, view model and data handler, so
 * the host gets matching types. The data handler expects the OsGlbViewModel produced by
 * GetViewModel.
 */
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureOsGlb
{
    public class FeatureOsGlb : IFeaturePlugin
    {
        public string FeatureId => FeatureSet.OsGlb.FeatureId;

        public FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
            object specialParametersObject = null)
        {
            // Only one script id is recognised; every other id returns null, which callers must
            // handle.
            if (scriptId == StringStore.LookupString(10969))
            {
                return new OsGlbScript(commManager);
            }

            return null;
        }

        public FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null)
        {
            // The featureId and readableName arguments are ignored; the id and short name always
            // come from FeatureSet.
            return new OsGlbViewModel(FeatureSet.OsGlb.FeatureId, FeatureSet.OsGlb.ShortName, featureVersion);
        }

        public void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel,
            NetworkNode readNode = null)
        {
            // There is nothing to initialize at the moment
        }

        public FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
            PrivilegesData privilegesData = null)
        {
            // The as-cast passes null when the view model is of another type.
            return new OsGlbDataHandler(viewModel as OsGlbViewModel);
        }
    }
}
