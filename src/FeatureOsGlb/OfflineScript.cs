/*
 * Gives the OsGlb script device access by reading and writing two adjacent bytes, starting at
 * offset 4 of memory bank 24832.
 */
using System.Collections.Generic;
using CommLayer;
using CommLayerInterface;
using NetworkLayout;
using Utility;

internal class OsGlbScript : OsGlbScriptBase
{
    private const ushort FeatureMb = 24832;
    private const byte AdvancedGroupingSettingsStart = 4;

    public OsGlbScript(ICommunicationManager commManager) : base(commManager)
    {
    }

    public override List<ushort> UsedMemoryBanks()
    {
        return new List<ushort> {FeatureMb};
    }

    protected override void LoadValuesFromMemory(NetworkNode node)
    {
        // The callback adds one row to each cached table; QueueReadRequest cleared them first, so
        // this row is Rows[0]. Only a raw value of 1 counts as enabled, so a value of 2 reads as
        // false.
        ReadMemoryBank(FeatureMb, AdvancedGroupingSettingsStart, 2,
            message =>
            {
                FeatureData[FeatureSet.OsGlb.OccupancySharingEnabled].Rows.Add(message.Data[0] == 1);
                FeatureData[FeatureSet.OsGlb.GroupLightBehavior].Rows.Add(message.Data[1]);
            }, node);
    }

    protected override void WriteDeviceData(byte[] data, NetworkNode node)
    {
        // The write happens between the unlock and the lock calls, so the bank ends up locked
        // again after writing.
        UnlockMemoryBank(FeatureMb, node);
        WriteMemoryBank(FeatureMb, AdvancedGroupingSettingsStart, data,
            node);
        LockMemoryBank(FeatureMb, node);
    }
}
