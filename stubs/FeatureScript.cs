// Stand-in for the host's FeatureGenerics.Scripts library: a script's queue and memory bank access
using System;
using System.Collections.Generic;
using System.Data;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;

namespace FeatureGenerics.Scripts
{
    public abstract class FeatureScript
    {
        private readonly ICommunicationManager commManager;

        protected FeatureScript(ICommunicationManager commManager)
        {
            this.commManager = commManager;
        }

        // Raised with the feature's name when its values have been read
        public event Action<string> FeatureDataReceived;

        protected Dictionary<string, DataTable> FeatureData { get; } = new Dictionary<string, DataTable>();

        public DataTable GetData(string name)
        {
            return FeatureData[name];
        }

        public abstract List<ushort> UsedMemoryBanks();

        protected void QueueAction(Action action, string featureName, ReadWriteStatus status, NetworkNode node)
        {
            // The stand-in runs each queued action at once
            action();
            if (status == ReadWriteStatus.Read)
            {
                FeatureDataReceived?.Invoke(featureName);
            }
        }

        protected void ReadMemoryBank(ushort memoryBank, byte offset, byte length,
            Action<ReadMemoryBankMessage> callback, NetworkNode node)
        {
            callback(new ReadMemoryBankMessage {Data = commManager.ReadMemoryBank(node, memoryBank, offset, length)});
        }

        protected void WriteMemoryBank(ushort memoryBank, byte offset, byte[] data, NetworkNode node)
        {
            commManager.WriteMemoryBank(node, memoryBank, offset, data);
        }

        protected void UnlockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            commManager.UnlockMemoryBank(node, memoryBank);
        }

        protected void LockMemoryBank(ushort memoryBank, NetworkNode node)
        {
            commManager.LockMemoryBank(node, memoryBank);
        }
    }
}
