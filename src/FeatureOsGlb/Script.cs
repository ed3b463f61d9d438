/*
 * An abstract script that keeps one cached single-column table per OsGlb setting and queues reads
 * and writes under the Values name. Subclasses supply the actual memory access through
 * LoadValuesFromMemory and WriteDeviceData. A read clears the caches before queuing, so the
 * handler later finds exactly the new row.
 */
using System.Data;
using CommLayer;
using CommLayerInterface;
using FeatureGenerics.Scripts;
using NetworkLayout;
using Utility;

internal abstract class OsGlbScriptBase : FeatureScript
{
    protected OsGlbScriptBase(ICommunicationManager commManager) : base(commManager)
    {
        // The tables start empty with one typed column; rows are added only by
        // LoadValuesFromMemory.
        var data = new DataTable(FeatureSet.OsGlb.OccupancySharingEnabled);
        data.Columns.Add(FeatureSet.OsGlb.OccupancySharingEnabled, typeof(bool));
        FeatureData.Add(FeatureSet.OsGlb.OccupancySharingEnabled, data);
        
        var groupLightBehavior = new DataTable(FeatureSet.OsGlb.GroupLightBehavior);
        groupLightBehavior.Columns.Add(FeatureSet.OsGlb.GroupLightBehavior, typeof(byte));
        FeatureData.Add(FeatureSet.OsGlb.GroupLightBehavior, groupLightBehavior);
    }

    internal void QueueReadRequest(NetworkNode node)
    {
        // Clear the cached table
        FeatureData[FeatureSet.OsGlb.OccupancySharingEnabled].Clear();
        // Without clearing, a previous read's row would stay at Rows[0] and the handler would see
        // old values.
        FeatureData[FeatureSet.OsGlb.GroupLightBehavior].Clear();
        // The load is queued rather than run at once, and it is tagged as a read for the node.
        QueueAction(() => LoadValuesFromMemory(node), FeatureSet.OsGlb.Values, ReadWriteStatus.Read, node);
    }

    internal void QueueWriteRequest(byte[] data, NetworkNode node)
    {
        // The byte array from WriteConfiguration is captured and written when the queued action
        // runs.
        QueueAction(() => WriteDeviceData(data, node), FeatureSet.OsGlb.Values, ReadWriteStatus.Write, node);
    }

    protected abstract void LoadValuesFromMemory(NetworkNode node);

    protected abstract void WriteDeviceData(byte[] data, NetworkNode node);
}
