using System;
using System.Linq;
using System.Windows;
using CommApiInterop;
using Microsoft.Practices.Composite.Regions;
using Prism.Modules.Phone;
using Unity;
using Win7UI.Infrastructure;

namespace PhoneModuleExample
{
    /// <summary>
    /// Does a Prism host's part for PhoneModule, and no more, then shows the module's view.
    /// Arguments: the device's address and class of device, the service classes (UUID16) that the
    /// device offers and those the local radio offers, all in hex, lists comma-separated.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application app = new Application();
            string[] texts = { "Connected", "Disconnected", "Connecting", "Connected", "Disconnected", "Connecting", "Disconnecting", "Disabled" };
            foreach (DeviceConnectionStatus status in Enum.GetValues(typeof(DeviceConnectionStatus)))
            {
                app.Resources[status.ToString()] = texts[(int)status];
            }

            ApplicationInfo.Instance = new ApplicationInfo
            {
                Address = new DeviceAddress { addr = Convert.ToUInt64(args[0], 16) },
                DeviceInfo = new DeviceInfo { DeviceClass = Convert.ToUInt32(args[1], 16) },
                ServiceClasses = Uuids(args[2]),
            };
            CommApi.LocalServices.AddRange(Uuids(args[3]));

            IUnityContainer container = new UnityContainer();
            Region workspace = new Region();
            RegionManager regionManager = new RegionManager();
            regionManager.Regions["WorkspaceRegion"] = workspace;
            container.RegisterInstance<IRegionManager>(regionManager);
            container.Resolve<PhoneModule>().Initialize();

            app.Run(new Window { Title = "Phone", Content = workspace.Views["Phone"], SizeToContent = SizeToContent.WidthAndHeight });
        }

        static int[] Uuids(string list)
        {
            return list.Split(',').Select(uuid => Convert.ToInt32(uuid, 16)).ToArray();
        }
    }
}
