// Stands in for the device APIs of Xamarin.Essentials that the app calls: device model and platform; opened links are recorded.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Plugin.DeviceInfo;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Model => CrossDeviceInfo.Current.Model;

        /// <summary>
        /// The platform the app runs on, as the phone stand-in tells Xamarin.Forms.
        /// </summary>
        public static DevicePlatform Platform => new DevicePlatform(Xamarin.Forms.Device.RuntimePlatform);
    }

    public readonly struct DevicePlatform : IEquatable<DevicePlatform>
    {
        private readonly string _name;

        internal DevicePlatform(string name)
        {
            _name = name;
        }

        public static DevicePlatform iOS { get; } = new DevicePlatform("iOS");

        public bool Equals(DevicePlatform other) => _name == other._name;

        public override bool Equals(object obj) => obj is DevicePlatform other && Equals(other);

        public override int GetHashCode() => _name?.GetHashCode() ?? 0;

        public override string ToString() => _name ?? string.Empty;

        public static bool operator ==(DevicePlatform left, DevicePlatform right) => left.Equals(right);

        public static bool operator !=(DevicePlatform left, DevicePlatform right) => !left.Equals(right);
    }

    public static class Launcher
    {
        public static List<string> OpenedUris { get; } = new List<string>();

        public static Task<bool> TryOpenAsync(string uri)
        {
            // Like the phone, a text that is no absolute URI throws.
            OpenedUris.Add(new Uri(uri).OriginalString);
            return Task.FromResult(true);
        }
    }

    public static class Browser
    {
        public static List<Uri> OpenedUris { get; } = new List<Uri>();

        public static Task OpenAsync(Uri uri, BrowserLaunchMode launchMode)
        {
            OpenedUris.Add(uri);
            return Task.CompletedTask;
        }
    }

    public enum BrowserLaunchMode
    {
        SystemPreferred
    }
}
