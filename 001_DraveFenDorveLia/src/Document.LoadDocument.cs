/*
 * Loads an opened document's readings and metadata, branching on whether the file is an LTF or a
 * TLOG. The LTF path reads the XML contents first, then loads product info, scale, version, sensor
 * index, owner, visible categories and annotations before fetching readings with those settings.
 * The TLOG path fetches readings directly and may load old annotations; analyzer TLOG files then
 * hand each selected sensor to MainForm and return early. Both paths then share the code at the
 * end, which sets IsValid/HasData from LTHandle's error code, picks HTM or base sensor IDs, and
 * resets the statistics arrays.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using System.Collections.Generic;
using System.Data;
using DraveFen.SDK.DraveFenIO;

namespace DraveFen.DorveLia
{
    /// <summary>
    /// Base for an Analyzer document, contains the data for it as well.
    /// </summary>
    public partial class Document : DocumentBase
    {
        /// <summary>
        /// Relies on FileType and DocumentName being set beforehand, and fills ProductInfo,
        /// Readings, the day summaries and LTHandle through out parameters of the SDK loaders.
        /// </summary>
        internal void LoadDocument()
        {
            if(FileType == FILE_TYPE.LTF)
            {
                bool mimiconly = false;
                XmlDocument xmldoc = new XmlDocument();
                // The out parameter replaces the freshly created XmlDocument, so xmldoc is
                // whatever the loader hands back.
                DraveFen.SDK.DraveFenIO.ERROR_CODES result = DraveFen.SDK.Files.LTFFilesHandler.LoadFileContents(out xmldoc, DocumentName);
                // FILE_OPEN is handled the same as SUCCESS, an invalid format only sets mimiconly
                // and loading goes on, and any other code shows an error and stops.
                if(result != SDK.DraveFenIO.ERROR_CODES.SUCCESS && result != SDK.DraveFenIO.ERROR_CODES.FILE_OPEN)
                {
                    if(result == SDK.DraveFenIO.ERROR_CODES.ERROR_CODE_INVALID_FILE_FORMAT)
                    {
                        mimiconly = true;
                    }
                    else
                    {
                        DisplayError(result, DocumentName);
                        return;
                    }
                }
                // Stays empty if the lookup below throws, so the Contains check that follows still
                // has a string to test.
                string heatstressxmlcontents = "";
                try
                {
                    MainForm.LoadProductInfo(this, xmldoc);                    
                    heatstressxmlcontents = xmldoc.SelectSingleNode(InternalConstants.TlogviewerNode(23375)).InnerText;
                }
                catch (Exception)
                {
                    mimiconly = true;
                }
                // Content carrying this marker is rejected with its own error code before any
                // readings are loaded.
                if(heatstressxmlcontents.Contains(InternalConstants.TlogviewerNode(23412)))
                {
                    DisplayError(DraveFen.SDK.DraveFenIO.ERROR_CODES.ERROR_XL30_SAVE_TO_XML_TRIGGER_CATEGORY, DocumentName);
                    return;
                }
                // These lookups are outside any try block, so a missing node here throws out of
                // LoadDocument. A file that failed to parse has no nodes: it keeps the default scale
                // and version, and loads every category.
                if(result != SDK.DraveFenIO.ERROR_CODES.ERROR_CODE_INVALID_FILE_FORMAT)
                {
                    savedscale = (SENSOR_SCALE)StringManip.ConvertUInt(xmldoc.SelectSingleNode(InternalConstants.TlogviewerNode(23421)).InnerText);
                    Version = StringManip.DecodeTLVVersion(xmldoc.SelectSingleNode(InternalConstants.TlogviewerNode(23472)).InnerText);
                }
                // Only a node with non-empty text switches the document to multi-sensor mode, and
                // its parsed index is passed to LoadFileReadings below.
                XmlNode multisensor = xmldoc.SelectSingleNode(InternalConstants.TlogviewerNode(23511));
                if(multisensor != null)
                {
                    string multidata = multisensor.InnerText;
                    if(multidata.Length > 0)
                    {
                        // This value can be overwritten further down, where MultiSensor is set
                        // again from the analyzer flag and sensor count.
                        MultiSensor = true;
                        SensorIndex = StringManip.IntParse(multidata);
                    }
                }
                try
                {
                    MainForm.LoadProductOwner(this, xmldoc);
                }
                catch (Exception)
                {
                    mimiconly = true;
                }
                // Null is passed for an unparsed file, and per the note above that means every
                // category is loaded.
                List<byte> visiblecategories = result != SDK.DraveFenIO.ERROR_CODES.ERROR_CODE_INVALID_FILE_FORMAT ? StringManip.GetBytes(xmldoc.SelectSingleNode(InternalConstants.TlogviewerNode(23558)).InnerText) : null;
                try
                {
                    MainForm.LoadProductCategories(this, xmldoc);
                }
                catch (Exception)
                {
                    mimiconly = true;
                }
                // Must come after the scale, sensor index and categories are read, because all
                // three are arguments here.
                LTHandle = SDK.Files.LTFFilesHandler.LoadFileReadings(DocumentName, out ProductInfo, out Readings, out TridDaySummary, out TicDaySummary, out IsoTagDaySummary, DocumentScale, visiblecategories, SensorIndex);
                
                try
                {
                    MainForm.CloseOpenWindows(this);
                }
                catch (Exception)
                {
                    mimiconly = true;
                }
                // The annotation result is not checked, so loading goes on whatever it returns.
                ERROR_CODES sqlres = MainForm.LoadAnnotationXMLData(LTHandle, DocumentName);

                // Its okay if xml files dont exist for this           

                if (!mimiconly)
                {
                    Modified = false;
                    // Shown only when no step above set mimiconly; Modified is cleared first so
                    // the freshly loaded document does not count as changed.
                    DialogBox dialog = new DialogBox(InternalConstants.FormatMessage(InternalConstants.ResM.GetString(InternalConstants.TlogviewerNode(23611)), InternalConstants.TlogviewerNode(509), false), InternalConstants.ResM.GetString(InternalConstants.TlogviewerNode(23238)), MessageBoxButtons.OK, Telerik.WinControls.RadMessageIcon.Error, 0, false, 0, false, HELP_TOPICS.ERROR_IMAGE_DOWNLOAD);
                    try
                    {
                        dialog.ShowDialog(this);
                    }
                    finally
                    {
                        if (dialog != null)
                            dialog.Dispose();
                    }
                }
            }
            if (FileType == FILE_TYPE.TLOG)
            {
                // TLOG readings are loaded with no category filter and sensor index 0.
                LTHandle = SDK.Files.LTFFilesHandler.LoadFileReadings(DocumentName, out ProductInfo, out Readings, out TridDaySummary, out TicDaySummary, out IsoTagDaySummary, DocumentScale, null, 0);
                string annfile = Path.GetDirectoryName(DocumentName) + InternalConstants.TlogviewerNode(22559) + Path.GetFileNameWithoutExtension(DocumentName) + InternalConstants.TlogviewerNode(23634);
                if(File.Exists(annfile))
                {
                    // The offset is TimeZone times 60, plus 60 when the daylight flag is set; for
                    // example, TimeZone 2 with daylight gives 2*60+60 = 180.
                    oldannotations = MainForm.LoadOldTLOGAnnotations(this, File.ReadAllText(annfile), ProductInfo.TimeZone * 60 + (ProductInfo.DeviceFlags.HasFlag(DEVICE_FLAGS.TIMEZONE_DAYLIGHT) ? 60 : 0));
                }
                Comments = new Comments();
                // Analyzer files hand each selected sensor to MainForm and return before the
                // validity and statistics code at the end of the method.
                if(ProductInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.IS_ANALYZER_FILE))
                {
                    string tempname = DocumentName;
                    bool closebutreopen = false;
                    if(!DocumentName.EndsWith(InternalConstants.TlogviewerNode(22805)))
                    {
                        // Holds the file name up to its last occurrence of the suffix, or an empty
                        // string if the name does not end with that suffix.
                        string currentlttname = Path.GetFileName(DocumentName).EndsWith(InternalConstants.TlogviewerNode(23645)) ? Path.GetFileName(DocumentName).Substring(0, Path.GetFileName(DocumentName).LastIndexOf(InternalConstants.TlogviewerNode(23645))) : "";
                        if(!MainForm.OpenDocuments.Contains(DocumentName))
                        {
                            // We are not reopening a file. To avoid opening the same file multiple times, check if open documents have a counterpart.
                            string opendocwitsamename = "";
                            foreach(string oddoc in MainForm.OpenDocuments)
                            {
                                // Matches an open document by full file name, or by the stem when
                                // the stem is longer than one character.
                                if (oddoc.EndsWith(Path.GetFileName(DocumentName)) || (currentlttname.Length > 1 && oddoc.EndsWith(currentlttname)))
                                {
                                    opendocwitsamename = oddoc;
                                    break;
                                }
                            }
                            if (opendocwitsamename.Length > 1)
                            {
                                bool selesake = MainForm.OpenDocuments.Contains(opendocwitsamename);
                            }
                        }
                    }
                    ushort base0code = (ushort)SensorOptions.LATEST;
                    if (DocumentName.EndsWith(InternalConstants.TlogviewerNode(23656)) || DocumentName.EndsWith(InternalConstants.TlogviewerNode(23663)))
                    {
                        // ProductInfo is passed by ref, so the sensor list read by the loop below
                        // is whatever the call leaves behind.
                        SDK.DraveFenIO.ERROR_CODES readresult = SDK.Files.AnalyzerFileHandler.SaveToHTM(LTHandle, ref ProductInfo, DraveFen.DorveLia.GraphicalInterface.CurrentInstance.ShowHTMChart, DraveFen.DorveLia.GraphicalInterface.CurrentInstance.ChartOptions.HTMMode, DraveFen.DorveLia.GraphicalInterface.CurrentInstance.StatisticsOptions.HTMLowerLimit, DraveFen.DorveLia.GraphicalInterface.CurrentInstance.StatisticsOptions.HTMUpperLimit, DraveFen.DorveLia.GraphicalInterface.CurrentInstance.StatisticsOptions.HTMDuration, true);
                    }
                    // Walks the sensors from last to first; with no sensors the start index is -1
                    // and the loop does not run.
                    for (short i=(short)(ProductInfo.Sensors.Count - 1);i>=0; i--)
                    {
                        // base0code starts as SensorOptions.LATEST and then takes each handled
                        // sensor's Identifier, so a sensor whose Identifier equals that of the
                        // sensor handled just before it is skipped.
                        if(ProductInfo.Sensors[i].Identifier != base0code)
                        {
                            if(ProductInfo.MultiTagFlags != 0)
                            {
                                // The test uses i+1 as the mask, not a shifted bit; with
                                // MultiTagFlags 5, index 0 gives 1&5=1 and is handled, index 1
                                // gives 2&5=0 and is skipped, and index 2 gives 3&5=1 and is
                                // handled.
                                if(((uint)ProductInfo.MultiTagFlags & (uint)(i + 1)) == 0)
                                {
                                    continue;
                                }
                            }
                            tempname = DocumentName;
                            // Builds a per-sensor file name in the same folder from the sensor
                            // index.
                            if(DocumentName.EndsWith(InternalConstants.TlogviewerNode(23672)))
                            {
                                string oldopendocs = Path.GetFileName(DocumentName);
                                string fixholder = Path.GetDirectoryName(DocumentName);
                                oldopendocs = SDK.Helpers.SDKHelperMethods.SensorSeconddayname(ProductInfo, oldopendocs, i);
                                tempname = Path.Combine(fixholder, oldopendocs);
                            }
                            // Swaps either suffix for a common one before building the per-sensor
                            // name, and this result replaces any name built in the block above.
                            if(DocumentName.EndsWith(InternalConstants.TlogviewerNode(23656)) || DocumentName.EndsWith(InternalConstants.TlogviewerNode(23663)))
                            {
                                string oldotherholder = Path.GetFileName(DocumentName);
                                string oldotherholder2 = Path.GetDirectoryName(DocumentName);
                                oldotherholder = oldotherholder.Replace(InternalConstants.TlogviewerNode(23656), InternalConstants.TlogviewerNode(23687));
                                oldotherholder = oldotherholder.Replace(InternalConstants.TlogviewerNode(23663), InternalConstants.TlogviewerNode(23687));
                                oldotherholder = SDK.Helpers.SDKHelperMethods.SensorSeconddayname(ProductInfo, oldotherholder, i);
                                tempname = Path.Combine(oldotherholder2, oldotherholder);
                            }
                            base0code = (ushort)ProductInfo.Sensors[i].Identifier;
                            // tempname is passed by ref, so the name removed from OpenDocuments is
                            // the one the call leaves in it.
                            if(MainForm.ProcessErrorForFile(this, ref tempname, i) == 1)
                            {
                                MainForm.OpenDocuments.Remove(tempname);
                            }
                            else
                            {
                                closebutreopen = false;
                            }
                        }
                    }
                    return;
                }
            }
            // A file newer than supported still counts as valid, and its readings are used.
            if(LTHandle.ErrorCode == SDK.DraveFenIO.ERROR_CODES.SUCCESS || LTHandle.ErrorCode == SDK.DraveFenIO.ERROR_CODES.UNSUPPORTED_FILE_NEWER)
            {
                IsValid = HasData = true;
            }
            else
            {
                DisplayError(LTHandle.ErrorCode, DocumentName);
                // On any other error the document keeps HasData when rows were read, but IsValid
                // stays unset; with no rows the method stops here.
                if(Readings.Rows.Count > 0)
                {
                    HasData = true;
                }
                else
                {
                    return;
                }
            }
            for(int i = 0; i < ProductInfo.Sensors.Count; i++)
            {
                // For HTM-type sensors, the ID pair is switched between the HTM and base values to
                // match the current ShowHTMChart setting.
                if(ProductInfo.Sensors[i].DeviceType == ProductInfo.Sensors[i].HTM_SensorType)
                {
                    if(GraphicalInterface.CurrentInstance.ShowHTMChart)
                    {
                        ProductInfo.Sensors[i].Identifier = ProductInfo.Sensors[i].HTM_ID;
                        ProductInfo.Sensors[i].LoggerSensorId = ProductInfo.Sensors[i].HTM_LoggerSensorId;
                    }
                    else
                    {
                        ProductInfo.Sensors[i].Identifier = ProductInfo.Sensors[i].BaseID;
                        ProductInfo.Sensors[i].LoggerSensorId = ProductInfo.Sensors[i].BaseLoggerSensorId;
                    }
                }
            }
            if(Product_Conversion.RTProducts(ProductInfo.DeviceType, ProductInfo.ProductID))
            {
                clockdisplay = false;
            }
            // Integer division after the cast, so for example a LogInterval of 150 gives 2.
            loginterval = (uint)ProductInfo.LogInterval / 60;
            if(ProductInfo.ExtraFlags.HasFlag(EXTRA_FLAGS.IS_ANALYZER_FILE) && ProductInfo.Sensors.Count > 1)
            {
                MultiSensor = true;
            }
            else
            {
                MultiSensor = false;
            }
            if(Product_Conversion.HumidityProducts(ProductInfo.ProductID) && ProductInfo.Sensors.Count > 1)
            {
                HasHumidity = true;
            }
            else
            {
                HasHumidity = false;
            }
            // All five arrays are recreated with one slot per LoggedSensors value up to END, which
            // discards statistics from any earlier load.
            minreading = new double[(uint)LoggedSensors.END];
            maxreading = new double[(uint)LoggedSensors.END];
            currentmin = new double[(uint)LoggedSensors.END];
            currentmax = new double[(uint)LoggedSensors.END];
            average = new double[(uint)LoggedSensors.END];
            // Adds this file's reading count to the running total instead of replacing it.
            lastpresetreading = (int)(lastpresetreading + ProductInfo.NumOfReadings);
        } // Load the document
    } // Document
} // Namespace
