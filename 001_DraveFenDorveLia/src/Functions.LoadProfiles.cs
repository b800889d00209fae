/*
 * Reads an XML file of logger profiles, turns each child of the LTA/Profiles node into a
 * LoggerProfile and merges it into the shared Profiles.LTProfiles list, emptying that list first
 * when asked. Profiles with a version below 3 are upgraded: their ProductInfo text is deserialized
 * into Profile, open Wi-Fi entries become WPA2-PSK, and some product types mark the file for
 * rewriting. When a profile's Model is already in the list, a DecisionBox lets the user replace
 * the existing entry; otherwise the profile is appended. If an upgrade asked for a save, the file
 * is backed up and the list is written back to the same path, and failures are logged and reported
 * as false.
 */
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
using DraveFen.CustomControls;
#endregion

namespace DraveFen.DorveLia
{
    internal sealed partial class Functions
    {
        #region Decision Box Result

        /// <summary>
        /// With ClearProfiles false, incoming profiles merge into whatever is already loaded, and
        /// SkipDuplicates decides whether models already present are kept silently or prompted for;
        /// a false result can still leave earlier profiles merged.
        /// </summary>
        internal static bool LoadProfiles(string ProfilesPath, bool SkipDuplicates, Form Owner, bool ClearProfiles = true)
        {
            // Stays true unless one of the catch blocks below runs; an empty file section still
            // counts as success.
            bool blnResult = true;
            bool blnSameProfileFound = false;
            // Set by upgraded profiles of certain product types; acted on only after the reader is
            // closed, so the file can then be copied and overwritten.
            bool blnSaveProfiles = false;

            // Replacing the list object means the duplicate checks below compare only against
            // profiles from this same file.
            if (ClearProfiles)
                Profiles.LTProfiles = new LTProfiles();

            XmlDocument profilesXMLDoc = new XmlDocument();
            try
            {
                using (TextReader sr = new StreamReader(ProfilesPath))
                {
                    profilesXMLDoc.Load(sr);
                    // A missing node or one without children leaves the list untouched and still
                    // returns true.
                    XmlNode profiles = profilesXMLDoc.SelectSingleNode("LTA/Profiles");

                    if (profiles != null && profiles.HasChildNodes)
                     {
                        try
                        {
                            // Each child is read as one serialized LoggerProfile; an exception on
                            // any node stops the loop, keeps the profiles merged so far and makes
                            // the result false.
                            foreach (XmlNode xNode in profiles.ChildNodes)
                            {
                                if (xNode == null) continue;
                                XmlSerializer profileSerialiser = new XmlSerializer(typeof(LoggerProfile));
                                var profile = (LoggerProfile)profileSerialiser.Deserialize(new XmlNodeReader(xNode));
                                if (profile == null) continue;

                                // Only versions 0 to 2 carry their product data as text in
                                // ProductInfo; version 3 and above skip this upgrade block.
                                if (profile.ProfileVersion < 3)
                                {
                                    profileSerialiser = new XmlSerializer(typeof(DraveFen.SDK.DraveFenIO.ProductInfo));

                                    TextReader trProductInfo = new StringReader(Analyzer.ByteArrayIO.Str2Bytes(profile.ProductInfo));
                                    DraveFen.SDK.DraveFenIO.ProductInfo pi = (DraveFen.SDK.DraveFenIO.ProductInfo)profileSerialiser.Deserialize(trProductInfo);

                                    profile.Profile = pi;

                                    // Closed only after Deserialize has consumed the reader.
                                    trProductInfo.Close();

                                    // Use the info in ProductInfo to instantiate the various info classes
                                    NetworkInfo networkInfoUart = pi.NetworkInfo;
                                    NetworkInfo networkInfoSettingsUart = pi.NetworkInfo;

                                    // Save the instantiated classes the ProductInfo
                                    if (networkInfoUart != null) profile.Profile.NetworkInfo = networkInfoUart;
                                    if (networkInfoSettingsUart != null) profile.Profile.NetworkInfo = networkInfoSettingsUart;

                                    // WPASettings is enumerated without a null check, so a
                                    // NetworkInfo lacking that collection throws and ends the
                                    // import with false.
                                    if (profile.Profile.NetworkInfo != null)
                                    {
                                        IEnumerator<WPASetting> enumerator = profile.Profile.NetworkInfo.WPASettings.GetEnumerator();
                                        while (enumerator.MoveNext())
                                        {
                                            WPASetting current = enumerator.Current;
                                            // Only settings saved as OPEN are changed, to
                                            // WPA2_PSK; every other method is left as it was.
                                            if (current.AuthMethod == WIFI_AUTH_METHOD.OPEN)
                                            {
                                                current.AuthMethod = WIFI_AUTH_METHOD.WPA2_PSK;
                                            }
                                        }
                                    }

                                    // For these five product types the only change is marking the
                                    // file to be written back.
                                    if (profile.Profile.ProductType == PRODUCT_TYPE.API_SINGLE_USE_LOGGER
                                        || profile.Profile.ProductType == PRODUCT_TYPE.API_READER
                                        || profile.Profile.ProductType == PRODUCT_TYPE.API_CABLE
                                        || profile.Profile.ProductType == PRODUCT_TYPE.API_REUSEABLE_LOGGER
                                        || profile.Profile.ProductType == PRODUCT_TYPE.API_RADIO_READER)
                                        
                                    {
                                        blnSaveProfiles = true;
                                    }

                                    // DACONTROL profiles get DACF_NetworkIsWPA added when it is
                                    // missing, and mark the file for rewriting even when the flag
                                    // was already set.
                                    if (profile.Profile.ProductType == PRODUCT_TYPE.DACONTROL)
                                    {
                                        if (!profile.Profile.DAControl.HasFlag(DACONTROL_FLAGS.DACF_NetworkIsWPA))
                                        {
                                            profile.Profile.DAControl |= DACONTROL_FLAGS.DACF_NetworkIsWPA;
                                        }
                                        blnSaveProfiles = true;
                                    }
                                }

                                // If a profile for same logger already exists, prompt for replace, cancel, or find another unique logger name.
                                blnSameProfileFound = false;
                                // This first pass only records whether the model exists. Example:
                                // with SkipDuplicates true and the model present, the profile is
                                // dropped with no prompt.
                                var regularProfileEnum = Profiles.LTProfiles.GetEnumerator();
                                while (regularProfileEnum.MoveNext())
                                {
                                    if (regularProfileEnum.Current.Model == profile.Model)
                                    {
                                        blnSameProfileFound = true;
                                    }
                                }

                                // Unless a duplicate is to be skipped, this block rescans the list.
                                // A profile with the same model gets the replace/rename prompt, and a
                                // new profile is added only when its model is not already in the list.
                                if (blnSameProfileFound == false || SkipDuplicates == false)
                                {
                                    // Reset because this flag now decides the add at the end of
                                    // the block.
                                    blnSameProfileFound = false;
                                    regularProfileEnum = Profiles.LTProfiles.GetEnumerator();
                                    while (regularProfileEnum.MoveNext())
                                    {
                                        LoggerProfile current = regularProfileEnum.Current;
                                        if (current.Model == profile.Model)
                                        {
                                            blnSameProfileFound = true;
                                            if (SkipDuplicates == false)
                                            {
                                                // The prompt depends on the existing entry: a blank
                                                // Description shows the rename-labelled box,
                                                // otherwise the box quotes that description and
                                                // offers Replace.
                                                if (current.Description == null || current.Description.Trim().Length == 0)
                                                {
                                                    DecisionBox alertDialog = new DecisionBox(
                                                                                                    InternalConstants.ResM.GetString("LTLOCID_MSG_DUPLICATE_PROFILE_FOUND"),
                                                                                                    InternalConstants.ResM.GetString("LTLOCID_MSG_IMPORT_RESULT"),
                                                                                                    false, false, InternalConstants.ResM.GetString("LTLOCID_LBL_DECISIONBOX_RENAME"));
                                                    DialogResult result;
                                                    
                                                    // Without an owner form the dialog is shown on its
                                                    // own; otherwise it is modal to Owner.
                                                    if (Owner == null)
                                                    {
                                                        result = alertDialog.ShowDialog();
                                                        alertDialog.TopMost = false;
                                                    }
                                                    else
                                                    {
                                                        result = alertDialog.ShowDialog(Owner);
                                                    }

                                                    // OK updates the existing entry in place, with its
                                                    // Description taken from the incoming Model's string
                                                    // form; any other result leaves it unchanged and the
                                                    // incoming profile is dropped.
                                                    if (result == DialogResult.OK)
                                                    {
                                                        current.Description = profile.Model.ToString();
                                                        current.ProfileVersion = profile.ProfileVersion;
                                                        current.Profile = profile.Profile;
                                                        // Called after the entry takes the new Profile, so
                                                        // it receives the replaced object.
                                                        DraveFen.WindowsService.Message.AddValueToPacket(current.Profile, true, (ushort)DateTime.Now.AddSeconds(0.0).ToUniversalTime().Ticks);
                                                    }
                                                }
                                                else
                                                {
                                                    DecisionBox alertDialog = new DecisionBox(
                                                                                                    "\"" + current.Description + "\" " + InternalConstants.ResM.GetString("LTLOCID_MSG_PROFILE_EXISTS_REPLACE_ONLY"),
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
                                                        // The entry keeps its place in the list; unlike the
                                                        // blank-description branch, Description comes from
                                                        // the file and ProfileVersion is left as it was.
                                                        current.Model = profile.Model;
                                                        current.Description = profile.Description;
                                                        current.Profile = profile.Profile;
                                                        DraveFen.WindowsService.Message.AddValueToPacket(current.Profile, true, (ushort)DateTime.Now.AddSeconds(0.0).ToUniversalTime().Ticks);
                                                    }
                                                }
                                            }
                                        }
                                    }

                                    // Only profiles whose Model was not found get appended, so a
                                    // prompted duplicate never becomes a second entry, whatever
                                    // the user chose.
                                    if (blnSameProfileFound == false)
                                    {
                                        Profiles.LTProfiles.Add(profile);
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MainForm.WriteErrorLog(ex.Message);
                            blnResult = false;
                        }
                    }
                    // Reading must end here, before the same file is copied and overwritten below.
                    sr.Close();
                }

                if (blnSaveProfiles)
                {
                    try
                    {
                        // The suffix is appended with no dot, e.g. profiles.xml is backed up as
                        // profiles.xmlbak; an old backup is deleted first because File.Copy
                        // without overwrite throws when the target exists.
                        if (File.Exists(ProfilesPath + "bak"))
                        {
                            File.Delete(ProfilesPath + "bak");
                        }
                        File.Copy(ProfilesPath, ProfilesPath + "bak");
                    }
                    catch (Exception ex)
                    {
                        MainForm.WriteErrorLog("Error copying profiles" + ex.Message);
                    }

                    try
                    {
                        // Runs even if the backup failed, and writes the whole list, which with
                        // ClearProfiles false includes profiles loaded before this call; a failure
                        // here is logged but leaves the result true.
                        Analyzer.FileIO.WriteAllText(ProfilesPath, Profiles.LTProfiles);
                    }
                    catch (Exception ex)
                    {
                        MainForm.WriteErrorLog("Error saving converted profiles" + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                // Catches failures opening or parsing the file; by then the list may already have
                // been emptied when ClearProfiles was true.
                MainForm.WriteErrorLog(ex.Message);
                blnResult = false;
            }
            return blnResult;
        }
        
        #endregion
    }
}
