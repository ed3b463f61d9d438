/*
 * Runs the OS/GLB plug-in once against simulated devices, driven by four arguments: the two bytes
 * preloaded at offsets 4 and 5 of memory bank 24832, then the occupancy-sharing flag ("1" means
 * true) and the group-light-behavior byte to write. It shows a fresh view model's defaults, reads
 * the device into that model, writes the new values, saves them as feature data and loads that
 * data back. It then reads a second model from the device and compares the two. Join gives each
 * handler its script, node and error output before it reads or writes.
 */
using System;
using CommLayer;
using FeatureGenerics.DataHandler;
using FeatureGenerics.Interfaces;
using FeatureGenerics.ViewModel;
using FeatureOsGlb;
using NetworkLayout;

namespace Example
{
    // Does the host's part: usage B4 B5 OS GLB
    internal static class Program
    {
        private static void Main(string[] args)
        {
            var devices = new SimulatedDevices();
            var node = new NetworkNode();
            // MemoryBank hands back the stored array itself, so these assignments change the
            // device, and the later print of bank[4] and bank[5] shows what the write stored.
            var bank = devices.MemoryBank(node, 24832);
            bank[4] = byte.Parse(args[0]);
            bank[5] = byte.Parse(args[1]);
            IFeaturePlugin plugin = new FeatureOsGlb.FeatureOsGlb();

            var viewModel = (OsGlbViewModel) plugin.GetViewModel(1);
            Print($"1. {plugin.FeatureId} defaults", viewModel);
            Console.WriteLine($"   {viewModel.OccupancySharingEnabled.Description} {viewModel.GroupLightBehavior.Description}");
            Console.WriteLine("   " + string.Join(", ", OsGlbViewModelDefaults.GroupLightBehavior));

            var handler = Join(plugin, viewModel, devices, node);
            handler.ReadConfiguration();
            Print("2. read", viewModel);

            // Only the exact text "1" gives true; "true" or "yes" gives false.
            viewModel.OccupancySharingEnabled.Value = args[2] == "1";
            viewModel.GroupLightBehavior.Value = byte.Parse(args[3]);
            handler.WriteConfiguration();
            Console.WriteLine($"3. device bytes {bank[4]} {bank[5]}, locked {devices.IsLocked(node, 24832)}");

            var data = ((IFileDataHandler) handler).GetFeatureData(true);
            foreach (var item in data.ItemData.Values)
            {
                Console.WriteLine($"4. saved {item.ItemName} {item.FeatureData.Rows[0][0]}");
            }

            var loaded = ((IFileDataHandler) handler).SetFeatureData(data, false, true);
            // The tests expect null, with an error message, when the data cannot be loaded.
            if (loaded != null)
            {
                Print("5. loaded", (OsGlbViewModelData) loaded);
            }

            var fromDevice = plugin.GetViewModel(1);
            Join(plugin, fromDevice, devices, node).ReadConfiguration();
            Console.WriteLine($"6. equal: {viewModel.EqualsViewModelFromDevice(fromDevice, true, true)}");
        }

        // Hands the script and the node to the data handler, as the host does
        private static FeatureDataHandlerBase Join(IFeaturePlugin plugin, FeatureViewModel viewModel,
            SimulatedDevices devices, NetworkNode node)
        {
            var handler = plugin.GetDataHandler(viewModel);
            handler.Script = plugin.GetScript("OfflineScript", devices);
            handler.ReadNode = node;
            handler.WriteNode = node;
            handler.ErrorMessage += (message, exception) => Console.WriteLine("   " + message);
            return handler;
        }

        private static void Print(string step, OsGlbViewModelData viewModel)
        {
            Console.WriteLine($"{step}: OS {viewModel.OccupancySharingEnabled.Value}, GLB {viewModel.GroupLightBehavior.Value}");
        }
    }
}
