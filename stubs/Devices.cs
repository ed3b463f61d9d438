// Stand-in for the devices: each node's memory banks, locked until unlocked
using System;
using System.Collections.Generic;
using NetworkLayout;

namespace CommLayer
{
    public class SimulatedDevices : ICommunicationManager
    {
        private const int MemoryBankSize = 256;
        private readonly Dictionary<(NetworkNode, ushort), byte[]> memoryBanks = new Dictionary<(NetworkNode, ushort), byte[]>();
        private readonly HashSet<(NetworkNode, ushort)> unlockedBanks = new HashSet<(NetworkNode, ushort)>();

        // The node's memory bank, zeroed when first asked for
        public byte[] MemoryBank(NetworkNode node, ushort memoryBank)
        {
            if (!memoryBanks.TryGetValue((node, memoryBank), out var bank))
            {
                bank = new byte[MemoryBankSize];
                memoryBanks.Add((node, memoryBank), bank);
            }

            return bank;
        }

        public bool IsLocked(NetworkNode node, ushort memoryBank)
        {
            return !unlockedBanks.Contains((node, memoryBank));
        }

        public byte[] ReadMemoryBank(NetworkNode node, ushort memoryBank, byte offset, byte length)
        {
            var data = new byte[length];
            Array.Copy(MemoryBank(node, memoryBank), offset, data, 0, length);
            return data;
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
            unlockedBanks.Add((node, memoryBank));
        }

        public void LockMemoryBank(NetworkNode node, ushort memoryBank)
        {
            unlockedBanks.Remove((node, memoryBank));
        }
    }
}
