// Stand-in for the host's FeatureGenerics.DataHandler library: joins a view model to its script and nodes
using System;
using FeatureGenerics.Scripts;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Utility;

namespace FeatureGenerics.DataHandler
{
    public interface IFileDataHandler
    {
        bool IsDataValidForSaving();

        FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled, bool allowLoadingConfiguration);

        FeatureData GetFeatureData(bool allowSaving);
    }

    public abstract class FeatureDataHandlerBase
    {
        protected FeatureDataHandlerBase(FeatureViewModel viewModel, Feature feature)
        {
            Model = viewModel;
            FeatureId = feature.FeatureId;
        }

        // Reaches the host with each error message
        public event Action<string, Exception> ErrorMessage;

        public string FeatureId { get; }
        public FeatureViewModel Model { get; }
        protected FeatureViewModel TempModel { get; private set; }
        public FeatureScript Script { get; set; }
        public NetworkNode ReadNode { get; set; }
        public NetworkNode WriteNode { get; set; }

        public abstract void HandleFeatureDataReceived(string featureName);

        public abstract void ReadConfiguration();

        public abstract void WriteConfiguration();

        protected void InvokeErrorMessage(string message, Exception exception)
        {
            ErrorMessage?.Invoke(message, exception);
        }

        protected void ExecuteReadWriteFunction(Action function, string featureName)
        {
            // What is read goes to a copy of the model, then to the model
            TempModel = (FeatureViewModel) Model.Clone();
            Script.FeatureDataReceived += OnFeatureDataReceived;
            function();
            Script.FeatureDataReceived -= OnFeatureDataReceived;
        }

        private void OnFeatureDataReceived(string featureName)
        {
            HandleFeatureDataReceived(featureName);
            Model.Copy(TempModel);
        }
    }
}
