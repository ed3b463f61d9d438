/*
 * Moves the OsGlb settings between three places: the view model, a FeatureData container of
 * one-row tables, and the device through the OsGlb script. SetFeatureData checks that both items
 * are present, fills a clone of the model and returns it validated, leaving the live model
 * untouched. GetFeatureData does the reverse, but only for a valid model when saving is allowed.
 * ReadConfiguration only queues a device read; the values arrive later in
 * HandleFeatureDataReceived, which copies the script's cached tables into TempModel.
 * WriteConfiguration packs the two values into bytes in the order the script writes them to
 * memory.
 */
using System.Data;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.ViewModel;
using FeatureOsGlb;
using Utility;

internal class OsGlbDataHandler : FeatureDataHandlerBase, IFileDataHandler
{
    public OsGlbDataHandler(FeatureViewModel viewModel) : base(viewModel, FeatureSet.OsGlb)
    {
    }

    /// <summary>
    /// Hides the base Model with a typed view; the cast throws if the base model is not an
    /// OsGlbViewModelData.
    /// </summary>
    private new OsGlbViewModelData Model => (OsGlbViewModelData) base.Model;
    private new OsGlbViewModelData TempModel => (OsGlbViewModelData) base.TempModel;

    public bool IsDataValidForSaving()
    {
        return base.Model.IsValid;
    }

    public FeatureViewModel SetFeatureData(FeatureData data, bool allowLoadingEnabled,
        bool allowLoadingConfiguration)
    {
        // Both items must exist, because the indexers below would otherwise throw
        // KeyNotFoundException; on failure the caller gets null after the error message.
        if (!ValidateFeatureDataStructure(data))
        {
            var errorMessage =
                string.Format(FeatureGenericStrings.DataHandler_Error_WhileLoadingFeatureValues, FeatureId);
            InvokeErrorMessage(errorMessage, null);
            return null;
        }

        // Update a temporary copy of the model so that we don't trigger any events until we have all updated values
        var newViewModel = (OsGlbViewModelData) Model.Clone();

        // Set the value from the data item
        if (allowLoadingConfiguration)
        {
            newViewModel.SuspendEvents();
            
            // Rows[0] assumes each item table has at least one row; an empty table throws here.
            var item = data.ItemData[FeatureSet.OsGlb.OccupancySharingEnabled];
            // The unboxing cast needs a stored bool exactly; any other type in the cell throws
            // InvalidCastException.
            newViewModel.OccupancySharingEnabled.Value = (bool) item.FeatureData
                .Rows[0][FeatureSet.OsGlb.OccupancySharingEnabled];
            
            item = data.ItemData[FeatureSet.OsGlb.GroupLightBehavior];
            // Unboxing needs a stored byte; an int value of 1 would throw rather than convert.
            newViewModel.GroupLightBehavior.Value = (byte) item.FeatureData
                .Rows[0][FeatureSet.OsGlb.GroupLightBehavior];
            
            newViewModel.ResumeEvents();
        }
        

        // Validation runs even when configuration loading is not allowed, so the caller then gets
        // an unchanged but revalidated clone.
        newViewModel.Validate();
        return newViewModel;
    }

    public FeatureData GetFeatureData(bool allowSaving)
    {
        // Both early exits return this container with no items.
        var masterData = new FeatureData(FeatureId, Model.FeatureIdExtension, Model.FeatureVersion);

        // Check data validity
        if (!Model.IsValid)
        {
            var errorMessage = string.Format(FeatureGenericStrings.DataHandler_Error_FeatureDataIsInvalid, FeatureId);
            InvokeErrorMessage(errorMessage, null);
            return masterData;
        }

        if (!allowSaving)
        {
            return masterData;
        }

        // Set FeatureData values
        var occupancySharingEnabledData = new DataTable(FeatureSet.OsGlb.OccupancySharingEnabled);
        occupancySharingEnabledData.Columns.Add(FeatureSet.OsGlb.OccupancySharingEnabled, typeof(bool));
        // Each setting is one table with one column and one row, the shape SetFeatureData reads
        // back through Rows[0].
        occupancySharingEnabledData.Rows.Add(Model.OccupancySharingEnabled.Value);

        var occupancySharingEnabledItem = new FeatureItemData
        {
            ItemName = FeatureSet.OsGlb.OccupancySharingEnabled,
            FeatureData = occupancySharingEnabledData
        };
        
        var groupLightBehavior = new DataTable(FeatureSet.OsGlb.GroupLightBehavior);
        groupLightBehavior.Columns.Add(FeatureSet.OsGlb.GroupLightBehavior, typeof(byte));
        groupLightBehavior.Rows.Add(Model.GroupLightBehavior.Value);

        var groupLightBehaviorItem = new FeatureItemData
        {
            ItemName = FeatureSet.OsGlb.GroupLightBehavior,
            FeatureData = groupLightBehavior
        };

        // Items are keyed by item name, so the keys match what ValidateFeatureDataStructure looks
        // for.
        masterData.ItemData.Add(occupancySharingEnabledItem.ItemName, occupancySharingEnabledItem);
        masterData.ItemData.Add(groupLightBehaviorItem.ItemName, groupLightBehaviorItem);
        return masterData;
    }

    public override void HandleFeatureDataReceived(string featureName)
    {
        // Both read and write requests are queued under the Values name, so only that notification
        // is handled here.
        if (featureName == FeatureSet.OsGlb.Values)
        {
            var table = Script.GetData(FeatureSet.OsGlb.OccupancySharingEnabled);
            // The script's table was cleared before the read and then given one row, so Rows[0]
            // holds the freshly read value.
            TempModel.OccupancySharingEnabled.Value = table.Rows[0].Field<bool>(FeatureSet.OsGlb.OccupancySharingEnabled);
            
            table = Script.GetData(FeatureSet.OsGlb.GroupLightBehavior);
            TempModel.GroupLightBehavior.Value = table.Rows[0].Field<byte>(FeatureSet.OsGlb.GroupLightBehavior);
        }
    }

    public override void ReadConfiguration()
    {
        var script = (OsGlbScript) Script;
        // Only queues the read; the values are applied when HandleFeatureDataReceived is called
        // with the Values name.
        ExecuteReadWriteFunction(() => script.QueueReadRequest(ReadNode), FeatureSet.OsGlb.Values);
    }

    public override void WriteConfiguration()
    {
        // The byte order matches device memory: index 0 goes to offset 4 (the sharing flag) and
        // index 1 to offset 5 (the behaviour); the read side treats only 1 as enabled.
        var data = new byte[2];
        data[0] = Conversion.ToByte(Model.OccupancySharingEnabled.Value);
        data[1] = Model.GroupLightBehavior.Value;

        var script = (OsGlbScript) Script;
        ExecuteReadWriteFunction(() => script.QueueWriteRequest(data, WriteNode), FeatureSet.OsGlb.Values);
    }

    private static bool ValidateFeatureDataStructure(FeatureData data)
    {
        // Only the keys are checked, not row counts or column types.
        return data.ItemData.ContainsKey(FeatureSet.OsGlb.OccupancySharingEnabled) && data.ItemData.ContainsKey(FeatureSet.OsGlb.GroupLightBehavior);
    }
}
