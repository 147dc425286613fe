// Stand-in for the device-id plugin: a stable id for this machine, hashed from its name.
using System;
using System.Security.Cryptography;
using System.Text;

public static class DeviceIdentifier {
    /// <summary>The same id on every call and run on this machine; the flag makes no difference here.</summary>
    public static string generateDeviceUniqueIdentifier(bool flag) {
        return Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).Substring(0, 32).ToLowerInvariant();
    }
}
