// Stand-in for Xamarin.Essentials: the device the app runs on (the phone stand-in), its storage, network and display.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Platform
    {
        static string _dataFolder;

        // Called by the phone when it starts an app: the app's package and the folder the device keeps for it.
        public static void Init(Assembly appPackage, string dataFolder)
        {
            AppPackage = appPackage;
            _dataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            SecureStorage.Load();
            VersionTracking.Track();
        }

        internal static Assembly AppPackage { get; private set; }

        internal static string DataFile(string name)
        {
            return _dataFolder == null ? null : Path.Combine(_dataFolder, name);
        }
    }

    public static class VersionTracking
    {
        public static bool IsFirstLaunchEver { get; private set; } = true;

        public static string CurrentVersion
        {
            get
            {
                var version = Platform.AppPackage?.GetName().Version;
                return version == null ? null : version.ToString(3);
            }
        }

        internal static void Track()
        {
            var file = Platform.DataFile("versions");
            IsFirstLaunchEver = !File.Exists(file);
            File.AppendAllLines(file, new[] { CurrentVersion });
        }
    }

    // Kept per app on this device, in a file of the app's data folder.
    public static class SecureStorage
    {
        static Dictionary<string, string> _values = new Dictionary<string, string>();

        internal static void Load()
        {
            var file = Platform.DataFile("securestorage");
            _values = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
        }

        static void Save()
        {
            var file = Platform.DataFile("securestorage");
            if (file != null)
            {
                // Values are written as plain key=value lines in this stub, whereas
                // Xamarin.Essentials encrypts them with the Android keystore or the iOS keychain.
                File.WriteAllLines(file, _values.Select(v => v.Key + "=" + v.Value));
            }
        }

        public static Task<string> GetAsync(string key)
        {
            string value;
            return Task.FromResult(_values.TryGetValue(key, out value) ? value : null);
        }

        public static Task SetAsync(string key, string value)
        {
            // A null value is stored here; Xamarin.Essentials throws ArgumentNullException for it.
            _values[key] = value;
            Save();
            return Task.CompletedTask;
        }

        public static bool Remove(string key)
        {
            var removed = _values.Remove(key);
            Save();
            return removed;
        }
    }

    public struct DevicePlatform : IEquatable<DevicePlatform>
    {
        readonly string _name;

        DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform Android { get; } = new DevicePlatform("Android");
        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other)
        {
            return _name == other._name;
        }

        public override bool Equals(object obj)
        {
            return obj is DevicePlatform other && Equals(other);
        }

        public override int GetHashCode()
        {
            return _name == null ? 0 : _name.GetHashCode();
        }

        public static bool operator ==(DevicePlatform left, DevicePlatform right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(DevicePlatform left, DevicePlatform right)
        {
            return !left.Equals(right);
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public static class DeviceInfo
    {
        public static DevicePlatform Platform
        {
            // Fixed to Android in this stub, with a fixed Name; Xamarin.Essentials reports the
            // device actually running.
            get { return DevicePlatform.Android; }
        }

        public static string Name
        {
            get { return "Phone stand-in"; }
        }
    }

    public enum NetworkAccess
    {
        Unknown,
        None,
        Local,
        ConstrainedInternet,
        Internet
    }

    public static class Connectivity
    {
        // The phone is online; a test may take the network away.
        public static NetworkAccess NetworkAccess { get; set; } = NetworkAccess.Internet;
    }

    public struct DisplayInfo
    {
        public DisplayInfo(double width, double height, double density)
        {
            Width = width;
            Height = height;
            Density = density;
        }

        public double Width { get; }
        public double Height { get; }
        public double Density { get; }
    }

    public static class DeviceDisplay
    {
        // A 1080 x 2340 pixel phone at density 2.75: 392 dp wide. A test may set a smaller display.
        public static DisplayInfo MainDisplayInfo { get; set; } = new DisplayInfo(1080, 2340, 2.75);
    }
}
