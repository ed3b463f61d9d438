/*
 * Checks the OS/GLB plug-in through the host's interfaces against SimulatedDevices: its defaults,
 * reading and writing bytes 4 and 5 of bank FeatureMb, saving and loading feature data, comparing
 * and copying view models, and error reporting. xUnit creates a new instance of the test class for
 * each fact, so every test starts with zeroed banks, a fresh node and an empty errors list.
 * Handler wires a data handler the way Program does, and ViewModel builds a fresh model with the
 * given values set.
 */
using System;
using System.Collections.Generic;
using CommLayer;
using FeatureGenerics;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using NetworkLayout;
using Xunit;

namespace FeatureOsGlb.Tests
{
    public class FeatureOsGlbTests
    {
        private const ushort FeatureMb = 24832;
        private readonly IFeaturePlugin plugin = new FeatureOsGlb();
        private readonly SimulatedDevices devices = new SimulatedDevices();
        private readonly NetworkNode node = new NetworkNode();
        /// <summary>
        /// Each handler made in a test appends its error messages here in order;
        /// ErrorsAreReportedAndStopTheJob compares the whole list.
        /// </summary>
        private readonly List<string> errors = new List<string>();

        // Joins a data handler as the host does
        private FeatureDataHandlerBase Handler(FeatureViewModel viewModel)
        {
            var handler = plugin.GetDataHandler(viewModel);
            handler.Script = plugin.GetScript("OfflineScript", devices);
            handler.ReadNode = node;
            handler.WriteNode = node;
            handler.ErrorMessage += (message, exception) => errors.Add(message);
            return handler;
        }

        private OsGlbViewModel ViewModel(bool occupancySharing, byte groupLightBehavior)
        {
            var viewModel = (OsGlbViewModel) plugin.GetViewModel(1);
            viewModel.OccupancySharingEnabled.Value = occupancySharing;
            viewModel.GroupLightBehavior.Value = groupLightBehavior;
            return viewModel;
        }

        [Fact]
        public void OpenGivesDefaultsWithDescriptions()
        {
            var viewModel = (OsGlbViewModel) plugin.GetViewModel(1);

            Assert.Equal("OsGlb", plugin.FeatureId);
            Assert.True(viewModel.OccupancySharingEnabled.Value);
            Assert.Equal(0, viewModel.GroupLightBehavior.Value);
            Assert.True(viewModel.IsValid);
            Assert.Contains("occupancy", viewModel.OccupancySharingEnabled.Description);
            Assert.Contains("group on/off only", viewModel.GroupLightBehavior.Description);
            Assert.Equal("Group On/Off Only", OsGlbViewModelDefaults.GroupLightBehavior[1]);
        }

        [Fact]
        public void ReadTakesBytesFourAndFiveOfTheBank()
        {
            // Banks start as 256 zero bytes, so byte 4 would read 0 anyway; the read should give
            // occupancy sharing false and group light behavior 1, not the defaults true and 0.
            devices.MemoryBank(node, FeatureMb)[4] = 0;
            devices.MemoryBank(node, FeatureMb)[5] = 1;
            var viewModel = (OsGlbViewModel) plugin.GetViewModel(1);
            var handler = Handler(viewModel);

            handler.ReadConfiguration();

            // The script must name exactly one bank, the one holding both settings.
            Assert.Equal(new List<ushort> {FeatureMb}, handler.Script.UsedMemoryBanks());
            Assert.False(viewModel.OccupancySharingEnabled.Value);
            Assert.Equal(1, viewModel.GroupLightBehavior.Value);
        }

        [Fact]
        public void WriteSetsBytesFourAndFiveAndLocksTheBank()
        {
            Handler(ViewModel(false, 1)).WriteConfiguration();

            // The range 3..7 takes offsets 3 to 6: offset 4 holds 0 for false, offset 5 holds 1,
            // and the neighbouring bytes stay 0.
            Assert.Equal(new byte[] {0, 0, 1, 0}, devices.MemoryBank(node, FeatureMb)[3..7]);
            // SimulatedDevices refuses writes to a locked bank, so a passing write must unlock,
            // write, then lock again.
            Assert.True(devices.IsLocked(node, FeatureMb));
        }

        [Fact]
        public void SaveGivesBothItemsOnlyWhenAllowed()
        {
            var handler = (IFileDataHandler) Handler(ViewModel(false, 1));

            var data = handler.GetFeatureData(true);

            Assert.True(handler.IsDataValidForSaving());
            // Each item's table holds its value typed as the parameter is, bool or byte, in the
            // first cell.
            Assert.False((bool) data.ItemData["OccupancySharingEnabled"].FeatureData.Rows[0][0]);
            Assert.Equal((byte) 1, data.ItemData["GroupLightBehavior"].FeatureData.Rows[0][0]);
            Assert.Empty(handler.GetFeatureData(false).ItemData);
        }

        [Fact]
        public void LoadGivesANewValidatedModelWithTheData()
        {
            var data = ((IFileDataHandler) Handler(ViewModel(false, 1))).GetFeatureData(true);
            // 2 is out of range for group light behavior, so the loaded model should be invalid
            // while still holding 2.
            data.ItemData["GroupLightBehavior"].FeatureData.Rows[0][0] = (byte) 2;
            var handler = (IFileDataHandler) Handler(plugin.GetViewModel(1));

            var loaded = (OsGlbViewModelData) handler.SetFeatureData(data, false, true);
            // With configuration loading off, the returned model keeps the defaults and stays
            // valid.
            var unchanged = (OsGlbViewModelData) handler.SetFeatureData(data, false, false);

            Assert.False(loaded.OccupancySharingEnabled.Value);
            Assert.Equal(2, loaded.GroupLightBehavior.Value);
            Assert.False(loaded.IsValid);
            Assert.True(unchanged.OccupancySharingEnabled.Value);
            Assert.True(unchanged.IsValid);
        }

        [Fact]
        public void CompareAndCopyCarryTheValues()
        {
            // Only byte 5 is set, so the device model reads false and 1, differing from viewModel
            // in occupancy sharing alone.
            devices.MemoryBank(node, FeatureMb)[5] = 1;
            var fromDevice = (OsGlbViewModel) plugin.GetViewModel(1);
            Handler(fromDevice).ReadConfiguration();
            var viewModel = ViewModel(true, 1);
            var changes = 0;
            // Counts ViewModelChanged raises; Copy must set the parameters in a way that raises
            // it.
            viewModel.ViewModelChanged += parameterChanged => changes++;

            Assert.False(viewModel.EqualsViewModelFromDevice(fromDevice, true, true));
            viewModel.Copy(fromDevice);
            Assert.True(viewModel.EqualsViewModelFromDevice(fromDevice, true, true));
            Assert.True(changes > 0);
            Assert.True(((OsGlbViewModelData) fromDevice.Clone()).EqualsViewModelFromDevice(fromDevice, true, true));
        }

        [Fact]
        public void ErrorsAreReportedAndStopTheJob()
        {
            // Group light behavior 2 is out of range, so saving gives no items and the first
            // message, and loading empty feature data gives null and the second; an unknown script
            // id gives null with no message.
            var invalid = (IFileDataHandler) Handler(ViewModel(true, 2));
            var other = new OtherViewModel();

            Assert.Null(plugin.GetScript("OnlineScript", devices));
            Assert.False(invalid.IsDataValidForSaving());
            Assert.Empty(invalid.GetFeatureData(true).ItemData);
            Assert.Null(invalid.SetFeatureData(new FeatureData("OsGlb", null, 1), false, true));
            Assert.Equal(new[]
            {
                "The feature data of OsGlb is invalid and cannot be saved.",
                "Error while loading the values of feature OsGlb."
            }, errors);
            Assert.Throws<ArgumentException>(() => plugin.GetViewModel(1).EqualsViewModelFromDevice(other, true, true));
        }

        // A view model of another feature
        private class OtherViewModel : FeatureViewModel
        {
            public OtherViewModel() : base("Other", "Other", 1, null)
            {
            }

            /// <summary>
            /// Returns itself and compares unequal; it serves only as a view model of the wrong
            /// type.
            /// </summary>
            public override object Clone() => this;

            public override void InitializeParameterDictionary()
            {
            }

            public override bool EqualsViewModelFromDevice(FeatureViewModel other, bool compareEnable,
                bool compareConfiguration) => false;
        }
    }
}
