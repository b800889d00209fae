/*
 * Converts between several forms of a supported device: an integer index, a MODEL value, the
 * device-type byte held in a ProductInfo, a display string and a BaseModels integer. GetModel(int)
 * and GetProfile share one index numbering. An index therefore picks a model, and GetProfile
 * writes a matching device ID into a profile, which GetModel(ProductInfo) then classifies.
 * GetModelString supplies the localized names that LoadDropDown places in a Telerik drop-down, and
 * SetModel turns a MODEL into its BaseModels value. CopyMultiSensorAlarms is a separate step that
 * pulls alarm control and delay settings from one sensor into the top-level arrays of a profile;
 * no member keeps state of its own.
 */
using System;
using System.Linq;
using System.Text;
using DraveFen.CustomControls;
using System.Data;
using Telerik.WinControls.UI;
using DraveFen.SDK.DraveFenIO;

#pragma warning disable CS0642
#pragma warning disable CS8625

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Flexible Base Setup API
    /// </summary>
    internal sealed class BaseProfiles
    {
        /// <summary>
        /// GetModel via Index (2.0.23.4)
        /// </summary>
        internal static MODEL GetModel(int Index)
        {
            // Indices 1 and 2 have no case, nor do negative values or values above 24, so all of
            // those fall through to UNSUPPORTED. GetProfile uses this same numbering; for example,
            // 9 gives LTHP here and writes LTS.LTHP there.
            switch (Index)
            {
                case 0: return MODEL.LTI;
                case 3: return MODEL.LTAEV20;
                case 4: return MODEL.LTEV20;
                case 5: return MODEL.LTIEV20;
                case 6: return MODEL.LTBI;
                case 7: return MODEL.LTBIV20;
                case 8: return MODEL.LTEH;
                case 9: return MODEL.LTHP;
                case 10: return MODEL.LTHP_Plus;
                case 11: return MODEL.LTU1;
                case 12: return MODEL.LT500P;
                case 13: return MODEL.LTDA;
                case 14: return MODEL.LTDP;
                case 15: return MODEL.LTDAV20;
                case 16: return MODEL.LTDT;
                case 17: return MODEL.LTDTV20;
                case 18: return MODEL.LT8000;
                case 19: return MODEL.LT8500;
                case 20: return MODEL.LTRH;
                case 21: return MODEL.LTRHD;
                case 22: return MODEL.LT5000;
                case 23: return MODEL.LT8005;
                case 24: return MODEL.LT8500P;
            }

            // Reached for any index without a case. No index yields LTI_Plus, LTA_2 or LTAN; those
            // models come only from GetModel(ProductInfo).
            return MODEL.UNSUPPORTED;
        }

        /// <summary>
        /// GetModel via device Info
        /// </summary>
        internal static MODEL GetModel(ProductInfo Info)
        {
            // Each test casts both the device type and the enum member to byte, so members of LTS,
            // LTW and LTA1N are compared purely by numeric value. The tests run top to bottom and
            // the first match returns, so if members of different enums share a byte value, the
            // earlier test decides the model.
            if ((byte)Info.DeviceType == (byte)LTS.LTEV20 || (byte)Info.DeviceType == (byte)LTS.LTEV20_Plus)
            {
                return MODEL.LTEV20;
            }

            // LTAEV20 is identified from LTW members, while the LTEV20 test above uses LTS
            // members; in both, the plain and _Plus variants collapse to one model.
            if ((byte)Info.DeviceType == (byte)LTW.LTAEV20 || (byte)Info.DeviceType == (byte)LTW.LTAEV20_Plus)
            {
                return MODEL.LTAEV20;
            }

            if ((byte)Info.DeviceType == (byte)LTS.LTIEV20)
            {
                return MODEL.LTIEV20;
            }

            if ((byte)Info.DeviceType == (byte)LTS.LTI)
            {
                return MODEL.LTI;
            }

            if ((byte)Info.DeviceType == (byte)LTS.LTI_Plus)
            {
                return MODEL.LTI_Plus;
            }

            if ((byte)Info.DeviceType == (byte)LTS.LTH)
            {
                return MODEL.LTEH;
            }

            if ((byte)Info.DeviceType == (byte)LTS.LTHP)
            {
                return MODEL.LTHP;
            }

            if ((byte)Info.DeviceType == (byte)LTS.LTHP_Plus)
            {
                return MODEL.LTHP_Plus;
            }

            // Three LTW device types all map to LTBI; GetProfile's index 6 writes LTW.LTIW, one of
            // these three.
            if ((byte)Info.DeviceType == (byte)LTW.W | (byte)Info.DeviceType == (byte)LTW.LTIW | (byte)Info.DeviceType == (byte)LTW.DO)
            {
                return MODEL.LTBI;
            }

            if ((byte)Info.DeviceType == (byte)LTW.LTBIV20 || (byte)Info.DeviceType == (byte)LTW.LTBIV20_Plus)
            {
                return MODEL.LTBIV20;
            }

            // Five LTW variants map to LTA_2, which GetModel(int) never returns, so such a device
            // is recognized here but has no index of its own.
            if ((byte)Info.DeviceType == (byte)LTW.LTA_1 || (byte)Info.DeviceType == (byte)LTW.LTA_2 || (byte)Info.DeviceType == (byte)LTW.LTA_2H || (byte)Info.DeviceType == (byte)LTW.LTA_8D || (byte)Info.DeviceType == (byte)LTW.LTW_FMA)
            {
                return MODEL.LTA_2;
            }

            // The four LTDA variants are tested one after another but all give LTDA; GetProfile's
            // index 13 writes only LTDA_1.
            if ((byte)Info.DeviceType == (byte)LTS.LTDA_1)
            {
                return MODEL.LTDA;
            }
            if ((byte)Info.DeviceType == (byte)LTS.LTDA_2)
            {
                return MODEL.LTDA;
            }
            if ((byte)Info.DeviceType == (byte)LTS.LTDA_2H)
            {
                return MODEL.LTDA;
            }
            if ((byte)Info.DeviceType == (byte)LTS.LTDA_8D)
            {
                return MODEL.LTDA;
            }
            if ((byte)Info.DeviceType == (byte)LTS.LTDP)
            {
                return MODEL.LTDP;
            }

            // LTW_FMAV20 is taken from the LTS enum here and reports as LTDAV20, the same as
            // LTDAV20 itself.
            if ((byte)Info.DeviceType == (byte)LTS.LTDAV20 || (byte)Info.DeviceType == (byte)LTS.LTW_FMAV20)
            {
                return MODEL.LTDAV20;
            }

            // Mixes one LTS member with three LTW members, and all four report as LTDT.
            if ((byte)Info.DeviceType == (byte)LTS.LTDT || (byte)Info.DeviceType == (byte)LTW.LTIW_2H || (byte)Info.DeviceType == (byte)LTW.LTIW_8D || (byte)Info.DeviceType == (byte)LTW.LTIW_FMA)
            {
                return MODEL.LTDT;
            }

            if ((byte)Info.DeviceType == (byte)LTS.LTDTV20)
            {
                return MODEL.LTDTV20;
            }

            // Any of five LTA1N variants reports as LTAN, which LoadDropDown lists but for which
            // GetModel(int) and GetProfile have no index.
            if ((byte)Info.DeviceType == (byte)LTA1N.LTA_1N || (byte)Info.DeviceType == (byte)LTA1N.LTA_2N || (byte)Info.DeviceType == (byte)LTA1N.LTA_2LN || (byte)Info.DeviceType == (byte)LTA1N.LTA_2HN || (byte)Info.DeviceType == (byte)LTA1N.LTA_8DN)
            {
                return MODEL.LTAN;
            }

            if ((byte)Info.DeviceType == (byte)LTS.LTP_8000 || (byte)Info.DeviceType == (byte)LTS.LTP_8000P)
            {
                return MODEL.LT8000;
            }

            if ((byte)Info.DeviceType == (byte)LTA1N.LT8500)
            {
                return MODEL.LT8500;
            }

            // This test and the next give LTRH and LTRHD, the models GetModel(int) returns for
            // indices 20 and 21.
            if ((byte)Info.DeviceType == (byte)LTA1N.LTA_2LLTH)
            {
                return MODEL.LTRH;
            }

            if ((byte)Info.DeviceType == (byte)LTA1N.LTA_2LDLTH)
            {
                return MODEL.LTRHD;
            }

            if ((byte)Info.DeviceType == (byte)LTA1N.LT500P)
            {
                return MODEL.LT500P;
            }

            if ((byte)Info.DeviceType == (byte)LTA1N.LTU1)
            {
                return MODEL.LTU1;
            }

            if ((byte)Info.DeviceType == (byte)LTA1N.LT8005)
            {
                return MODEL.LT8005;
            }

            if ((byte)Info.DeviceType == (byte)LTA1N.LT8500P)
            {
                return MODEL.LT8500P;
            }

            if ((byte)Info.DeviceType == (byte)LTA1N.LT5000)
            {
                return MODEL.LT5000;
            }

            // Any device type not matched above ends here; SetModel, given this value, falls
            // through to BaseModels.UNSUPPORTED.
            return MODEL.UNSUPPORTED;
        }

        /// <summary>
        /// GetModel String
        /// </summary>
        internal static string GetModelString(MODEL Type)
        {
            // Most cases look up a message ID through ResourcesApp, so the returned text follows
            // the language resources in effect when the call is made.
            switch (Type)
            {
                case MODEL.LTI: { return ResourcesApp.GetString(Languages.MsgID._LTI); }
                case MODEL.LTI_Plus: { return ResourcesApp.GetString(Languages.MsgID._LTI_Single_Use); }
                case MODEL.LTAEV20: { return ResourcesApp.GetString(Languages.MsgID._LTAEV20); }
                case MODEL.LTIEV20: { return ResourcesApp.GetString(Languages.MsgID._LTIEV20); }
                // LTEH and LTHP share the _LTH message, so their drop-down entries show identical
                // text.
                case MODEL.LTEH: { return ResourcesApp.GetString(Languages.MsgID._LTH); }
                case MODEL.LTHP: { return ResourcesApp.GetString(Languages.MsgID._LTH); }
                case MODEL.LTHP_Plus: { return ResourcesApp.GetString(Languages.MsgID._LTHD); }
                case MODEL.LTU1: { return ResourcesApp.GetString(Languages.MsgID._LTID); }
                case MODEL.LTBI: { return ResourcesApp.GetString(Languages.MsgID._LTIW); }
                case MODEL.LTBIV20: { return ResourcesApp.GetString(Languages.MsgID._LTIWEV20); }
                case MODEL.LTEV20: { return ResourcesApp.GetString(Languages.MsgID._LTEEV20); }
                case MODEL.LTDA: { return ResourcesApp.GetString(Languages.MsgID._LTDA_0); }
                case MODEL.LTDP: { return ResourcesApp.GetString(Languages.MsgID._LTDA_1); }
                case MODEL.LTDAV20: { return ResourcesApp.GetString(Languages.MsgID._LTDAEV20); }
                case MODEL.LTDT: { return ResourcesApp.GetString(Languages.MsgID._LTDT_0); }
                case MODEL.LTDTV20: { return ResourcesApp.GetString(Languages.MsgID._LTDTEV20); }
                case MODEL.LT8000: { return ResourcesApp.GetString(Languages.MsgID._LTP8000); }
                // A fixed literal rather than a resource lookup, so this name is the same in every
                // language.
                case MODEL.LT8500: { return "UTR5050+"; }
                case MODEL.LTRH: { return ResourcesApp.GetString(Languages.MsgID._LTRH); }
                case MODEL.LTRHD: { return ResourcesApp.GetString(Languages.MsgID._LTRHD); }
                case MODEL.LT500P: { return ResourcesApp.GetString(Languages.MsgID._LTP500P); }
                case MODEL.LT5000:
                    {
                        // Branding is compared as an int against the UTR1 member. Only that
                        // branding gets the alternate name; every other branding gets the default.
                        if ((int)InternalConstants.Branding == (int)InternalConstants.BrandingList.UTR1)
                        {
                            return ResourcesApp.GetString(Languages.MsgID._UTR1_Icon);
                        }
                        else
                        {
                            return ResourcesApp.GetString(Languages.MsgID._LT5000);
                        }

                    }
                case MODEL.LT8005:
                    {
                        if ((int)InternalConstants.Branding == (int)InternalConstants.BrandingList.UTR1)
                        {
                            return ResourcesApp.GetString(Languages.MsgID._UTR1B_Single_Use);
                        }
                        else
                        {
                            // Outside UTR1 branding, LT8005 reuses the _LT5000 message, so it
                            // shows the same text as LT5000.
                            return ResourcesApp.GetString(Languages.MsgID._LT5000);
                        }

                    }
                case MODEL.LT8500P:
                    {
                        if ((int)InternalConstants.Branding == (int)InternalConstants.BrandingList.UTR1)
                        {
                            // Same branding split as the two cases above, with LT8500P getting its
                            // own default message.
                            return ResourcesApp.GetString(Languages.MsgID._UTR1_Plus);
                        }
                        else
                        {
                            return ResourcesApp.GetString(Languages.MsgID._LT8500P);
                        }

                    }
                case MODEL.LTAN: { return ResourcesApp.GetString(Languages.MsgID._A15N); }
            }

            // Reached by UNSUPPORTED, LTA_2 and any other MODEL without a case.
            return ResourcesApp.GetString(Languages.MsgID._Unknown_Device); //UNKNOWN
        }

        /// <summary>
        /// BaseProfile API (Skips SN,Name,Desc)
        /// </summary>
        internal static void GetProfile(int Type, ref ProductInfo Profile)
        {
            // Type uses the GetModel(int) numbering. Each branch writes one device ID into Profile
            // by reference and returns. Types 1 and 2, negative values and values above 24 match
            // nothing and leave Profile unchanged.
            if (Type == 0)//LTI/LTE
            {
                // Only this branch also sets the active DraveFen name. The other types set only the
                // device ID.
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTI);
                DraveFenQueries.SetActiveDraveFenName(Profile, (uint)LTDraveFenType.LTI);
                return;
            }
            else if (Type == 3)//LTAE
            {
                // Writes the LTW member, which GetModel(ProductInfo) reads back as LTAEV20, the
                // same model GetModel(3) returns.
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTW.LTAEV20);
                return;
            }
            else if (Type == 4)//LTEV20
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTEV20);
                return;
            }
            else if (Type == 5)//LTIEV20
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTIEV20);
                return;
            }
            else if (Type == 6)//LTB
            {
                // Writes LTW.LTIW, which the reverse mapping groups under LTBI together with W and
                // DO.
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTW.LTIW);
                return;
            }
            else if (Type == 7)//LTBEV20
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTW.LTBIV20);
                return;
            }
            else if (Type == 8)//LTEH
            {
                // Writes LTS.LTH; the reverse mapping turns it into LTEH, matching GetModel(8).
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTH);
                return;
            }
            else if (Type == 9)//LT MAT
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTHP);
                return;
            }
            else if (Type == 10)//LT PLUS
            {
                // GetModel(ProductInfo) maps the device ID written here back to LTHP_Plus.
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTHP_Plus);
                return;
            }
            else if (Type == 11)//LTExplorerD (A.15 THERMO REPURPOSED)
            {
                // Index 11 writes an LTA1N member, so this device-type byte comes from the third
                // enum rather than from LTS or LTW.
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTA1N.LTU1);
                return;
            }
            else if (Type == 12)//LTP500P
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTA1N.LT500P);
                return;
            }
            else if (Type == 13)//LTDA
            {
                // Of the four LTDA variants that GetModel(ProductInfo) accepts, only LTDA_1 is
                // written.
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTDA_1);
                return;
            }
            else if (Type == 14)//LTDP
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTDP);
                return;
            }
            else if (Type == 15)//LTDAEV2.0
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTDAV20);
                return;
            }
            else if (Type == 16)//LTDT
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTDT);
                return;
            }
            else if (Type == 17)//LTDTEV20
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTS.LTDTV20);
                return;
            }
            else if (Type == 18)//LT8000
            {
                // The device ID for index 18 comes from LTA1N; the remaining branches also draw on
                // that enum.
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTA1N.LT8000);
                return;
            }
            else if (Type == 19)//LT8500
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTA1N.LT8500);
                return;
            }
            else if (Type == 20)//LTRH
            {
                // Index 20 writes LTA1N.LTA_2LLTH, which the reverse mapping reports as LTRH.
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTA1N.LTA_2LLTH);
                return;
            }
            else if (Type == 21)//LTRHD
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTA1N.LTA_2LDLTH);
                return;
            }
            else if (Type == 22)//LT 5000
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTA1N.LT5000);
                return;
            }
            else if (Type == 23)//LT 8005
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTA1N.LT8005);
                return;
            }
            else if (Type == 24)//LT 8500P
            {
                DraveFenCoreHelper2.ActiveDeviceID(ref Profile, LTA1N.LT8500P);
                return;
            }
        }

        /// <summary>
        /// Copies * Alarms from Sensor 3 if MSE2.0 (2.0.27.5)
        /// </summary>
        internal static void CopyMultiSensorAlarms(ref ProductInfo DraveFenInfo)
        {
            // The try covers the whole copy. Any exception, such as a missing Sensors array or an
            // index past an array's end, is swallowed, and slots copied before it stay copied.
            try
            {
                // Only profiles whose device ID passes IsMSE2_0 are touched; any other profile is
                // left as it was.
                if (true == DraveFenQueries.IsMSE2_0(DraveFenQueries.DeviceID(DraveFenInfo)))
                {
                    // Sensors is indexed from zero, so index 2 is the third sensor and index 1 the
                    // second; ALT mode switches the source to the second sensor.
                    short SID = 2; //S3
                    if (DraveFenQueries.GetMulitSensorTypeN(DraveFenInfo) == (int)MSE2_MODE.ALT)
                    {
                        SID = 1; //S2
                    }

                    //Copy Alarm Control and Delays only
                    for (short SN = InternalConstants.L1_THP_AL_0; SN < (InternalConstants.L1_THP_AL_0 + InternalConstants.L1_H_AL_0 + 1); SN += 1)
                    {
                        // The loop runs from L1_THP_AL_0 through L1_THP_AL_0 + L1_H_AL_0
                        // inclusive, which is L1_H_AL_0 + 1 slots. Each slot index is copied from
                        // the source sensor into the same slot of the profile's own AlertControl
                        // and AlertDelay arrays.
                        DraveFenInfo.AlertControl[SN] = DraveFenInfo.Sensors[(int)SID].AlertControl[SN];
                        DraveFenInfo.AlertDelay[SN] = DraveFenInfo.Sensors[(int)SID].AlertDelay[SN];
                        // retain existing thresholds
                    }
                }
            }
            catch { } //dont always have Sensors array set?
        }

        /// <summary>
        /// Set Product Profile
        /// </summary>
        internal static int SetModel(MODEL Type)
        {
            // Each test is an equality on a distinct MODEL member, so the order of the branches
            // does not change the result.
            if (Type == MODEL.LTAN)
            {
                return BaseModels.TUOA15N;
            }
            else if (Type == MODEL.LT8005)
            {
                return BaseModels.UTR1B_SINGLE_USE;
            }
            else if (Type == MODEL.LT8000)
            {
                return BaseModels.UTR2020;
            }
            else if (Type == MODEL.LT8500)
            {
                // LT8000, LT8500 and this chain of LTA1N-based models each map to their own
                // BaseModels value.
                return BaseModels.UTR5050_PLUS;
            }
            else if (Type == MODEL.LT500P)
            {
                return BaseModels.UTR500P;
            }
            else if (Type == MODEL.LT5000)
            {
                return BaseModels.UTR1;
            }
            else if (Type == MODEL.LT8500P)
            {
                return BaseModels.UTR1_PLUS;
            }
            else if (Type == MODEL.LTA_2)
            {
                // LTA_2 has a BaseModels value even though it only arises from
                // GetModel(ProductInfo).
                return BaseModels.TUOA2;
            }
            else if (Type == MODEL.LTAEV20)
            {
                return BaseModels.LTAEV20;
            }
            else if (Type == MODEL.LTBI)
            {
                // LTBI, reached from three LTW device types, maps to a single BaseModels value.
                return BaseModels.LTICORE_ANALYZER;
            }
            else if (Type == MODEL.LTBIV20)
            {
                return BaseModels.LTICOREEV20_ANALYZER;
            }
            else if (Type == MODEL.LTDA)
            {
                return BaseModels.LTDA;
            }
            else if (Type == MODEL.LTDAV20)
            {
                return BaseModels.LTDAEV20;
            }
            else if (Type == MODEL.LTDP)
            {
                return BaseModels.LTDA_PLANE;
            }
            else if (Type == MODEL.LTDT)
            {
                return BaseModels.LTDT;
            }
            else if (Type == MODEL.LTDTV20)
            {
                return BaseModels.LTDTEV20;
            }
            else if (Type == MODEL.LTEH)
            {
                return BaseModels.LTEH;
            }
            else if (Type == MODEL.LTEV20)
            {
                return BaseModels.LTEV20;
            }
            else if (Type == MODEL.LTHP)
            {
                return BaseModels.LTH;
            }
            else if (Type == MODEL.LTHP_Plus)
            {
                return BaseModels.LTHD;
            }
            else if (Type == MODEL.LTI)
            {
                return BaseModels.LTI;
            }
            else if (Type == MODEL.LTI_Plus)
            {
                return BaseModels.LTI_Plus;
            }
            else if (Type == MODEL.LTIEV20)
            {
                return BaseModels.LTIEV20;
            }
            else if (Type == MODEL.LTRH)
            {
                return BaseModels.LTRH;
            }
            else if (Type == MODEL.LTRHD)
            {
                return BaseModels.LTRHD;
            }
            else if (Type == MODEL.LTU1)
            {
                return BaseModels.LTU1;
            }

            // UNSUPPORTED and any MODEL without a branch land here.
            return BaseModels.UNSUPPORTED;
        }

        /// <summary>
        /// Load Device list via drop down.
        /// </summary>
        internal static void LoadDropDown(ref RadDropDownList ModelList)
        {
            // Clearing first means repeated calls rebuild the list instead of appending a second
            // set of entries.
            ModelList.Items.Clear();
            RadListDataItem LTI = new RadListDataItem();
            RadListDataItem LTIEV20 = new RadListDataItem();
            RadListDataItem LTEH = new RadListDataItem();
            RadListDataItem LTHP = new RadListDataItem();
            RadListDataItem LTHP_Plus = new RadListDataItem();
            RadListDataItem LTU1 = new RadListDataItem();
            RadListDataItem LTDA = new RadListDataItem();
            RadListDataItem LTDP = new RadListDataItem();
            RadListDataItem LTDAEV20 = new RadListDataItem();
            RadListDataItem LTDT = new RadListDataItem();
            RadListDataItem LTDTEV20 = new RadListDataItem();
            RadListDataItem LT8000 = new RadListDataItem();
            RadListDataItem LT8500 = new RadListDataItem();
            RadListDataItem LTAN = new RadListDataItem();
            RadListDataItem LT500P = new RadListDataItem();
            RadListDataItem LT5000 = new RadListDataItem();
            RadListDataItem LT8005 = new RadListDataItem();
            RadListDataItem LT8500P = new RadListDataItem();

            // Each label comes from GetModelString, so the labels reflect the language and
            // branding in effect at the time of the call.
            LTI.Text = GetModelString(MODEL.LTI);
            LTIEV20.Text = GetModelString(MODEL.LTIEV20);
            LTEH.Text = GetModelString(MODEL.LTEH);
            LTHP.Text = GetModelString(MODEL.LTHP);
            LTHP_Plus.Text = GetModelString(MODEL.LTHP_Plus);
            LTU1.Text = GetModelString(MODEL.LTU1);
            LT500P.Text = GetModelString(MODEL.LT500P);
            LTDA.Text = GetModelString(MODEL.LTDA);
            LTDP.Text = GetModelString(MODEL.LTDP);
            LTDAEV20.Text = GetModelString(MODEL.LTDAV20);
            LTDT.Text = GetModelString(MODEL.LTDT);
            LTDTEV20.Text = GetModelString(MODEL.LTDTV20);
            LT8000.Text = GetModelString(MODEL.LT8000);
            LT8500.Text = GetModelString(MODEL.LT8500);
            LTAN.Text = GetModelString(MODEL.LTAN);
            LT5000.Text = GetModelString(MODEL.LT5000);
            LT8005.Text = GetModelString(MODEL.LT8005);
            LT8500P.Text = GetModelString(MODEL.LT8500P);

            // The add order, not the order of creation or labelling, sets list positions 0 to 17.
            // These positions differ from the GetModel(int) indices: LTI is 0 in both, but
            // position 1 here is LTIEV20, while GetModel(1) gives UNSUPPORTED. LTI_Plus, LTAEV20,
            // LTEV20, LTBI, LTBIV20, LTA_2, LTRH and LTRHD get no entry.
            ModelList.Items.Add(LTI);
            ModelList.Items.Add(LTIEV20);
            ModelList.Items.Add(LTEH);
            ModelList.Items.Add(LTHP);
            ModelList.Items.Add(LTHP_Plus);
            ModelList.Items.Add(LTU1);
            ModelList.Items.Add(LTDA);
            ModelList.Items.Add(LTDP);
            ModelList.Items.Add(LTDAEV20);
            ModelList.Items.Add(LTDT);
            ModelList.Items.Add(LTDTEV20);
            ModelList.Items.Add(LT8000);
            ModelList.Items.Add(LT8500);
            ModelList.Items.Add(LTAN);
            ModelList.Items.Add(LT500P);
            ModelList.Items.Add(LT5000);
            ModelList.Items.Add(LT8005);
            ModelList.Items.Add(LT8500P);

            // Eighteen items are always added above, so this test is always true and position 3,
            // the LTHP entry, is selected.
            if (ModelList.Items.Count() > 3)//2.0.23.38
            {
                ModelList.SelectedIndex = 3;
            }
            else
            {
                ModelList.SelectedIndex = (int)ModelList.Items.Count();
            }
        }
    }
}
