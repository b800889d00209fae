/*
 * Downloads a data-logger interface once it has been found attached, and saves what it holds to
 * disk. CheckInterface queries the logger for its reading count, flags and sensor count, retrying
 * when comms fail. When streaming is enabled it may ask the user whether to download, then ends
 * streaming and gathers the readings held for the interface in Device. Next it builds per-sensor
 * headers, a data folder and file names, and saves the document and layout through
 * DraveFenIOService. It then queues the files on MainForm's lists for PDF conversion, opening,
 * e-mail, upload or online transfer. Each failure exit clears the interface's Displayed,
 * Downloaded and Backedup flags and the shared DownLoadComplete field, then ends streaming or
 * shows the firmware-update prompt.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.IO;
using DraveFen.CustomControls;

using Telerik.WinControls;
using Telerik.WinControls.UI;

using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;
using DraveFenIO = DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    internal sealed partial class Downloader : RadForm
    {
        /// <summary>
        /// Runs on a worker thread; UI work is marshalled through SetStatusTextThreadSafe and
        /// BeginInvoke. Failure exits clear the interface's Displayed, Downloaded and Backedup
        /// flags and DownLoadComplete, and most of them end streaming. The success path leaves
        /// those flags to Device and saves the files. The method blocks for user dialogs and
        /// sleeps, so it must not be called where blocking the caller is unacceptable.
        /// </summary>
        internal void CheckInterface
		(
			AttachedInterface ActiveInterface
		)
        {
			// Filled by reference on each Network_Get_Logger_Info call; later queries overwrite
			// these values, so each later step sees the latest response.
			uint Readings = 0;
			DATA_FLAGS DataFlags = 0;
			ERROR_CODES Result;
			byte NumSensors = 0;
			bool MultiInterface = false;
            SetStatusTextThreadSafe(InternalConstants.ResM.GetString("CheckingInterface"));
			this.SetInterfaceType(ActiveInterface,ActiveInterface.Interface);

            string ActiveIfaceSerial = "";
			string strSerial = string.Empty;
			// When SharedHelpers.Trim of the name is above 6, only the first five characters go
			// into the status text; otherwise the whole name is used.
			if (SharedHelpers.Trim(ActiveInterface.Name) > 6)
			{
				strSerial = ActiveInterface.Name.Substring(0,5);
			}
			else
			{
				strSerial = ActiveInterface.Name;
			}
			
			this.SetStatusTextThreadSafe(InternalConstants.ResM.GetString("DownloadingInterface") + " " + strSerial);

			// DisplayDownload runs on a thread-pool thread at the same time as the queries below;
			// nothing here waits for it or checks its outcome.
			BackgroundWorker downloadWorker = new BackgroundWorker();
			downloadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(DisplayDownload);
			downloadWorker.RunWorkerAsync();

			//get the number of sensors
			Result = DraveFenIOService.Network_Get_Logger_Info(ActiveInterface.Handle, ref Readings, ref DataFlags, ref NumSensors, ref MultiInterface);
			
			// One retry after a one-second pause; if this second query also fails, control goes to
			// the NoComms branch at the end of the method.
			if(Result != ERROR_CODES.SUCCESS)
			{
				//get the new number of sensors as the settings might not be correct
				System.Threading.Thread.Sleep(1000);
				ActiveIfaceSerial += ActiveInterface.Name;
				Result = DraveFenIOService.Network_Get_Logger_Info(ActiveInterface.Handle, ref Readings, ref DataFlags, ref NumSensors, ref MultiInterface);
			}

			// The rest of the method runs only when the logger has answered, and so only with
			// valid Readings, DataFlags, NumSensors and MultiInterface values.
			if(Result == ERROR_CODES.SUCCESS)
			{
                // Marks the row as having answered, so the grid no longer shows it only by its
                // identifier.
                this.SetInterfaceType(ActiveInterface, InternalConstants.ResInfSensors);
                //we have comms and we have the number of sensors
                /**********************************************************************************************************
                 * we need to check if we are not dealing with a streaming interface to see if it is safe to download the *
                 * the interface, if it is streaming the user is asked if he wants to download or continue streaming the  *
                 * interface                                                                                              *
                 * *********************************************************************************************************/
                if ((DataFlags & DATA_FLAGS.DF_STREAMING_ENABLED) != 0)
                {
                    // The user is asked only for a multi-interface setup. A single-interface
                    // logger with streaming enabled goes straight on to the download.
                    if (MultiInterface)
                    {
                        // Reset before the question is posted, so that a value left over from an
                        // earlier interface cannot be read as this interface's answer.
                        DownloadAction = DialogResult.None;

						MethodInvoker DecideCallBack = new MethodInvoker(CheckInterface_AskDownload);

						// When called off the UI thread, BeginInvoke posts the question and
						// returns at once, so this thread goes on to the wait loop below. On the
						// UI thread the callback runs synchronously.
						if(this.InvokeRequired)
						{
							this.BeginInvoke(DecideCallBack);
						}
						else 
						{
							DecideCallBack();
						}

						// Blanks the status line while the question is open, then restores the
						// downloading text once the wait ends.
						this.SetStatusTextThreadSafe(" ");

						// Polls every 10 ms until IsBusy turns false, and only then reads
						// DownloadAction. The worker thread stays blocked for as long as the user
						// takes to answer.
						while(this.IsBusy)
						{
							System.Threading.Thread.Sleep(10);
						}

						this.SetStatusTextThreadSafe(InternalConstants.ResM.GetString("DownloadingInterface") + " " + strSerial);

                        // A No answer stops here without downloading. For every interface type
                        // except SU22 the LED is set green and streaming is ended first. The flags
                        // are then cleared so the interface is not treated as done.
                        if (DownloadAction == DialogResult.No)
                        {
                            if (DraveFenIOService.Get_Interface_Type(ActiveInterface.Interface) != INTERFACE_LTI_SU22)
                            {
                                ERROR_CODES LedResult = DraveFenIOService.Network_Flash_Interface_LED(ActiveInterface.Handle, LED_MODE.GREEN);
                                ERROR_CODES EndResult = DraveFenIOService.Network_End_Streaming(ActiveInterface.Handle, ref ActiveInterface.Interface);
                            }
                            ActiveInterface.Displayed = false;
                            ActiveInterface.Downloaded = false;
                            ActiveInterface.Backedup = false;
                            DownLoadComplete = false;
                            return;
                        }
                    }
                    //attach the new logger info
                    SetStatusTextThreadSafe(ConvertSecsToDateTimeString(Readings, NumSensors, GetInterfaceType(ActiveInterface.Interface)));

                    // This fresh Result is the one tested below. Any failure left unresolved by
                    // the retry makes the save path abandon the download.
                    Result = DraveFenIOService.Network_Get_Logger_Info(ActiveInterface.Handle, ref Readings, ref DataFlags, ref NumSensors, ref MultiInterface);

                    // Only a single-sensor reading from a V20 or USB22 interface gets the extra
                    // wait and retry. Other types and sensor counts keep the Result of the query
                    // above.
                    if (NumSensors == 1 && (GetInterfaceType(ActiveInterface.Interface) == INTERFACE_LTI_V20 || GetInterfaceType(ActiveInterface.Interface) == INTERFACE_LTI_USB22))
                    {
                        if (Result == ERROR_CODES.FAILURE || Result == ERROR_CODES.COMMS_ERROR)
                        {
                            //we may have the settings wrong, so do another retry with a two sensor setting
                            int WaitLoops = GetInterfaceType(ActiveInterface.Interface) == INTERFACE_LTI_USB22 ? 50 : 100;
                            // The counter starts at 2 so the body runs once. After a result in
                            // the listed set, cnt2 takes NumSensors only where that is higher, so
                            // a reported count of 0 or 1 does not set it back and the loop ends
                            // after this one wait and query, as any other result code ends it.
                            for (int cnt2 = 2; cnt2 < 3; cnt2++)
                            {
                                // The wait is made of 100 ms steps that each append " *" to the
                                // status. This gives 5 s for USB22 (50 steps) and 10 s for V20
                                // (100 steps) before the query is repeated.
                                for (int cnt = 0; cnt < WaitLoops; cnt++)
                                {
                                    this.SetStatusTextThreadSafe(" *");
                                    System.Threading.Thread.Sleep(100);
                                }

                                Result = DraveFenIOService.Network_Get_Logger_Info(ActiveInterface.Handle, ref Readings, ref DataFlags, ref NumSensors, ref MultiInterface);

                                // Other result codes leave cnt2 unchanged, and the loop then ends
                                // on its own increment.
                                if (Result == ERROR_CODES.SUCCESS || Result == ERROR_CODES.FAILURE || Result == ERROR_CODES.COMMS_ERROR)
                                {
                                    cnt2 = Math.Max(cnt2, NumSensors);
                                }
                            }
                        }
                    }

                    // DownLoadComplete is not set anywhere in this method; only when it is already
                    // true on reaching this point are files saved. Otherwise the else branch near
                    // the end ends streaming and shows the firmware prompt.
                    if (DownLoadComplete)
                    {
                        // When ActualOnly is set, the result check, the green LED and the flag
                        // reset below are all skipped, and the code goes straight to gathering
                        // readings.
                        if (!ActualOnly)
                        {
                            // A failed final query means comms are gone. The download is
                            // abandoned, the firmware-update prompt takes over and nothing is saved.
                            if (Result != ERROR_CODES.SUCCESS)
                            {
                                DownLoadComplete = false;
                                ActiveInterface.Displayed = false;
                                ActiveInterface.Downloaded = false;
                                ActiveInterface.Backedup = false;
                                //check the firmware version
                                MainForm.DisplayUpdateFirmwareLTI(this, Result, ref ActiveInterface.Interface);
                                return;    //we no longer have comms, so get out here
                            }
							// The LED is set green before the flags are cleared. Streaming itself
							// is ended further down, except for SU22.
							DraveFenIOService.Network_Flash_Interface_LED(ActiveInterface.Handle, LED_MODE.GREEN);
							ActiveInterface.Downloaded = false;
							ActiveInterface.Displayed = false;
							ActiveInterface.Backedup = false;
                        }
                        // Cleared right away so that a second pass cannot save the same download
                        // twice. Later exits clear it again without harm.
                        DownLoadComplete = false;
                        this.SetStatusTextThreadSafe(" ");

                        // Readings are fetched from the interface only when Device holds none for
                        // it, so a second pass reuses the cached list. ReadingsIn refers to that
                        // stored list and is passed by ref to SaveLayout and SaveFile.
                        if (Device.AllReadings(ActiveInterface).Count == 0)
                        {
                            Device.ReadingsAdd(ActiveInterface, DraveFenIOService.Get_Readings_From_Interface(ActiveInterface, NumSensors));
                        }
                        var ReadingsIn = Device.AllReadings(ActiveInterface);
                        short SensorNumber = 0;


                        // With readings stored, the headers are built and the files saved.
                        // Otherwise the else branch marks the interface NoData and ends streaming.
                        if (Device.AllReadings(ActiveInterface).Count > 0 || (Result == ERROR_CODES.FAILURE || Result == ERROR_CODES.COMMS_ERROR) && Result == ERROR_CODES.SUCCESS)
                        {
							if (!InternalConstants.Automation)
							{
								Device.BackedUpAdd(ActiveInterface, false);
								Device.DisplayedAdd(ActiveInterface, false);
								Device.DownloadedAdd(ActiveInterface, false);
							}

							// The password check applies only to loggers whose type string is not
							// "USB" and whose flags report extra data.
							if (DraveFenIOService.Get_Logger_Type(Device.AllSerialNum(ActiveInterface)) != "USB")
							{
								//check for password protection
								if (DraveFenIOService.Has_Device_Flag(DataFlags, DEVICE_FLAGS.DF_EXTRA_DATA_PRESENT))
								{
									this.SetStatusTextThreadSafe(InternalConstants.ResM.GetString("CheckForPassword"));

									//there is a problem if we try to get the data flags and the logger is password protected
									PasswordResult = RES_NONE;

									//present a box asking for the password
									DialogResult dRes = InputPassword.ShowDialog(Device.AllSerialNum(ActiveInterface), this, true, false);

									// PasswordResult was set to RES_NONE just before the dialog,
									// so still finding RES_NONE after it closes means no password
									// outcome was recorded. Streaming is then ended, and the form
									// closes through CloseTimer (interval 140) and CloseDelegate
									// without saving.
									if (PasswordResult == RES_NONE)
									{
										Result = DraveFenIOService.Network_Flash_Interface_LED(ActiveInterface.Handle, LED_MODE.GREEN);
										Result = DraveFenIOService.Network_End_Streaming(ActiveInterface.Handle, ref ActiveInterface.Interface);
										Device.DisplayedAdd(ActiveInterface, false);
										DownLoadComplete = false;
										CloseTimer.Interval = 140;
										CallBeginInvoke(CloseDelegate);
										return;
									}
								}
							}

                            // SU22 interfaces, and every interface under automation, are left
                            // streaming; all others get a green LED and have streaming ended
                            // before the save.
                            if ((DraveFenIOService.Get_Interface_Type(ActiveInterface.Interface) != INTERFACE_LTI_SU22) && (!InternalConstants.Automation))
                            {
                                Result = DraveFenIOService.Network_Flash_Interface_LED(ActiveInterface.Handle, LED_MODE.GREEN);
                                Result = DraveFenIOService.Network_End_Streaming(ActiveInterface.Handle, ref ActiveInterface.Interface);
                            }
                                
							// The layout is saved when either the interface name or the serial
							// number's name does not begin with '*'. It is skipped only when both
							// begin with '*'.
							if(DraveFenIOService.GetNameFromSerialNum(ActiveInterface.Interface)[0] != '*' || DraveFenIOService.GetNameFromSerialNum(ActiveInterface.SerialNumber)[0] != '*')
                            {
                                // A download of more than 20 readings is flagged as backed up; 20
                                // or fewer leaves the flag false.
                                if (Device.AllReadings(ActiveInterface).Count > 20)
                                {
                                    Device.BackedUpAdd(ActiveInterface, true);
                                }
                                string sChartOptions = Device.AllChartOptions(ActiveInterface);
                                string sStatOptions = Device.AllStatsOptions(ActiveInterface);
                                string sReadingsDisplay = Device.AllReadingsDisplay(ActiveInterface);
                                string sGraphDisplay = Device.AllGraphDisplay(ActiveInterface);
                                DraveFenIOService.SaveLayout(ActiveInterface.Handle, ref ReadingsIn, sChartOptions, sStatOptions, sReadingsDisplay, sGraphDisplay, true);
                            }
							List<string> ReadingList = SharedHelpers.CreateList();
                            List<string> UnitsList = SharedHelpers.CreateList();

                            string ActiveDocPath = "";
                            if (DraveFenIOService.Has_Device_Flag(DataFlags, DEVICE_FLAGS.DF_EXTRA_DATA_PRESENT))
                            {
                                // Walks the sensors from last to first and adds a header only when
                                // a sensor's packed select bits differ from those of the sensor
                                // handled before it. StartBit starts at 1, so a last sensor whose
                                // bits equal 1 is skipped.
                                ushort StartBit = 1;
                                for (short cnt = (short)(Device.AllSensors(ActiveInterface).Count - 1); cnt >= 0; cnt += -1)
                                {
                                    if (DraveFenIOService.Get_Select_Bits_From_Packed(Device.AllSensors(ActiveInterface)[cnt]) != StartBit)
                                    {
                                        // A state of 0 turns the mask off and every sensor takes
                                        // part. Otherwise sensor cnt is kept only if bit cnt+1 is
                                        // set: cnt 0 tests value 2 and cnt 2 tests value 8.
                                        if ((byte)DraveFenIOService.Get_Multi_Interface_State(ActiveInterface) > 0)
                                        {
                                            if (((byte)DraveFenIOService.Get_Multi_Interface_State(ActiveInterface) & (1 << (cnt + 1))) == 0)
                                            {
                                                // sensor not Active in multi-interface mode
                                                continue;
                                            }
                                        }

                                        // ResInfSensors must split into at least four
                                        // comma-separated fields; the first four are replaced with
                                        // unit description, sensor type, sensor label and 1-based
                                        // sensor number.
                                        string[] StringArray = InternalConstants.ResInfSensors.Split(',');
                                        StringArray[0] = DraveFenIOService.Get_Unit_Description(ActiveInterface, Device.AllSensors(ActiveInterface), (short)cnt);
                                        StringArray[1] = DraveFenIOService.Get_Sensor_Type_String(ActiveInterface, cnt);
                                        StringArray[2] = "" + InternalConstants.ResM.GetString("Html_Sensor");
                                        // Set to cnt+1 on each header added. Because the loop
                                        // counts down, it ends holding the lowest sensor handled;
                                        // for sensors at cnt 2, 1 and 0 it finishes at 1. It is
                                        // later passed to GenerateFiles.
                                        SensorNumber = (short)(cnt + 1);
                                        StringArray[3] = SensorNumber.ToString();
                                        string Place = SharedHelpers.Join(StringArray);
                                        // Only dissolved-oxygen headers ending in ppb or ppm are
                                        // rewritten by ChangeDOPpm; all other headers go through
                                        // the temperature-degree rewrite instead.
                                        if (Place.EndsWith("Dissolved Oxygen (ppb)") || Place.EndsWith("Dissolved Oxygen (ppm)"))
                                        {
                                            ReadingList.Add(SharedHelpers.ChangeDOPpm(Place));
                                        }
                                        else
                                        {
                                            ReadingList.Add(SharedHelpers.ChangeTempCentigradeDegree(Place));
                                        }

                                        StartBit = (ushort)DraveFenIOService.Get_Select_Bits_From_Packed(Device.AllSensors(ActiveInterface)[cnt]);
                                    }
                                }

                                // With extra data, the document name comes from the
                                // interface-specific date-time string and the headers, with an
                                // empty replacement. Otherwise the plain date-time string is
                                // swapped for the interface-specific one.
                                ActiveDocPath = SharedHelpers.ReplaceNRemove(ReadingList, DraveFenIOService.Get_Date_Time_String(ActiveInterface, DataFlags, 0, false), "");
                            }
                            else
                            {
                                ActiveDocPath = SharedHelpers.ReplaceNRemove(ReadingList, DraveFenIOService.Get_Date_Time_String(DataFlags, 0, false), DraveFenIOService.Get_Date_Time_String(ActiveInterface, DataFlags, 0, false));
                            }

                            string Path = "";
                            // The data folder is named from the logger's date-time string, the
                            // PdfUnder text and the current time. If creating it throws, the error
                            // is shown and the save falls back to InternalConstants.DataPath with
                            // a document name based on MainForm.DataPath.
                            try
                            {
                                //Create the path for the data
                                Path = SharedHelpers.DirectoryCreateDirectory(MainForm.DataPath + DraveFenIOService.Get_Date_Time_String(ActiveInterface, DataFlags, 0, true) + InternalConstants.ResM.GetString("PdfUnder") + DraveFenIOService.DT_Time_String(DateTime.Now)).FullName;
                            }
                            catch (Exception ex)
                            {
								DialogBox.ShowDialog(SharedHelpers.Concat(InternalConstants.ResM.GetString("CouldNotCreate"), InternalConstants.DataPath, ex.ToString()), InternalConstants.ResM.GetString("MessageTitle"),false);
								Path = InternalConstants.DataPath;
                                ActiveDocPath = MainForm.DataPath + DraveFenIOService.Get_Date_Time_String(ActiveInterface, DataFlags, 0, true);
                            }

                            // Records the folder actually used, which is the fallback path when
                            // creation failed.
                            MainForm.LastSavePath = Path;
                            string ToAddPath = "";
                            // Only CSV and XML give an extension here; any other save type leaves
                            // ToAddPath empty, so the length checks below run without an
                            // extension.
                            switch (MainForm.SaveType)
                            {
                                case SAVE_TYPE.ST_CSV:
                                    ToAddPath = InternalConstants.ExceCsv;
                                    break;
                                case SAVE_TYPE.ST_XML:
                                    ToAddPath = InternalConstants.ExceXml;
                                    break;
                            }
                            //This gets the length of the file name after it has been saved to a path less than 250
                            int InfoRemove = InternalConstants.InfoCsv.Length;

                            // Names whose length with the extension passes 248 are cut to their
                            // first 248 − n characters, where n is the length of InfoCsv.
                            if (SharedHelpers.Trim(ActiveDocPath + ToAddPath) > 248)
                            {
                                ActiveDocPath = SharedHelpers.Mid(ActiveDocPath, 0, 248 - InfoRemove);
                            }

                            // The same 248-character limit and cut are applied to each header in
                            // ReadingList before the headers become file-name parts.
                            for (short cnt = 0; cnt < SharedHelpers.TotalReadHeaders(ReadingList); cnt += 1)
                            {
                                if ((SharedHelpers.Trim(SharedHelpers.ReadingListCntItem(ReadingList, cnt) + ToAddPath) > 248))
                                {
                                    SharedHelpers.ReadingListSetCntItem(ReadingList,cnt, SharedHelpers.Mid(SharedHelpers.ReadingListCntItem(ReadingList, cnt), 0, 248 - InfoRemove));
                                }
                            }

                            string ShortPath = string.Empty;
                            for (short cnt = 0; cnt < SharedHelpers.TotalReadHeaders(ReadingList); cnt += 1)
                            {
                                // UnitsList holds the headers converted by
                                // ConvertStringToAsciiTabs, in the same order; each entry is then
                                // joined to Path for PDFList.
                                UnitsList.Add(SharedHelpers.ConvertStringToAsciiTabs(SharedHelpers.ReadingListCntItem(ReadingList, cnt)));
                            }
                            // Under automation the export type comes from the automation settings,
                            // not MainForm.SaveType. Types other than CSV and XML fall back to the
                            // CSV extension.
                            SAVE_TYPE SaveType = InternalConstants.Automation ? InternalConstants.AutomationSetting.ExportType : MainForm.SaveType;
                            switch (SaveType)
                            {
                                case SAVE_TYPE.ST_CSV:
                                    ShortPath = InternalConstants.ExceCsv;
                                    break;

                                case SAVE_TYPE.ST_XML:
                                    ShortPath = InternalConstants.ExceXml;
                                    break;

                                default:
                                    ShortPath = InternalConstants.ExceCsv;
                                    break;
                            }

                            // If folder plus extension passes 255 characters, the folder is cut so
                            // the two together fit in 255. With a four-character extension, for
                            // example, Path keeps 251 characters.
                            if (SharedHelpers.Trim(Path + ShortPath) > 255)
                            {
                                Path = SharedHelpers.Left(Path, 255 - ShortPath.Length);
                            }

                            string Wholefile = string.Empty;
                            for (short cnt = 0; cnt < SharedHelpers.TotalReadHeaders(UnitsList); cnt += 1)
                            {
	                            SharedHelpers.Add(PDFList, Path + SharedHelpers.ReadingListCntItem(UnitsList, cnt));
                            }

                            // With extra flags set, the file name is the folder, document name and
                            // HtmlHtm extension, with any PdfPdf text removed. Otherwise it is the
                            // folder plus the export extension alone.
                            if ((byte)DraveFenIOService.Get_Extra_Flags(ActiveInterface) > 0)
                            {
                                Wholefile = Path + ActiveDocPath + InternalConstants.HtmlHtm;
                                if (SharedHelpers.Contains(Wholefile, InternalConstants.PdfPdf) > 0)
                                {
                                    Wholefile = SharedHelpers.ReplaceString(Wholefile, InternalConstants.PdfPdf, "");
                                }
                            }
                            else
                            {
                                Wholefile = Path + ShortPath;
                            }

                            // Only an interactive run is asked before overwriting an existing
                            // file. Under automation Go stays true and the file is overwritten.
                            bool Go = true;
                            if (!InternalConstants.Automation)
                            {
                                if (SharedHelpers.FileExists(Wholefile))
                                {
                                    Go = false;
                                    DecisionBox FileOverWrite = new DecisionBox(InternalConstants.ResM.GetString("FileExistDesc"), InternalConstants.ResM.GetString("DialogRadMessage"), RadMessageIcon.Question, 0, 0, false);
                                    try
                                    {
                                        // TopMost keeps the question above the download window;
                                        // the finally block disposes the box even if ShowDialog
                                        // throws.
                                        FileOverWrite.TopMost = true;
                                        if (FileOverWrite.ShowDialog() == DialogResult.Yes)
                                        {
                                            Go = true;
                                        }
                                    }
                                    finally
                                    {
                                        if (FileOverWrite != null)
                                        {
                                            FileOverWrite.Dispose();
                                        }
                                    }
                                }
                            }

                            if (Go)
                            {
                                #region FileSave
                                string sChartOptions = Device.AllChartOptions(ActiveInterface);
                                string sStatOptions = Device.AllStatsOptions(ActiveInterface);
                                string sReadingsDisplay = Device.AllReadingsDisplay(ActiveInterface);
                                string sGraphDisplay = Device.AllGraphDisplay(ActiveInterface);
                                // The overload taking the R and S LED values is used when either
                                // of them has content; the plain overload is used only when both
                                // are null or empty.
                                if (SharedHelpers.IsNullOrEmpty(Device.AllSLED(ActiveInterface)) && SharedHelpers.IsNullOrEmpty(Device.AllRLED(ActiveInterface)))
                                {
                                    DraveFenIOService.SaveFile(Wholefile, ActiveInterface.Handle, ref ReadingsIn, sChartOptions, sStatOptions, sReadingsDisplay, sGraphDisplay, MainForm.BitStatRestSettingsToDraveFenDocuments);
                                }
                                else
                                {
                                    DraveFenIOService.SaveFile(Wholefile, Device.AllRLED(ActiveInterface), Device.AllSLED(ActiveInterface), ActiveInterface.Handle, ref ReadingsIn, sChartOptions, sStatOptions, sReadingsDisplay, sGraphDisplay, MainForm.BitStatRestSettingsToDraveFenDocuments);
                                }
                                // Extra export files are generated under automation, when
                                // documents open or go to PDF on download, and for the zip and
                                // all-files upload or e-mail actions.
                                if (InternalConstants.Automation || MainForm.OpenDocumentsOnDownload || MainForm.DocumentsToPDFOnDownload || MainForm.ExportUploadAction == Export_Upload_Action.UploadToZip || MainForm.ExportUploadAction == Export_Upload_Action.EmailAsZip || MainForm.ExportUploadAction == Export_Upload_Action.UploadAll || MainForm.ExportUploadAction == Export_Upload_Action.EmailAll)
                                {
                                    ExportFormat.GenerateFiles(ActiveInterface.ProductInfo, ActiveInterface.Handle, Wholefile, SensorNumber);
                                }

                                List<string> FILEList = SharedHelpers.CreateList();
                                List<string> FilenamesList = SharedHelpers.CreateList();
                                string FileAddition = string.Empty;

                                if ((byte)DraveFenIOService.Get_Extra_Flags(ActiveInterface) > 0 )
                                {
                                    ushort StartBit = 1;
                                    // Uses the same downward walk and select-bit test as the
                                    // header loop, but without its skip: a sensor whose mask bit
                                    // cnt+1 is clear still gets a file, named with Exceptioncsv
                                    // instead of its unit description.
                                    for (short cnt = (short)(Device.AllSensors(ActiveInterface).Count - 1); cnt >= 0; cnt += -1)
                                    {
                                        if (DraveFenIOService.Get_Select_Bits_From_Packed(Device.AllSensors(ActiveInterface)[cnt]) != StartBit)
                                        {
                                            if (((int)DraveFenIOService.Get_Multi_Interface_State(ActiveInterface) & (1 << (cnt + 1))) > 0)
                                            {
                                                string tInfo = SharedHelpers.Concat(DraveFenIOService.Get_Unit_Description(ActiveInterface, Device.AllSensors(ActiveInterface), (short)cnt), ".csv");
                                                FileAddition = Path + DraveFenIOService.Get_Date_Time_String(ActiveInterface, DataFlags, 0, false) + tInfo;
                                            }
                                            else
                                            {
                                                FileAddition = Path + DraveFenIOService.Get_Date_Time_String(ActiveInterface, DataFlags, 0, false) + InternalConstants.Exceptioncsv;
                                            }
                                            // Eight fields; index 5 is overwritten below with the
                                            // value from GettingVariable before the fields are
                                            // joined.
                                            string[] VarBIniValue = new string[] { InternalConstants.ResM.GetString("VariableIni"), InternalConstants.SensorDesId, DraveFenIOService.Get_Unit_Description(ActiveInterface, Device.AllSensors(ActiveInterface), (short)cnt), InternalConstants.NoteS, InternalConstants.ResM.GetString("Sensor"), InternalConstants.ResM.GetString("Id"), DraveFenIOService.Get_Sensor_Type_String(ActiveInterface, cnt), InternalConstants.ResM.GetString("IdSensorType") };

                                            // EndTypeGettingVar is called for the sensor before
                                            // GettingVariable reads its value, and the two calls
                                            // keep that order.
                                            EndTypeGettingVar((short)cnt);

                                            string VaraIniValue = GettingVariable(ActiveInterface, (short)cnt);

                                            VarBIniValue[5] = VaraIniValue;
                                            string tsInfo = SharedHelpers.Join(VarBIniValue);

                                            // The ppb-to-ppm rewrite needs three things: one of
                                            // the listed trailing letters, a dissolved-oxygen text
                                            // in the line, and an oxygen scale of 1 for this
                                            // sensor.
                                            if (VaraIniValue.EndsWith("D") || VaraIniValue.EndsWith("A") || VaraIniValue.EndsWith("N") || VaraIniValue.EndsWith("P") || VaraIniValue.EndsWith("K") || VaraIniValue.EndsWith("Q"))
                                            {
                                                if (SharedHelpers.Contains(tsInfo, DissoOxySt) > 0 || SharedHelpers.Contains(tsInfo, DissoOxynSt) > 0)
                                                {
                                                    if (SharedHelpers.LoggerGetOxygenScale(ActiveInterface,(short) cnt) == 1)
                                                    {
                                                        tsInfo = SharedHelpers.ChangeDOScalePpbToPpm(tsInfo);
                                                    }
                                                }
                                            }

                                            // Water-level or stage lines use the water-level
                                            // rewrite; all other lines use the temperature-degree
                                            // rewrite, and both are quoted.
                                            if (SharedHelpers.Contains(tsInfo, InternalConstants.WaterLevel) > 0 || SharedHelpers.Contains(tsInfo, InternalConstants.Stage) > 0)
                                            {
                                                FILEList.Add(SharedHelpers.AddStringQuotes(SharedHelpers.ChangeWaterLevel(tsInfo)));
                                            }
                                            else
                                            {
                                                FILEList.Add(SharedHelpers.AddStringQuotes(SharedHelpers.ChangeTempCentigradeDegree(tsInfo)));
                                            }
                                            FilenamesList.Add(FileAddition);
                                            StartBit = (ushort)DraveFenIOService.Get_Select_Bits_From_Packed(Device.AllSensors(ActiveInterface)[cnt]);

                                            // Per-sensor files go to the PDF list when
                                            // export/import is enabled or automation runs; the
                                            // single-file branch below checks only export/import.
                                            if (SharedHelpers.IsExportImportEnabled() || InternalConstants.Automation)
                                            {
                                                // add to pdf list
                                                SharedHelpers.Add(MainForm.DocumentsToPDF, FileAddition);
                                            }

                                        }
                                    }
                                }
                                else
                                {
	                                // Without extra flags there is a single file, Wholefile, and a
	                                // single info line built from sensor index Get_Extra_Flags.
	                                SharedHelpers.Add(FilenamesList, Wholefile.ToString());
                                    string tInfo = DraveFenIOService.Get_Unit_Description(ActiveInterface, Device.AllSensors(ActiveInterface), (short)DraveFenIOService.Get_Extra_Flags(ActiveInterface)) + DraveFenIOService.Get_Units_String(ActiveInterface, DataFlags, (byte)DraveFenIOService.Get_Extra_Flags(ActiveInterface));
                                    // Builds the quoted VariableIni text, sensor designation id
                                    // and unit-plus-units text, separated by commas and followed
                                    // by Noted; sensor id and type are joined on next.
                                    string tsInfo = SharedHelpers.Concat(SharedHelpers.Concat(SharedHelpers.Concat(SharedHelpers.Concat(SharedHelpers.Concat(SharedHelpers.Concat(SharedHelpers.AddStringQuotes(InternalConstants.ResM.GetString("VariableIni")), ","), SharedHelpers.AddStringQuotes(InternalConstants.SensorDesId)), ","), SharedHelpers.AddStringQuotes(tInfo)), ","), InternalConstants.Noted);

                                    string SensorTypeString = DraveFenIOService.Get_Sensor_Type_String(ActiveInterface, DraveFenIOService.Get_Extra_Flags(ActiveInterface));
                                    String SensorId = DraveFenIOService.Get_Sensor_Id_String(ActiveInterface, DraveFenIOService.Get_Extra_Flags(ActiveInterface));

                                    string VaraIniValue = SharedHelpers.AddStringQuotes(SensorId) + "," + SharedHelpers.AddStringQuotes(SensorTypeString);

                                    tsInfo = SharedHelpers.Join(tsInfo, VaraIniValue);

	                                // Both dissolved-oxygen texts are replaced with their standard
	                                // forms in this line, with no check of the oxygen scale.
	                                SharedHelpers.Add(FILEList, SharedHelpers.ReplaceString(SharedHelpers.ReplaceString(tsInfo, DissoOxySt, DissoStd), DissoOxynSt, DissoPStd));

                                    if (SharedHelpers.IsExportImportEnabled())
                                    {
                                        SharedHelpers.Add(MainForm.DocumentsToPDF, Wholefile);
                                    }

                                    if (InternalConstants.Automation || MainForm.OpenDocumentsOnDownload)
                                    {
                                        SharedHelpers.Add(MainForm.OpenDocuments, Wholefile);
                                    }


                                }

                                if (InternalConstants.Automation)
                                {
                                    if (!InternalConstants.AutomationSetting.DontUpload)
                                    {
                                        // Each e-mail entry joins the saved file name,
                                        // Exceptioncsv and the save-file path for the automation
                                        // export type. It covers one file without extra flags, or
                                        // each per-sensor file with them.
                                        string SaveFile = SaveTypeSaveFilePath(InternalConstants.AutomationSetting.ExportType);
                                        if (!((byte)DraveFenIOService.Get_Extra_Flags(ActiveInterface) > 0))
                                        {
                                            SharedHelpers.Add(MainForm.Files2Email, SharedHelpers.Concat(Wholefile, InternalConstants.Exceptioncsv, SaveFile));
                                        }
                                        else
                                        {
                                            foreach (string Xfile in FilenamesList)
                                            {
                                                SharedHelpers.Add(MainForm.Files2Email, SharedHelpers.Concat(Xfile, InternalConstants.Exceptioncsv, SaveFile));
                                            }
                                        }
                                    }
                                }

                                if (InternalConstants.Automation && (InternalConstants.AutomationSetting.ForceUpload))
                                {
                                    // Forced upload is skipped only when
                                    // MainForm.DisableUploadButton is false and the automation
                                    // setting's DisableUploadButton is true.
                                    if (MainForm.DisableUploadButton || !InternalConstants.AutomationSetting.DisableUploadButton)
                                    {
                                        if (!((byte)DraveFenIOService.Get_Extra_Flags(ActiveInterface) > 0))
                                        {
                                            SharedHelpers.Add(MainForm.Files2Upload, Wholefile);
                                        }
                                        else
                                        {
                                            foreach (string Xfile in FilenamesList)
                                            {
                                                SharedHelpers.Add(MainForm.Files2Upload, Xfile);
                                            }
                                        }
                                    }

                                }

                                // Only the main file is queued for online transfer, even when
                                // per-sensor files were also written.
                                if (MainForm.DraveFenOnlineSettings)
                                {
                                    SharedHelpers.Add(MainForm.Files2LTO, Wholefile);
                                }

                                #endregion
                            }

                            // Queued even when the overwrite check set Go to false, so the
                            // document record is added whether or not this pass saved the file.
                            if (InternalConstants.Automation)
                            {
                                //This link will open the file when the automation mode has ended
                                DocDetails LoggerFile = new DocDetails();
                                LoggerFile.SetDeviceType((DEVICE_TYPE)Device.AllIndType(ActiveInterface));
                                LoggerFile.SetDateTime(Device.AllDateTime(ActiveInterface));
                                LoggerFile.SetDateTimeFormat(Device.AllDateTimeFormat(ActiveInterface));
                                LoggerFile.SetFilePath(Wholefile);
                                SharedHelpers.Add(MainForm.DocumentsOpened, LoggerFile);
                            }
                        }
						else	//we have ended up with no readings, either comms has been lost or the device is not responding try and switch it off
						{
							// Reached when no readings are held after fetching; the row shows
							// NoData, the LED is set green and streaming is ended.
							DownLoadComplete = false;
							this.SetInterfaceType(ActiveInterface,InternalConstants.ResM.GetString("NoData"));
							ActiveInterface.Displayed = false;
							ActiveInterface.Downloaded = false;
							ActiveInterface.Backedup = false;
							DraveFenIOService.Network_Flash_Interface_LED(ActiveInterface.Handle, LED_MODE.GREEN);
							Result = DraveFenIOService.Network_End_Streaming(ActiveInterface.Handle, ref ActiveInterface.Interface);
						}
                        // Both the saved and the NoData paths end here with a timestamp in the
                        // status line and Displayed cleared.
                        SetStatusTextThreadSafe(DateTimeToTKDTString(DateTime.Now));
                        ActiveInterface.Displayed = false;
                        try
                        {
                            // Any exception from the presentation refresh is caught and ignored,
                            // so it cannot undo a save that has already finished.
                            this.ApplyPresentationChanges();
                        }
                        catch(Exception)
                        {}
                    }
                    else
                    {
                        // The download had not completed when the save was to start: streaming is
                        // ended and the firmware-update prompt is shown with that end-streaming
                        // result.
                        DownLoadComplete = false;
                        ActiveInterface.Downloaded = false;
                        ActiveInterface.Displayed = false;
                        ActiveInterface.Backedup = false;
                        DraveFenIOService.Network_Flash_Interface_LED(ActiveInterface.Handle, LED_MODE.GREEN);
                        Result = DraveFenIOService.Network_End_Streaming(ActiveInterface.Handle, ref ActiveInterface.Interface);
                        MainForm.DisplayUpdateFirmwareLTI(this, Result, ref ActiveInterface.Interface);
                    }
                }
                else
                {
                    // Streaming was not enabled on the logger, so nothing is downloaded; the row
                    // shows InfoSensors and the firmware-update prompt follows.
                    DownLoadComplete = false;
                    SetInterfaceType(ActiveInterface,InternalConstants.ResM.GetString("InfoSensors"));
                    ActiveInterface.Displayed = false;
                    ActiveInterface.Downloaded = false;
                    ActiveInterface.Backedup = false;
                    DraveFenIOService.Network_Flash_Interface_LED(ActiveInterface.Handle, LED_MODE.GREEN);
                    Result = DraveFenIOService.Network_End_Streaming(ActiveInterface.Handle, ref ActiveInterface.Interface);
                    MainForm.DisplayUpdateFirmwareLTI(this, Result, ref ActiveInterface.Interface);
                }
            }
            else
            {
                // Both logger-info queries failed. The row shows NoComms, and streaming is ended
                // without any LED change before the firmware prompt.
                DownLoadComplete = false;
                SetInterfaceType(ActiveInterface,InternalConstants.ResM.GetString("NoComms"));
                ActiveInterface.Displayed = false;
                ActiveInterface.Downloaded = false;
                ActiveInterface.Backedup = false;
                Result = DraveFenIOService.Network_End_Streaming(ActiveInterface.Handle, ref ActiveInterface.Interface);
                MainForm.DisplayUpdateFirmwareLTI(this, Result, ref ActiveInterface.Interface);
            }
        }
    }
}
