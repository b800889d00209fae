using System;
using System.Runtime.InteropServices;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>One WiFi network the logger may join.</summary>
    [Serializable]
    [ComVisible(true)]
    public class WPASetting
    {
        public string SSID = "";
        public string Password = "";
        public byte[] WpaPsk;
        public WIFI_AUTH_METHOD AuthMethod;
        public string Username = "";
        public string OuterIdentity = "";
    }
}
