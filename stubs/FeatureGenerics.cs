// Stand-in for the host's FeatureGenerics library: feature file data, messages and the plug-in interface
using System.Collections.Generic;
using System.Data;
using CommLayer;
using DeviceLayerInterface;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureGenerics
{
    // A feature's data in a feature file, one item a setting
    public class FeatureData
    {
        public FeatureData(string featureId, int? featureIdExtension, int featureVersion)
        {
            FeatureId = featureId;
            FeatureIdExtension = featureIdExtension;
            FeatureVersion = featureVersion;
        }

        public string FeatureId { get; }
        public int? FeatureIdExtension { get; }
        public int FeatureVersion { get; }
        public Dictionary<string, FeatureItemData> ItemData { get; } = new Dictionary<string, FeatureItemData>();
    }

    public class FeatureItemData
    {
        public string ItemName { get; set; }
        public DataTable FeatureData { get; set; }
    }

    public static class FeatureGenericStrings
    {
        public const string DataHandler_Error_FeatureDataIsInvalid =
            "The feature data of {0} is invalid and cannot be saved.";

        public const string DataHandler_Error_WhileLoadingFeatureValues =
            "Error while loading the values of feature {0}.";
    }
}

namespace FeatureGenerics.Interfaces
{
    // What the host calls on a feature plug-in
    public interface IFeaturePlugin
    {
        string FeatureId { get; }

        FeatureScript GetScript(string scriptId, ICommunicationManager commManager,
            object specialParametersObject = null);

        FeatureViewModel GetViewModel(int featureVersion, string featureId = null, string readableName = null,
            object specialParametersObject = null);

        void InitializeViewModel(IDeviceProperties properties, FeatureViewModel viewModel,
            NetworkNode readNode = null);

        FeatureDataHandlerBase GetDataHandler(FeatureViewModel viewModel, IFeatures featureSet = null,
            PrivilegesData privilegesData = null);
    }
}
