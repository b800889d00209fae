using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// Holds network parameters used in the Host and Read Network Configuration operations.
    /// </summary>
    [Serializable()]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class NetworkInfo
    {
        /// <summary>
        /// Enumeration of all network LKV types
        /// </summary>
        public enum NETWORK_LKV_TYPE
        {
            END_MARKER = 0,
            SSID_1,
            PASSPHRASE_1,
            PSK_1,
            USERNAME_1,
            PASSWORD_1,
            AUTH_TYPE_1,
            OUTER_ID_1,
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="NetworkInfo"/> class.
        /// </summary>
        public NetworkInfo()
        {
            // Defaults describe a static-IP Wi-Fi setup. Each address packs its first octet into
            // the low byte.
            NetWorkConfig = NETWORK_FLAGS.NET_STATIC_IP | NETWORK_FLAGS.USE_WIFI | NETWORK_FLAGS.SKIP_IP;
            // For example, 192 + (168 << 8) + (0 << 16) + (100 << 24) = 0x6400A8C0, which reads
            // back low byte first as 192.168.0.100.
            IPAddress = 192 + (168 << 8) + (0 << 16) + (100 << 24);
            NetMask = 255 + (255 << 8) + (255 << 16) + (0 << 24);
            Gateway = 192 + (168 << 8) + (0 << 16) + (1 << 24);
            PrimaryDNS = 192 + (168 << 8) + (0 << 16) + (1 << 24);
            AlternateDNS = 192 + (168 << 8) + (0 << 16) + (1 << 24);
            MTU = 1500;
            AlternateKey1 = 0;
            AlternateKey2 = 0;
            AlternateKey3 = 0;
            AlternateKey4 = 0;
            DefaultRounds = 4000;
            WifiPower = 12; // maximum power
            LTServerURL = "";
            LTServerPort = 60100;
            ServerUserName = "";
            ServerPassword = "";
            ServerID = "";
            UpdatePath = "";
            ReportInterval = 0;
            // Capacity 4 only pre-sizes the list. Parse and write both use entry 0 alone.
            WPASettings = new List<WPASetting>(4);
            WifiSettingsVersion = WIFI_SETTINGS_VERSION.V3;
        }

        /// <summary>
        /// Combination of Network Configuration flags (see Network Configurations Settings)
        /// </summary>
        /// <value>The net work config.</value>
        public NETWORK_FLAGS NetWorkConfig { get; set; }

        /// <summary>
        /// Network IP Address
        /// <para>Only required when <see cref="NetworkInfo.NetWorkConfig"/> is set to <see cref="NETWORK_FLAGS.NET_STATIC_IP"/> </para>
        /// <para> bits [0..7]:  first octet</para>
        /// <para> bits [8..15]: second octet</para>
        /// <para> bits [16..23]: third octet</para>
        /// <para> bits [24..31]: fourth octet</para>
        /// <example><para>Network configuraiton holds the equivilant of: 192.168.0.100</para></example>
        /// </summary>
        /// <value>The IP address.</value>
        public uint IPAddress { get; set; }

        /// <summary>
        /// Network subnet mask
        /// <para>Only required when <see cref="NetworkInfo.NetWorkConfig"/> is set to <see cref="NETWORK_FLAGS.NET_STATIC_IP"/> </para>
        /// <para> bits [0..7]:  first octet</para>
        /// <para> bits [8..15]: second octet</para>
        /// <para> bits [16..23]: third octet</para>
        /// <para> bits [24..31]: fourth octet</para>
        /// <example><para>Network configuraiton holds the equivilant of: 255.255.255.0</para></example>
        /// </summary>
        /// <value>The net mask.</value>
        public uint NetMask { get; set; }

        /// <summary>
        /// Gateway address
        /// <para>Only required when <see cref="NetworkInfo.NetWorkConfig"/> is set to <see cref="NETWORK_FLAGS.NET_STATIC_IP"/> </para>
        /// <para> bits [0..7]:  first octet</para>
        /// <para> bits [8..15]: second octet</para>
        /// <para> bits [16..23]: third octet</para>
        /// <para> bits [24..31]: fourth octet</para>
        /// <example><para>Network configuraiton holds the equivilant of: 192.168.0.1</para></example>
        /// </summary>
        /// <value>The gateway.</value>
        public uint Gateway { get; set; }

        /// <summary>
        /// PrimaryDNS Server address
        /// <para>Only required when <see cref="NetworkInfo.NetWorkConfig"/> is set to <see cref="NETWORK_FLAGS.NET_STATIC_IP"/> </para>
        /// <para> bits [0..7]:  first octet</para>
        /// <para> bits [8..15]: second octet</para>
        /// <para> bits [16..23]: third octet</para>
        /// <para> bits [24..31]: fourth octet</para>
        /// <example><para>Network configuraiton holds the equivilant of: 192.168.0.1</para></example>
        /// </summary>
        /// <value>The primary DNS.</value>
        public uint PrimaryDNS { get; set; }

        /// <summary>
        /// AlternateDNS Server address
        /// <para>Only required when <see cref="NetworkInfo.NetWorkConfig"/> is set to <see cref="NETWORK_FLAGS.NET_STATIC_IP"/> </para>
        /// <para> bits [0..7]:  first octet</para>
        /// <para> bits [8..15]: second octet</para>
        /// <para> bits [16..23]: third octet</para>
        /// <para> bits [24..31]: fourth octet</para>
        /// <example><para>Network configuraiton holds the equivilant of: 192.168.0.1</para></example>
        /// </summary>
        /// <value>The alternate DNS.</value>
        public uint AlternateDNS { get; set; }

        /// <summary>
        /// The MTU (Maximum transmission unit) to use in data packets.
        /// <para>Setting too large a value can lead to dropped packets.</para>
        /// </summary>
        /// <value>The MTU.</value>
        public UInt16 MTU { get; set; }

        /// <summary>
        /// Reserved parameter. Do not change!
        /// </summary>
        /// <value>The alternate key1.</value>
        public UInt32 AlternateKey1 { get; set; }

        /// <summary>
        /// Reserved parameter. Do not change!
        /// </summary>
        /// <value>The alternate key2.</value>
        public UInt32 AlternateKey2 { get; set; }

        /// <summary>
        /// Reserved parameter. Do not change!
        /// </summary>
        /// <value>The alternate key3.</value>
        public UInt32 AlternateKey3 { get; set; }

        /// <summary>
        /// Reserved parameter. Do not change!
        /// </summary>
        /// <value>The alternate key4.</value>
        public UInt32 AlternateKey4 { get; set; }

        /// <summary>
        /// Hash Rounds count when creating SSID hashes. Leave at 4000 for default behavior.
        /// </summary>
        /// <value>The default rounds.</value>
        public short DefaultRounds { get; set; }

        /// <summary>
        /// Wifi power value.
        /// </summary>
        /// <value>The wifi power.</value>
        public short WifiPower { get; set; }
        
        /// <summary>
        /// LT Server URL (not used by DraveFenIOLib)
        /// </summary>
        /// <value>The LT server URL.</value>
        public string LTServerURL { get; set; }

        /// <summary>
        /// LT Server port (not used by DraveFenIOLib)
        /// </summary>
        /// <value>The LT server port.</value>
        public UInt16 LTServerPort { get; set; }

        /// <summary>
        /// Server username (not used by DraveFenIOLib)
        /// </summary>
        /// <value>The server name of the user.</value>
        public string ServerUserName { get; set; }

        /// <summary>
        /// Gets or sets the server password.
        /// </summary>
        /// <value>The server password.</value>
        public string ServerPassword { get; set; }

        /// <summary>
        /// Gets or sets the server ID.
        /// </summary>
        /// <value>The server ID.</value>
        public string ServerID { get; set; }

        /// <summary>
        /// Gets or sets the software update path.
        /// </summary>
        /// <value>The update path.</value>
        public string UpdatePath { get; set; }

        /// <summary>
        /// Report interval in seconds
        /// </summary>
        /// <value>The report interval.</value>
        public int ReportInterval { get; set; }

        /// <summary>
        /// Report interval in seconds when running on battery
        /// </summary>
        /// <value>The report interval battery.</value>
        public int ReportIntervalBattery { get; set; }

        /// <summary>
        /// MAC address of logger
        /// </summary>
        /// <value>The mac address.</value>
        public byte[] MacAddress { get; set; }

        /// <summary>
        /// WiFi Protected Access settings (Used in WPA and WPA2)
        /// </summary>
        /// <value>The WPA settings.</value>
        public List<WPASetting> WPASettings { get; set; }

        /// <summary>
        /// Version number of WIFI Settings
        /// </summary>
        /// <value>The wifi settings version.</value>
        public WIFI_SETTINGS_VERSION WifiSettingsVersion { get; set; }

        /// <summary>
        /// Pass in current password to determine whether it's the default password
        /// </summary>
        /// <returns></returns>
        public bool PasswordEmpty()
        {
            // Compares the stored PSK with the MD5-based hash that ByteUtilities.PasswordHashMD5
            // produces for an empty password and the first SSID. Returns true only when they
            // match, and false when there are no settings or when either hash is null.
            string  password = "";

            if (WPASettings.Count != 0)
            {
                byte[] Password = ByteUtilities.PasswordHashMD5(password, WPASettings[0].SSID);
                if (WPASettings[0].WpaPsk != null && Password != null && WPASettings[0].WpaPsk.SequenceEqual(Password))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Pass in new password to determine whether password changed
        /// </summary>
        /// <returns></returns>
        public bool PasswordChanged(string SSID, string NewPassword)
        {
            // Any length mismatch or differing byte counts as a change. With no stored setting,
            // the result is always true.
            bool changed = false;

            // Were we initialized with a password?
            if (WPASettings.Count == 0)
            {
            changed = true;
                return changed;
            }
            // Compare the MD5 of the password.
            byte[] PasswordHash = ByteUtilities.PasswordHashMD5(NewPassword, SSID);
            // Check the length
            if (WPASettings[0].WpaPsk.Length != PasswordHash.Length)
            {
                changed = true;
            }
            // Compare password hashes
            else
            {
                for (int i = 0; i < WPASettings[0].WpaPsk.Length; i++)
                {
                    if (WPASettings[0].WpaPsk[i] != PasswordHash[i])
                    {
                        changed = true;
                        break;
                    }
                }
            }
            return changed;
        }

        /// <summary>
        /// Rebuilds WPASettings from the frames in authMethodList, starting at the offset given by
        /// tlvWPEAE.Length. At most one setting is produced: SSID_1 is always captured, but an
        /// entry is only added when ParseFrames reports success or an AUTH_TYPE_1 frame supplies a
        /// method. Any exception is logged and yields false, and WPASettings may then be left
        /// cleared or partly filled.
        /// </summary>
        internal bool ParseWpaSettings(TableInitializer tlvWPEAE, List<Byte> authMethodList)
        {
            try
            {
                WIFI_AUTH_METHOD methodWhenNotStored = WIFI_AUTH_METHOD.TLS;
                WPASettings.Clear();
                // Initialize assuming current value is legacy type
                WifiSettingsVersion = WIFI_SETTINGS_VERSION.V2;
                // Frames start at this offset, which is the length taken from tlvWPEAE rather than
                // a count of entries.
                int entryCount = (int)tlvWPEAE.Length;
                FrameList lkvList = new FrameList();
                String ssid = "";
                bool addEntry = false;
                addEntry = lkvList.ParseFrames(authMethodList, entryCount);

                foreach (Frame lkv in lkvList)
                {
                    // If several SSID_1 frames are present, the last one wins, because each
                    // overwrites ssid and the loop continues.
                    if ((int)lkv.TypeCode == (int)NETWORK_LKV_TYPE.SSID_1)
                    {
                        // Convert value from Bytes to String and assign it to SSID
                        ssid = System.Text.ASCIIEncoding.ASCII.GetString(lkv.Payload.ToArray());
                        continue;
                    }
                    // This insures that the LKVParser is backwards compatible
                    if (methodWhenNotStored == WIFI_AUTH_METHOD.TLS && lkv.TypeCode == (int)NETWORK_LKV_TYPE.AUTH_TYPE_1)
                    {
                        try
                        {
                            // An empty payload throws here. The catch then keeps the legacy
                            // method, but addEntry has already been set by ParseFrames and is not
                            // reset.
                            methodWhenNotStored = (WIFI_AUTH_METHOD)lkv.Payload[0];
                            addEntry = true;
                        }
                        // If exception occurs we log it and fall back to the legacy method
                        catch (Exception ex)
                        {
                            ByteUtilities.AppendSessionLog(ByteUtilities.GetDefaultString() + ex.ToString());
                            methodWhenNotStored = WIFI_AUTH_METHOD.TLS;
                        }
                    }
                }

                if (addEntry)
                {
                    WPASetting newSetting = new WPASetting();
                    newSetting.SSID = ssid;

                    // Current value is defined as a legacy type
                    if(methodWhenNotStored == WIFI_AUTH_METHOD.TLS)
                    {
                        // Read password
                        foreach (Frame lkv in lkvList)
                        {
                            if (lkv.TypeCode == (int)NETWORK_LKV_TYPE.PASSPHRASE_1)
                            {
                                // Convert value from Bytes to String and assign it to Password.
                                newSetting.Password = System.Text.ASCIIEncoding.ASCII.GetString(lkv.Payload.ToArray());
                                break;
                            }
                        }
                        // The legacy method is stored as-is, which is why WriteWpaSettings writes
                        // only SSID, passphrase and AUTH_TYPE_1 for it.
                        newSetting.AuthMethod = methodWhenNotStored;
                        WPASettings.Add(newSetting);
                    }
                    // Current value is defined as normal
                    else if(methodWhenNotStored == WIFI_AUTH_METHOD.WPA_PSK || methodWhenNotStored == WIFI_AUTH_METHOD.WPA2_PSK || methodWhenNotStored == WIFI_AUTH_METHOD.RAW_PSK)
                    {
                        // Read username
                        foreach (Frame lkv in lkvList)
                        {
                            if (lkv.TypeCode == (int)NETWORK_LKV_TYPE.USERNAME_1)
                            {
                                // Convert value from Bytes to String and assign it to Username
                                newSetting.Username = System.Text.ASCIIEncoding.ASCII.GetString(lkv.Payload.ToArray());
                                break;
                            }
                        }
                        // Read password
                        foreach (Frame lkv in lkvList)
                        {
                            if (lkv.TypeCode == (int)NETWORK_LKV_TYPE.PASSWORD_1)
                            {
                                // Convert value from Bytes to String and assign it to Password
                                newSetting.Password = System.Text.ASCIIEncoding.ASCII.GetString(lkv.Payload.ToArray());
                                break;
                            }
                        }
                        // Read Outer identity
                        newSetting.OuterIdentity = "";
                        foreach (Frame lkv in lkvList)
                        {
                            if (lkv.TypeCode == (int)NETWORK_LKV_TYPE.OUTER_ID_1)
                            {
                                // Convert value from Bytes to String and assign it to OuterIdentity
                                newSetting.OuterIdentity = System.Text.ASCIIEncoding.ASCII.GetString(lkv.Payload.ToArray());
                                break;
                            }
                        }

                        newSetting.AuthMethod = methodWhenNotStored;
                        WPASettings.Add(newSetting);
                    }
                    else if (methodWhenNotStored == WIFI_AUTH_METHOD.OPEN)
                    {
                        newSetting.AuthMethod = methodWhenNotStored;
                        WPASettings.Add(newSetting);
                    }
                    else
                    {
                        newSetting.AuthMethod = WIFI_AUTH_METHOD.OPEN;
                        WPASettings.Add(newSetting);
                    }
                }

            }
            catch (Exception ex)
            {
                ByteUtilities.AppendSessionLog(ByteUtilities.GetDefaultString() + ex.ToString());
                return false;
            }
            return true;

         }

        /// <summary>
        /// Serialises WPASettings[0] as frames into authMethodList, starting at tlvWPEAE.Length,
        /// then zeroes the rest of the area up to tlvWPEAE.Value.Count. Settings after the first
        /// are ignored. Any exception returns false, possibly after part of the buffer has been
        /// written.
        /// </summary>
        internal bool WriteWpaSettings(TableInitializer tlvWPEAE, List<Byte> authMethodList)
        {
            try
            {
                WifiSettingsVersion = WIFI_SETTINGS_VERSION.V3;
                int dataOffset = (int)tlvWPEAE.Length;
                Frame aLKV = new Frame();
                FrameList lkvList = new FrameList();
                
                if (WPASettings.Count > 0)
                {
                        WPASetting aSetting = WPASettings[0];
                        if (aSetting.AuthMethod == WIFI_AUTH_METHOD.TLS)
                        {
                            // Each frame's Length is the payload length plus 3, meaning the header
                            // bytes plus the payload. For example, an 8-character SSID gives a
                            // Length of 11. ASCII.GetBytes emits one byte per char, so the payload
                            // byte count matches the string length. A null SSID, Password or
                            // Username throws here and the method returns false.
                            aLKV.Length = (short)(aSetting.SSID.Length + 3);
                            aLKV.TypeCode = (short)NETWORK_LKV_TYPE.SSID_1;
                            aLKV.Payload.Clear();
                            aLKV.Payload.AddRange(System.Text.ASCIIEncoding.ASCII.GetBytes(aSetting.SSID));
                            lkvList.Add(aLKV);

                            aLKV = new Frame();
                            aLKV.Length = (short)(aSetting.Password.Length + 3);
                            aLKV.TypeCode = (short)NETWORK_LKV_TYPE.PASSPHRASE_1;
                            aLKV.Payload.Clear();
                            aLKV.Payload.AddRange(System.Text.ASCIIEncoding.ASCII.GetBytes(aSetting.Password));
                            lkvList.Add(aLKV);

                            aLKV = new Frame();
                            // AUTH_TYPE_1 is always written, even for the legacy method, so that
                            // ParseWpaSettings can recover the method on read-back rather than
                            // falling through to the defaults.
                            aLKV.Length = 3;
                            aLKV.TypeCode = (short)NETWORK_LKV_TYPE.AUTH_TYPE_1;
                            aLKV.Payload.Clear();
                            aLKV.Payload.Add((byte)aSetting.AuthMethod);
                            lkvList.Add(aLKV);
                        }
                        else if (aSetting.AuthMethod == WIFI_AUTH_METHOD.OPEN)
                        {
                            aLKV.Length = (short)(aSetting.SSID.Length + 3);
                            aLKV.TypeCode = (short)NETWORK_LKV_TYPE.SSID_1;
                            aLKV.Payload.Clear();
                            aLKV.Payload.AddRange(System.Text.ASCIIEncoding.ASCII.GetBytes(aSetting.SSID));
                            lkvList.Add(aLKV);

                            aLKV = new Frame();
                            aLKV.Length = 3;
                            aLKV.TypeCode = (short)NETWORK_LKV_TYPE.AUTH_TYPE_1;
                            aLKV.Payload.Clear();
                            aLKV.Payload.Add((byte)(int)aSetting.AuthMethod);
                            lkvList.Add(aLKV);
                        }
                        else if(aSetting.AuthMethod == WIFI_AUTH_METHOD.WPA_PSK || aSetting.AuthMethod == WIFI_AUTH_METHOD.WPA2_PSK || aSetting.AuthMethod == WIFI_AUTH_METHOD.RAW_PSK)
                        {
                            aLKV.Length = (short)(aSetting.SSID.Length + 3);
                            aLKV.TypeCode = (short)NETWORK_LKV_TYPE.SSID_1;
                            aLKV.Payload.Clear();
                            aLKV.Payload.AddRange(System.Text.ASCIIEncoding.ASCII.GetBytes(aSetting.SSID));
                            lkvList.Add(aLKV);

                            aLKV = new Frame();
                            aLKV.Length = (short)(aSetting.Username.Length + 3);
                            aLKV.TypeCode = (short)NETWORK_LKV_TYPE.USERNAME_1;
                            aLKV.Payload.Clear();
                            aLKV.Payload.AddRange(System.Text.ASCIIEncoding.ASCII.GetBytes(aSetting.Username));
                            lkvList.Add(aLKV);

                            aLKV = new Frame();
                            aLKV.Length = (short)(aSetting.Password.Length + 3);
                            aLKV.TypeCode = (short)NETWORK_LKV_TYPE.PASSWORD_1;
                            aLKV.Payload.Clear();
                            aLKV.Payload.AddRange(System.Text.ASCIIEncoding.ASCII.GetBytes(aSetting.Password));
                            lkvList.Add(aLKV);

                            aLKV = new Frame();
                            aLKV.Length = 3;
                            aLKV.TypeCode = (short)NETWORK_LKV_TYPE.AUTH_TYPE_1;
                            aLKV.Payload.Clear();
                            aLKV.Payload.Add((byte)(int)aSetting.AuthMethod);
                            lkvList.Add(aLKV);

                            aLKV = new Frame();
                            // An empty OuterIdentity is written as "anonymous", so after a round
                            // trip ParseWpaSettings returns "anonymous" rather than "". A null
                            // OuterIdentity throws on the Length check.
                            String aString = "anonymous";
                            if (aSetting.OuterIdentity.Length > 0)
                            {
                                aString = aSetting.OuterIdentity;
                            }
                            aLKV.Length = (short)(aString.Length + 3);
                            aLKV.TypeCode = (short)NETWORK_LKV_TYPE.OUTER_ID_1;
                            aLKV.Payload.Clear();
                            aLKV.Payload.AddRange(System.Text.ASCIIEncoding.ASCII.GetBytes(aString));
                            lkvList.Add(aLKV);

                        }
                    // An AuthMethod outside the three branches leaves lkvList empty. In that case
                    // nothing is written and the old bytes after the offset are not cleared.
                    if (lkvList.Count > 0)
                    {
                        // Add record count to data structure
                        bool tmp = lkvList.WriteFrames(authMethodList, dataOffset);
                        // offset past any records
                        for (int i = dataOffset + lkvList.BytesWritten; i < tlvWPEAE.Value.Count; i += 1)
                        {
                            // Clearing the bytes after the written frames keeps leftovers from a
                            // longer previous record from being parsed as extra frames. This
                            // assumes authMethodList is at least tlvWPEAE.Value.Count long;
                            // otherwise the indexer throws and false is returned.
                            authMethodList[i] = 0;
                        }
                    }
                }
                else
                {
                    // With no settings, BytesWritten is taken from a list that was never written,
                    // so the clearing starts from that value. If it is 0, the whole area from the
                    // offset onward is zeroed.
                    for (int i = dataOffset + lkvList.BytesWritten; i < tlvWPEAE.Value.Count; i += 1)
                    {
                        authMethodList[i] = 0;
                    }
                }
            }
            catch (Exception)
            {
                return false;
            }

            return true;
        }
        /// <summary>
        /// This index returns empty bool just to indicat the presets of data in the first element of the array
        /// </summary>
        /// <returns> bool</returns>
        public bool WpaPskEmpty()
        {
            // First WPA setting holds a key
            if (WPASettings.Count != 0 && WPASettings[0].WpaPsk != null && WPASettings[0].WpaPsk.Length != 0)
            {
                bool isEmpty = true;
                byte[] wpaPsk = WPASettings[0].WpaPsk;

                for (int i = 0; i < wpaPsk.Length; i++)
                {
                    byte bytev = wpaPsk[i];
                    if (bytev != 0)
                    {
                        isEmpty = false;
                        break;
                    }
                }
                return isEmpty;
            }
            else
            {
                return true;
            }
        }
    }
}
