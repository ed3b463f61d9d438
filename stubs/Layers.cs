// Stand-in for the host's NetworkLayout, DeviceLayerInterface, CommLayer and CommLayerInterface libraries
using NetworkLayout;

namespace NetworkLayout
{
    // A device on the network
    public class NetworkNode
    {
    }
}

namespace DeviceLayerInterface
{
    public interface IDeviceProperties
    {
    }
}

namespace CommLayer
{
    // Reaches the memory banks of the devices
    public interface ICommunicationManager
    {
        byte[] ReadMemoryBank(NetworkNode node, ushort memoryBank, byte offset, byte length);
        void WriteMemoryBank(NetworkNode node, ushort memoryBank, byte offset, byte[] data);
        void UnlockMemoryBank(NetworkNode node, ushort memoryBank);
        void LockMemoryBank(NetworkNode node, ushort memoryBank);
    }
}

namespace CommLayerInterface
{
    // What a memory bank read gives its callback
    public class ReadMemoryBankMessage
    {
        public byte[] Data { get; set; }
    }

    public enum ReadWriteStatus
    {
        Read,
        Write
    }
}
