#region using...
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using DraveFen.SDK.DraveFenIO;
using Telerik.WinControls;
using Telerik.WinControls.UI;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System.Text;
using Newtonsoft.Json.Linq;
using System.Management;
using System.Net.Mail;
#endregion

namespace DraveFen.DorveLia
{
    internal sealed partial class Functions
    {
        #region Decision Box Result

        /// <summary>
        /// Loads every profile under LTA/Profiles into Profiles.LTProfiles, upgrading entries older
        /// than version 3. Returns false if the file cannot be read or parsed, or if any profile
        /// fails to convert. When ClearProfiles is true the list is emptied first, so a failed load
        /// leaves it empty rather than as it was.
        /// </summary>
        internal static bool LoadProfiles(string ProfilesPath, bool SkipDuplicates, Form Owner, bool ClearProfiles = true)
        {
            bool blnResult = true;
            bool blnSameProfileFound = false;
            // Set only while upgrading a profile of one of the listed product types. Only when it
            // is set is the file backed up and rewritten.
            bool blnSaveProfiles = false;

            if (ClearProfiles)
                Profiles.LTProfiles = new LTProfiles();

            XmlDocument profilesXMLDoc = new XmlDocument();
            try
            {
                using (TextReader sr = new StreamReader(ProfilesPath))
                {
                    profilesXMLDoc.Load(sr);
                    // A file without LTA/Profiles, or with that node empty, is not an error. The
                    // result stays true and nothing is added or saved.
                    XmlNode profiles = profilesXMLDoc.SelectSingleNode("LTA/Profiles");

                    if (profiles != null && profiles.HasChildNodes)
                     {
                        // An exception from any one node stops the rest of the loop. Profiles
                        // already added stay in the list, and the save below still runs if it was
                        // flagged.
                        try
                        {
                            foreach (XmlNode xNode in profiles.ChildNodes)
                            {
                                if (xNode == null) continue;
                                // Child nodes that do not deserialize to a LoggerProfile throw and
                                // end the loop through the catch below.
                                XmlSerializer profileSerialiser = new XmlSerializer(typeof(LoggerProfile));
                                var profile = (LoggerProfile)profileSerialiser.Deserialize(new XmlNodeReader(xNode));
                                if (profile == null) continue;

                                // Profiles below version 3 keep their product info as an XML
                                // string in LoggerInfoXml. It is deserialized here into LoggerInfo
                                // before anything reads LoggerInfo.
                                if (profile.ProfileVersion < 3)
                                {
                                    profileSerialiser = new XmlSerializer(typeof(DraveFen.SDK.DraveFenIO.ProductInfo));

                                    TextReader trProductInfo = new StringReader(profile.LoggerInfoXml);
                                    DraveFen.SDK.DraveFenIO.ProductInfo pi = (DraveFen.SDK.DraveFenIO.ProductInfo)profileSerialiser.Deserialize(trProductInfo);

                                    profile.LoggerInfo = pi;

                                    trProductInfo.Close();

                                    // Use the info in ProductInfo to instantiate the various info classes
                                    NetworkInfo_UART networkInfoUart = (NetworkInfo_UART)pi.GetInfo(NETWORK_INFO_TYPE.UART);
                                    NetworkInfoSettings_UART networkInfoSettingsUart = (NetworkInfoSettings_UART)pi.GetInfoSettings(NETWORK_INFO_TYPE.UART);

                                    // Save the instantiated classes the ProductInfo
                                    if (networkInfoUart != null) profile.LoggerInfo.SetInfo(networkInfoUart.Type, networkInfoUart);
                                    if (networkInfoSettingsUart != null) profile.LoggerInfo.SetInfoSettings(networkInfoSettingsUart.Type, networkInfoSettingsUart);

                                    // Every WPA entry with no authentication is set to WPA2-PSK.
                                    // This change alone does not set blnSaveProfiles, so it is
                                    // written to disk only if another rule in this block asks for
                                    // a save.
                                    if (profile.LoggerInfo.NetworkInfo != null && profile.LoggerInfo.NetworkInfo.NetworkInfo_UART != null)
                                    {
                                        IEnumerator<WPASetting> enumerator = profile.LoggerInfo.NetworkInfo.NetworkInfo_UART.WPASettings.GetEnumerator();
                                        while (enumerator.MoveNext())
                                        {
                                            WPASetting current = enumerator.Current;
                                            if (current.Authentication == WIFI_AUTH_METHOD.WIFI_AUTH_NONE)
                                            {
                                                current.Authentication = WIFI_AUTH_METHOD.WIFI_AUTH_WPA2PSK;
                                            }
                                        }
                                    }

                                    // A legacy profile of any of these product types causes the
                                    // whole list to be rewritten in the current format once
                                    // loading ends.
                                    if (profile.LoggerInfo.ProductType == PRODUCT_MODEL_TYPE.API_SINGLE_USE_LOGGER
                                        || profile.LoggerInfo.ProductType == PRODUCT_MODEL_TYPE.API_READER
                                        || profile.LoggerInfo.ProductType == PRODUCT_MODEL_TYPE.API_CABLE
                                        || profile.LoggerInfo.ProductType == PRODUCT_MODEL_TYPE.API_REUSEABLE_LOGGER
                                        || profile.LoggerInfo.ProductType == PRODUCT_MODEL_TYPE.API_RADIO_READER)
                                        
                                    {
                                        blnSaveProfiles = true;
                                    }

                                    // Legacy DACONTROL profiles always get the WPA network flag,
                                    // whether or not it was already set, and always trigger a
                                    // rewrite.
                                    if (profile.LoggerInfo.ProductType == PRODUCT_MODEL_TYPE.DACONTROL)
                                    {
                                        if (!profile.LoggerInfo.Flags.HasFlag(DACONTROL_FLAGS.DACF_NetworkIsWPA))
                                        {
                                            profile.LoggerInfo.Flags |= DACONTROL_FLAGS.DACF_NetworkIsWPA;
                                        }
                                        blnSaveProfiles = true;
                                    }
                                }

                                // If a profile for same logger already exists, prompt for replace, cancel, or find another unique logger name.
                                blnSameProfileFound = false;
                                var regularProfileEnum = Profiles.LTProfiles.GetEnumerator();
                                while (regularProfileEnum.MoveNext())
                                {
                                    if (regularProfileEnum.Current.LoggerModel == profile.LoggerInfo.Model)
                                    {
                                        blnSameProfileFound = true;
                                    }
                                }

                                // This block runs only when the first scan found no profile with
                                // the same model. A new profile is therefore added only when its
                                // model is not already in the list, and a duplicate model is
                                // dropped without being added.
                                if (blnSameProfileFound == false)
                                {
                                    regularProfileEnum = Profiles.LTProfiles.GetEnumerator();
                                    while (regularProfileEnum.MoveNext())
                                    {
                                        LoggerProfile current = regularProfileEnum.Current;
                                        if (current.LoggerModel == profile.LoggerInfo.Model)
                                        {
                                            blnSameProfileFound = true;
                                            if (SkipDuplicates == false)
                                            {
                                                // A blank name and a whitespace-only name take the
                                                // same path: the rename prompt.
                                                if (current.LoggerName == null || current.LoggerName.Trim().Length == 0)
                                                {
                                                    DecisionBox alertDialog = new DecisionBox(
                                                                                                    InternalConstants.ResM.GetString("LTLOCID_MSG_DUPLICATE_PROFILE_FOUND"),
                                                                                                    InternalConstants.ResM.GetString("LTLOCID_MSG_IMPORT_RESULT"),
                                                                                                    false, false, InternalConstants.ResM.GetString("LTLOCID_LBL_DECISIONBOX_RENAME"));
                                                    DialogResult result;
                                                    
                                                    if (Owner == null)
                                                    {
                                                        result = alertDialog.ShowDialog();
                                                        alertDialog.TopMost = false;
                                                    }
                                                    else
                                                    {
                                                        result = alertDialog.ShowDialog(Owner);
                                                    }

                                                    if (result == DialogResult.OK)
                                                    {
                                                        current.LoggerName = profile.LoggerInfo.Model;
                                                        current.ProfileVersion = profile.ProfileVersion;
                                                        current.LoggerInfo = profile.LoggerInfo;
                                                        // The tick count is cast to ushort, so only its low
                                                        // 16 bits are passed. The value wraps every 65,536
                                                        // ticks, which is about 6.5 ms.
                                                        DraveFen.WindowsService.Message.AddValueToPacket(current.LoggerInfo, true, (ushort)DateTime.Now.AddSeconds(0.0).ToUniversalTime().Ticks);
                                                    }
                                                }
                                                else
                                                {
                                                    DecisionBox alertDialog = new DecisionBox(
                                                                                                    "\"" + current.LoggerName + "\" " + InternalConstants.ResM.GetString("LTLOCID_MSG_PROFILE_EXISTS_REPLACE_ONLY"),
                                                                                                    InternalConstants.ResM.GetString("LTLOCID_MSG_IMPORT_RESULT"),
                                                                                                    false, false, InternalConstants.ResM.GetString("LTLOCID_OPTION_REPLACE"));
                                                    DialogResult result;

                                                    if (Owner == null)
                                                    {
                                                        result = alertDialog.ShowDialog();
                                                        alertDialog.TopMost = false;
                                                    }
                                                    else
                                                    {
                                                        result = alertDialog.ShowDialog(Owner);
                                                    }

                                                    if (result == DialogResult.OK)
                                                    {
                                                        // On Replace, the existing entry keeps its place in
                                                        // the list and takes the incoming model, name and
                                                        // info.
                                                        current.LoggerModel = profile.LoggerInfo.Model;
                                                        current.LoggerName = profile.LoggerName;
                                                        current.LoggerInfo = profile.LoggerInfo;
                                                        DraveFen.WindowsService.Message.AddValueToPacket(current.LoggerInfo, true, (ushort)DateTime.Now.AddSeconds(0.0).ToUniversalTime().Ticks);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    if (blnSameProfileFound == false)
                                    {
                                        Profiles.LTProfiles.Add(profile);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.LogError(ex.Message);
                            blnResult = false;
                        }
                    }
                    sr.Close();
                }

                // The backup is made before the save, so a failed save still leaves the
                // pre-conversion file behind.
                if (blnSaveProfiles)
                {
                    try
                    {
                        // The backup name is the full path with "bak" appended, with no dot. For
                        // example, "profiles.xml" becomes "profiles.xmlbak". Any older backup is
                        // deleted first because File.Copy will not overwrite.
                        if (File.Exists(ProfilesPath + "bak"))
                        {
                            File.Delete(ProfilesPath + "bak");
                        }
                        File.Copy(ProfilesPath, ProfilesPath + "bak");
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Error copying profiles" + ex.Message);
                    }

                    try
                    {
                        // The whole in-memory list is saved. With ClearProfiles false, that
                        // includes profiles that were already in the list before this load.
                        Profiles.Save(ProfilesPath, Profiles.LTProfiles);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError("Error saving converted profiles" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex.Message);
                blnResult = false;
            }
            return blnResult;
        }
        
        #endregion
    }
}
