// Stand-in for Unity's UnityEngine.SystemInfo (the engine is not available here).
// deviceUniqueIdentifier is made on first use from this machine's and user's names (an MD5 hex
// string), so it stays the same from one run to the next on the same machine.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        private static string uniqueId;

        public static string deviceModel => "Stand-in device";
        public static string deviceName => Environment.MachineName;
        public static int graphicsDeviceID => 0;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (uniqueId == null)
                {
                    byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                    uniqueId = Convert.ToHexString(hash).ToLowerInvariant();
                }
                return uniqueId;
            }
        }
    }
}
