// Stand-in for the devices: each node's memory banks, locked until unlocked
using System;
using System.Collections.Generic;
using NetworkLayout;

namespace CommLayer
{
    public class SimulatedDevices : ICommunicationManager
    {
        private readonly Dictionary<(NetworkNode, ushort), byte[]> banks = new Dictionary<(NetworkNode, ushort), byte[]>();
        private readonly HashSet<(NetworkNode, ushort)> unlocked = new HashSet<(NetworkNode, ushort)>();

        // The node's memory bank, 256 zero bytes when first asked for
        public byte[] MemoryBank(NetworkNode node, ushort memoryBank)
        {
            if (!banks.TryGetValue((node, memoryBank), out var bank))
            {
                bank = new byte[256];
                banks.Add((node, memoryBank), bank);
            }

            return bank;
        }

        public bool IsLocked(NetworkNode node, ushort memoryBank)
        {
            return !unlocked.Contains((node, memoryBank));
        }

        public byte[] ReadMemoryBank(NetworkNode node, ushort memoryBank, byte offset, byte length)
        {
            return MemoryBank(node, memoryBank)[offset..(offset + length)];
        }

        public void WriteMemoryBank(NetworkNode node, ushort memoryBank, byte offset, byte[] data)
        {
            if (IsLocked(node, memoryBank))
            {
                throw new InvalidOperationException($"Memory bank {memoryBank} is locked");
            }

            data.CopyTo(MemoryBank(node, memoryBank), offset);
        }

        public void UnlockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            unlocked.Add((node, memoryBank));
        }

        public void LockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            unlocked.Remove((node, memoryBank));
        }
    }
}
