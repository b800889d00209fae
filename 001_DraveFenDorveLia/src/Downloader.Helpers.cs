using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DraveFen.SDK.DraveFenIO;
using DraveFenIO = DraveFen.SDK.DraveFenIO.DraveFenIO;

namespace DraveFen.DorveLia
{
    // Helpers the downloader (Downloader.CheckInterface.cs) calls that no file declares (written from their callers).

    /// <summary>What a download holds for each interface (kept in the interface's InterfaceData).</summary>
    internal partial class Device
    {
        internal static List<double> AllReadings(AttachedInterface Interface) => Interface.Data.Readings;
        internal static void ReadingsAdd(AttachedInterface Interface, List<double> Readings) => Interface.Data.Readings.AddRange(Readings);
        internal static List<ushort> AllSensors(AttachedInterface Interface) => Interface.ProductInfo.Sensors?.Select(s => s.Identifier).ToList() ?? Interface.Data.Sensors;
        internal static void BackedUpAdd(AttachedInterface Interface, bool Value) => Interface.Backedup = Value;
        internal static void DisplayedAdd(AttachedInterface Interface, bool Value) => Interface.Displayed = Value;
        internal static void DownloadedAdd(AttachedInterface Interface, bool Value) => Interface.Downloaded = Value;
        internal static string AllSerialNum(AttachedInterface Interface) => Interface.SerialNumber;
        internal static string AllChartOptions(AttachedInterface Interface) => Interface.Data.ChartOptions;
        internal static string AllStatsOptions(AttachedInterface Interface) => Interface.Data.StatsOptions;
        internal static string AllReadingsDisplay(AttachedInterface Interface) => Interface.Data.ReadingsDisplay;
        internal static string AllGraphDisplay(AttachedInterface Interface) => Interface.Data.GraphDisplay;
        internal static string AllSLED(AttachedInterface Interface) => Interface.Data.SLED;
        internal static string AllRLED(AttachedInterface Interface) => Interface.Data.RLED;
        internal static int AllIndType(AttachedInterface Interface) => (int)Interface.ProductInfo.DeviceType;
        internal static DateTime AllDateTime(AttachedInterface Interface) => Interface.Data.DateTime;
        internal static string AllDateTimeFormat(AttachedInterface Interface) => Interface.Data.DateTimeFormat;
        internal static void CreateProductInfo(ref ProductInfo Info, DEVICE_TYPE Type) => Info.DeviceType = Type;
    }

    /// <summary>String, list and file helpers of the downloader (VB-style: Trim gives the length, Contains the 1-based position).</summary>
    internal static class SharedHelpers
    {
        internal static int Trim(string Text) => Text.Trim().Length;
        internal static List<string> CreateList() => new List<string>();
        internal static void Add<T>(List<T> List, T Item) => List.Add(Item);
        internal static string Concat(params object[] Parts) => string.Concat(Parts);
        internal static string Join(params string[] Parts) => string.Concat(Parts);
        internal static int Contains(string Text, string Find) => Text.IndexOf(Find, StringComparison.Ordinal) + 1;
        internal static string ReplaceString(string Text, string Find, string With) => Text.Replace(Find, With);
        internal static string Mid(string Text, int Start, int Length) => Text.Substring(Start, Math.Min(Length, Text.Length - Start));
        internal static string Left(string Text, int Length) => Text.Substring(0, Math.Min(Length, Text.Length));
        internal static bool IsNullOrEmpty(string Text) => string.IsNullOrEmpty(Text);
        internal static bool FileExists(string Path) => File.Exists(Path);
        internal static DirectoryInfo DirectoryCreateDirectory(string Path) => Directory.CreateDirectory(Path);
        internal static string AddStringQuotes(string Text) => "\"" + Text + "\"";
        internal static int TotalReadHeaders(List<string> List) => List.Count;
        internal static string ReadingListCntItem(List<string> List, int Index) => List[Index];
        internal static void ReadingListSetCntItem(List<string> List, int Index, string Value) => List[Index] = Value;
        internal static string ConvertStringToAsciiTabs(string Text) => new string(Text.Select(c => c < 128 ? c : '\t').ToArray());
        /// <summary>Removes Find from every header and joins them into one name.</summary>
        internal static string ReplaceNRemove(List<string> List, string Find, string With) => string.Join("_", List.Select(h => Find.Length == 0 ? h : h.Replace(Find, With)));
        internal static string ChangeDOPpm(string Text) => Text.Replace("mg/L", "ppm");
        internal static string ChangeDOScalePpbToPpm(string Text) => Text.Replace("ppb", "ppm");
        internal static string ChangeWaterLevel(string Text) => Text.Replace(InternalConstants.WaterLevel, InternalConstants.Stage);
        internal static string ChangeTempCentigradeDegree(string Text) => Text.Replace("Centigrade", "\u00B0C");
        internal static int LoggerGetOxygenScale(AttachedInterface Interface, short Sensor) => Interface.ProductInfo.Sensors.Count > Sensor ? (int)Interface.ProductInfo.Sensors[Sensor].MeasurementUnits : 0;
        internal static bool IsExportImportEnabled() => Properties.Settings.Default.ExportImport.Enabled;
    }

    // The downloader's calls into the SDK.
    internal static partial class DraveFenIOService
    {
        internal static ERROR_CODES Network_Get_Logger_Info(DraveFenHandle Handle, ref uint Readings, ref DATA_FLAGS Flags, ref byte NumSensors, ref bool MultiInterface)
        {
            ProductInfo info = new ProductInfo();
            // Like the SDK's other LT_ calls, no handle means no logger attached.
            ERROR_CODES result = Handle == null ? ERROR_CODES.NO_DRAVEFEN_ATTACHED : DraveFenIO.LT_GetInfo(Handle, ref info);
            AttachedInterface owner = Handle == null ? null : InterfaceController.Instance.Interfaces.Find(i => i.Handle == Handle);
            if (owner != null) owner.ProductInfo = info;
            Readings = info.NumOfReadings;
            NumSensors = (byte)info.NumSensorStructs;
            return result;
        }

        internal static ERROR_CODES Network_Flash_Interface_LED(DraveFenHandle Handle, LED_MODE Mode) => DraveFenIO.LT_SetLEDMode(Handle, Mode);
        internal static ERROR_CODES Network_End_Streaming(DraveFenHandle Handle, ref InterfaceInfo Info) => DraveFenIO.LT_GetInterface(Handle, ref Info);
        /// <summary>Downloads the logger's readings (every channel of every reading, in order).</summary>
        internal static List<double> Get_Readings_From_Interface(AttachedInterface Interface, byte NumSensors)
        {
            ProductInfo info = Interface.ProductInfo;
            ERROR_CODES result = DraveFenIO.LT_GetData(Interface.Handle, ref info);
            Interface.ProductInfo = info;
            return result != ERROR_CODES.SUCCESS || info.Readings == null ? new List<double>() : info.Readings.SelectMany(r => r.Reading).ToList();
        }
        internal static int Get_Interface_Type(InterfaceInfo Info) => (int)Info.DeviceType;
        internal static int Get_Extra_Flags(AttachedInterface Interface) => (int)Interface.ProductInfo.ExtraFlags;
        internal static int Get_Multi_Interface_State(AttachedInterface Interface) => Interface.ProductInfo.NumSensorStructs > 1 ? 1 : 0;
        internal static ushort Get_Select_Bits_From_Packed(ushort Packed) => (ushort)(Packed >> 8);
        internal static string Get_Logger_Type(string Serial) => InterfaceController.Instance.Interfaces.Exists(i => i.SerialNumber == Serial && i.Port.PortType == COMMPORT_TYPE.USB) ? "USB" : "";
        internal static string Get_Unit_Description(AttachedInterface Interface, List<ushort> Sensors, short Index) => Interface.SerialNumber + "_" + (Index + 1);
        internal static string Get_Sensor_Type_String(AttachedInterface Interface, int Sensor) => Interface.ProductInfo.Sensors.Count > Sensor ? Interface.ProductInfo.Sensors[Sensor].DeviceType.ToString() : "";
        internal static string Get_Sensor_Id_String(AttachedInterface Interface, int Sensor) => (Sensor + 1).ToString();
        internal static string Get_Units_String(AttachedInterface Interface, DATA_FLAGS Flags, byte Sensor) => Get_Sensor_Type_String(Interface, Sensor);
        internal static bool Has_Device_Flag(DATA_FLAGS Flags, DEVICE_FLAGS Flag) => ((int)Flags & (int)Flag) != 0;
        internal static string Get_Date_Time_String(DATA_FLAGS Flags, int Offset, bool Folder) => DT_Time_String(DateTime.Now.AddSeconds(Offset)) + (Folder ? "" : "_");
        internal static string Get_Date_Time_String(AttachedInterface Interface, DATA_FLAGS Flags, int Offset, bool Folder) => Get_Date_Time_String(Flags, Offset, Folder);
        internal static string DT_Time_String(DateTime Time) => Time.ToString("yyyyMMdd_HHmmss");
        internal static string GetNameFromSerialNum(string Serial) => InterfaceController.Instance.Interfaces.Find(i => i.SerialNumber == Serial)?.Name ?? Serial;
        internal static string GetNameFromSerialNum(InterfaceInfo Info) => GetNameFromSerialNum(Info.SerialNumber);
    }
}

namespace DraveFen.DorveLia
{
    internal sealed partial class Downloader
    {
        const int INTERFACE_LTI_V20 = (int)INTERFACE_TYPE.LTIHID, INTERFACE_LTI_USB22 = (int)INTERFACE_TYPE.USB, INTERFACE_LTI_SU22 = (int)INTERFACE_TYPE.SERIALRS232;
        const string DissoOxySt = "DO mg/L", DissoOxynSt = "DO %Sat", DissoStd = "mg/L", DissoPStd = "%Sat";
        System.Windows.Forms.DialogResult DownloadAction;
        /// <summary>True while a question to the user is open.</summary>
        internal bool IsBusy;

        internal void SetStatusTextThreadSafe(string Text)
        {
            if (InvokeRequired) BeginInvoke(new Action(() => this.Text = Text));
            else this.Text = Text;
        }

        internal void SetInterfaceType(AttachedInterface Interface, InterfaceInfo Info) => Interface.Interface = Info;
        internal void SetInterfaceType(AttachedInterface Interface, string Type) => Interface.Header = Type;
        static int GetInterfaceType(InterfaceInfo Info) => (int)Info.DeviceType;
    }
}

namespace DraveFen.DorveLia
{
    internal delegate void CloseFormDelegate();

    internal sealed partial class Downloader
    {
        const int RES_NONE = 0;
        /// <summary>Only the latest readings are taken; the logger is left as it is.</summary>
        bool ActualOnly;
        readonly System.Windows.Forms.Timer CloseTimer = new System.Windows.Forms.Timer();
        /// <summary>PDF files made from the download.</summary>
        readonly List<string> PDFList = new List<string>();

        void CallBeginInvoke(Delegate Method) => BeginInvoke(Method);

        /// <summary>Asks whether to stop a streaming interface and download it.</summary>
        void CheckInterface_AskDownload()
        {
            IsBusy = true;
            DownloadAction = ShowDownloadStop();
            IsBusy = false;
        }

        /// <summary>The time the download takes: readings x sensors at the interface's rate.</summary>
        static string ConvertSecsToDateTimeString(uint Readings, byte Sensors, int InterfaceType) =>
            TimeSpan.FromSeconds(Readings * Math.Max((int)Sensors, 1) / (InterfaceType == INTERFACE_LTI_USB22 ? 200.0 : 100.0)).ToString(@"hh\:mm\:ss");

        static string DateTimeToTKDTString(DateTime Time) => Time.ToString("G", InternalConstants.Culture);

        static string SaveTypeSaveFilePath(SAVE_TYPE Type) => Type == SAVE_TYPE.ST_XML ? InternalConstants.ExceXml : InternalConstants.ExceCsv;

        /// <summary>Heading line of one sensor's variables in the exported file.</summary>
        static string GettingVariable(AttachedInterface Interface, short Sensor) =>
            SharedHelpers.AddStringQuotes(DraveFenIOService.Get_Sensor_Id_String(Interface, Sensor)) + "," + SharedHelpers.AddStringQuotes(DraveFenIOService.Get_Sensor_Type_String(Interface, Sensor));

        void EndTypeGettingVar(short Sensor) => SetStatusTextThreadSafe(" ");

        /// <summary>Shows the downloaded documents in the main window.</summary>
        void ApplyPresentationChanges() => MainForm.MainFormInstance?.Refresh();

        /// <summary>The download window has no designer layout: it holds its components only.</summary>
        internal void InitializeComponent() => components = new System.ComponentModel.Container();
    }

    /// <summary>Asks for a logger's download password.</summary>
    internal static class InputPassword
    {
        internal static DialogResult ShowDialog(string Serial, Form Owner, bool ShowHint, bool ReadOnly)
        {
            ProductInfo info = BaseForm.loggers?.Find(l => l.ProductInfo.SerialNumber == Serial)?.ProductInfo ?? new ProductInfo { SerialNumber = Serial };
            using (Password dialog = new Password(info, Owner as BaseForm, ShowHint, ReadOnly)) return dialog.ShowDialog(Owner);
        }
    }

    public partial class MainForm
    {
        // What an automatic download saves (the user's settings).
        internal static SAVE_TYPE SaveType => UserProfile.Instance.FileSaveType;
        internal static bool DocumentsToPDFOnDownload => UserProfile.Instance.FileSaveType.HasFlag(SAVE_TYPE.SAVE_TYPE_JUST_AS_IMAGE);
        internal static bool BitStatRestSettingsToDraveFenDocuments => true;

        /// <summary>Shows the user why the download stopped (the SDK's result).</summary>
        internal static void DisplayUpdateFirmwareLTI(Downloader Owner, ERROR_CODES Result, ref InterfaceInfo Info) => Owner.DisplayError(Result, ref Info);
    }

    // The downloader's file writing (the SDK saves the logger's data file).
    internal static partial class DraveFenIOService
    {
        internal static ERROR_CODES SaveFile(string FileName, DraveFenHandle Handle, ref List<double> Readings, string ChartOptions, string StatsOptions, string ReadingsDisplay, string GraphDisplay, bool Settings) =>
            DraveFenIO.LT_SaveData(Handle, FileName);
        internal static ERROR_CODES SaveFile(string FileName, string RLED, string SLED, DraveFenHandle Handle, ref List<double> Readings, string ChartOptions, string StatsOptions, string ReadingsDisplay, string GraphDisplay, bool Settings) =>
            DraveFenIO.LT_SaveData(Handle, FileName);
        internal static ERROR_CODES SaveLayout(DraveFenHandle Handle, ref List<double> Readings, string ChartOptions, string StatsOptions, string ReadingsDisplay, string GraphDisplay, bool Settings) =>
            DraveFenIO.LT_SaveConfigSettings(Handle, System.IO.Path.Combine(InternalConstants.DataPath, "Layout.cfg"));
    }

    // Helpers Downloader.Display.cs calls under names no other file has (written from its callers).
    internal static class string_functions
    {
        internal static int InStr(string Text, string Find) => Microsoft.VisualBasic.Strings.InStr(Text, Find);
        internal static string Mid(string Text, int Start) => Microsoft.VisualBasic.Strings.Mid(Text, Start);
        internal static string Trim(string Text) => Microsoft.VisualBasic.Strings.Trim(Text);
        internal static string WrapText(string Text, int Width, bool KeepBreaks) => DialogBox.WrapText(Text, InternalConstants.BasicFont, Width);
        internal static string WrapText(string Text, string FontName, bool KeepBreaks) => DialogBox.WrapText(Text, FontName, InternalConstants.LineBreak);
    }

    /// <summary>The interface's COM, analysis and clock tests: nothing in this build starts them, so switching them off has nothing to stop.</summary>
    internal static class interface_device
    {
        internal static void COM_EnableTest(AttachedInterface Interface, bool Enable) { }
        internal static void Analyze_EnableTest(AttachedInterface Interface, bool Enable) { }
        internal static void RTC_EnableTest(AttachedInterface Interface, bool Enable) { }
    }

    internal static class set_buttons
    {
        internal static void ButtonsChanged(Form Window) => FormStyling.StyleForm(Window);
    }

    internal static class doc_page
    {
        internal static void setfocusedButton(Form Window, bool Focus) { if (Focus) Window.SelectNextControl(Window, true, true, true, true); }
    }

    internal static class settings_db
    {
        /// <summary>The download window runs no close timer of its own here: nothing to stop.</summary>
        internal static void StopTimer(int Delay) { }
    }

    internal sealed partial class DialogBox
    {
        /// <summary>Shows a message with an OK button.</summary>
        internal static DialogResult ShowDialog(string Message, string Title, bool SelfCenter)
        {
            using (DialogBox box = new DialogBox(Message, Title, MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error, 0, SelfCenter)) return box.ShowDialog();
        }
    }
}
