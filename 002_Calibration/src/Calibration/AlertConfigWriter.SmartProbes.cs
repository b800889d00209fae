/*
 * Decodes the status of two SmartProbes, and optionally two SmartProbe filters, from the bytes in
 * RawData into productInfo. Each field's position in RawData comes from an entry of a
 * TableInitializer table, selected by a ConstantTable index. Each probe gets a connection counter
 * built from two bytes and a swap summary built from four. Its event-type byte then decides which
 * further fields are read: read events add identity and date data, and ECG events add MAC bytes.
 * Filters are read only when secure logging is supported and the installed flag matches. A small
 * helper maps a PDF language to a firmware flag.
 */
using System;
using FTD2XX_NET;
using DraveFen.SDK.DraveFenIO;
using DraveFen.SDK.DraveFenIO.PublicStructures;

namespace Calibration
{
    internal partial class AlertConfigWriter : BranchInstruction
    {
        /// <summary>
        /// Fills productInfo.SmartProbes, and in some cases productInfo.SmartProbeFilters, from
        /// RawData, so RawData must already hold the device buffer before this is called. Each
        /// offset passes through ConstantTable and a table of tables, so an index outside RawData
        /// throws rather than yielding a default.
        /// </summary>
        protected void LoadSmartProbes(TableInitializer tables, ref ProductInfo productInfo)
        {
            // Clearing first means that, after a normal return, SmartProbes holds exactly two
            // entries: the first probe, then the second.
            productInfo.SmartProbes.Clear();

            // These buffers are shared by both probes and assigned only inside the read-event
            // branches.
            byte[] serialBytes, pcbaBytes, calibrationBytes;
            // A flag to indicate if the date is valid.
            bool dateValid = ConstantTable.GetInt(24800) != 0;
            // A base line date to compare all the dates to
            DateTime baselineDate;
            // Data read from the USB communicator containing SmartProbe information
            SmartProbe firstProbe = new SmartProbe();
            // The two entries of tables.Table bound the region of RawData that SliceBuffer returns
            // for the first probe's connection counter. The second probe uses its own
            // Probe2Connected table instead.
            byte[] connectedBytes = SliceBuffer(tables.Table[
                ConstantTable.GetInt(24804)], tables.Table[
                ConstantTable.GetInt(24808)], RawData);
            // The first selected byte is shifted left and added to the second. For example, if the
            // shift were 8, bytes 0x01 and 0x2C would give 0x012C = 300. The cast makes the sum a
            // uint.
            firstProbe.LogbufProbeConnected = ((uint)connectedBytes[ConstantTable.GetInt(24812)] << 
                ConstantTable.GetInt(24816)) + 
                connectedBytes[ConstantTable.GetInt(24820)];
            // Both connection counters start from the same decoded value.
            firstProbe.IndexProbeConnected = firstProbe.LogbufProbeConnected;
            // The swap summary uses a separate four-byte region of RawData.
            byte[] swapBytes = SliceBuffer(tables.Probe1SwapSummary[
                ConstantTable.GetInt(24824)], tables.Probe1SwapSummary[
                ConstantTable.GetInt(24828)], RawData);
            // Three bytes are shifted by their own constant amounts and the fourth is added
            // unshifted. For example, shifts of 24, 16 and 8 with bytes 00 00 01 02 would give
            // 258.
            firstProbe.SwapSummary = ((uint)swapBytes[ConstantTable.GetInt(24832)] << 
                ConstantTable.GetInt(24836)) + 
                ((uint)swapBytes[ConstantTable.GetInt(24840)] << 
                ConstantTable.GetInt(24844)) + 
                ((uint)swapBytes[ConstantTable.GetInt(24848)] << 
                ConstantTable.GetInt(24852)) + 
                swapBytes[ConstantTable.GetInt(24856)];
            // Read the SmartProbe EVENT_TYPE as a byte
            byte eventType = RawData[System.Convert.ToInt16(
                tables.Probe1EventType[
                ConstantTable.GetInt(24860)])];
            // Connect event
            if (eventType == ConstantTable.GetInt(24864))
            {
                // A connect event carries no further fields, so the other probe properties keep
                // their defaults.
                firstProbe.ProbeEvent = PROBE_EVENT_TYPE.PROBE_CONNECT;
            }
            // Read event
            else if (eventType == ConstantTable.GetInt(24872))
            {
                // Only a read event carries identity and date data. Each single-byte field is
                // taken at the RawData index given by its table entry, converted with
                // Convert.ToInt16, which throws for values outside the Int16 range.
                firstProbe.ProbeEvent = PROBE_EVENT_TYPE.PROBE_READ;
                // Sensor mounted
                firstProbe.Sensorid = RawData[System.Convert.ToInt16(tables.Probe1SensorId[
                    ConstantTable.GetInt(24880)])];
                firstProbe.Productid = RawData[System.Convert.ToInt16(tables.Probe1ProductId[
                    ConstantTable.GetInt(24884)])];
                // The model name is looked up from the product id byte just read.
                firstProbe.ModelName = GetErrorDescription(firstProbe.Productid);
                serialBytes = SliceBuffer(tables.Probe1SerialNumber[
                    ConstantTable.GetInt(24888)], tables.Probe1SerialNumber[
                    ConstantTable.GetInt(24892)], RawData);
                // The serial bytes are turned into the serial number by
                // ByteUtilities.EncodeSerialNumber.
                firstProbe.Serialnumber = ByteUtilities.EncodeSerialNumber(serialBytes);
                pcbaBytes = SliceBuffer(tables.Probe1PcbaDate[
                    ConstantTable.GetInt(24896)], tables.Probe1PcbaDate[
                    ConstantTable.GetInt(24900)], RawData);
                // The year and week each come from a single byte of the same PCBA date slice, so
                // each lies in 0 to 255.
                firstProbe.PcbaYear = pcbaBytes[ConstantTable.GetInt(24904)];
                firstProbe.PcbaWeek = pcbaBytes[ConstantTable.GetInt(24908)];
                calibrationBytes = SliceBuffer(tables.Probe1CalibrationDate[
                    ConstantTable.GetInt(24912)], tables.Probe1CalibrationDate[
                    ConstantTable.GetInt(24916)], RawData);
                // The calibration bytes are packed into a uint by ByteUtilities.BytesToUInt32 and
                // then turned into a DateTime by DecodeDate.
                firstProbe.CalibratedOn = DecodeDate(ByteUtilities.BytesToUInt32(calibrationBytes));
                // Get the baseline date to compare calibration date to
                baselineDate = ByteUtilities.WeekToDate(
                    firstProbe.PcbaWeek, firstProbe.PcbaYear, ref dateValid);
                // Check that the calibration date is valid 
                if (!dateValid || firstProbe.PcbaWeek == 0 ||
                    firstProbe.PcbaYear == 0)
                {
                    // DateTime.MinValue stands for an unusable calibration date. A zero week or
                    // zero year forces it even when WeekToDate reports the date as valid.
                    // dateValid is passed by ref, so the second probe's call starts from whatever
                    // value this call left in it.
                    firstProbe.CalibratedOn = DateTime.MinValue;
                }
                // If the date lies too far in the future OR
                else if (DateBefore.Invoke(firstProbe.CalibratedOn.Date,
                    DateTime.Today.Date.AddDays(ConstantTable.GetDouble(24920))) || 
                    // too far before the baseline date
                    TimeComparer.Invoke(firstProbe.CalibratedOn.Date.AddDays(ConstantTable.GetDouble(24928)), baselineDate.Date))
                {
                    // Place a minimum date
                    firstProbe.CalibratedOn = DateTime.MinValue;
                }
                // The install key is a single byte and is read even when the calibration date was
                // reset.
                firstProbe.Calinstallkey = RawData[System.Convert.ToInt16(tables.Probe1CalInstallKey[
                    ConstantTable.GetInt(24936)])];
            }
            // ECG event
            else if (eventType == ConstantTable.GetInt(24940))
            {
                // An ECG event reads no serial number or dates, only the MAC prefix and suffix.
                firstProbe.ProbeEvent = PROBE_EVENT_TYPE.PROBE_ECG;
                // The MAC parts are stored as the raw sliced byte arrays, with no conversion.
                firstProbe.MacPrefix = SliceBuffer(tables.Probe1MacPrefix[
                    ConstantTable.GetInt(24948)], tables.Probe1MacPrefix[
                    ConstantTable.GetInt(24952)], RawData);
                firstProbe.MacSuffix = SliceBuffer(tables.Probe1MacSuffix[
                    ConstantTable.GetInt(24956)], tables.Probe1MacSuffix[
                    ConstantTable.GetInt(24960)], RawData);
            }
            // Unknown event type
            else
            {
                // An unrecognised event byte leaves every decoded field except the two counters
                // and the swap summary at its default.
                firstProbe.ProbeEvent = PROBE_EVENT_TYPE.PROBE_UNKNOWN;
            }
            // The first probe is added whatever its event type, so later code can rely on
            // SmartProbes[0] being probe one.
            productInfo.SmartProbes.Add(firstProbe);

            // The second probe repeats the first probe's steps with the Probe2 tables and its own
            // ConstantTable indices, so a change to one block needs the same change in the other.
            SmartProbe secondProbe = new SmartProbe();
            connectedBytes = SliceBuffer(tables.Probe2Connected[
                ConstantTable.GetInt(24968)], tables.Probe2Connected[
                ConstantTable.GetInt(24972)], RawData);
            secondProbe.LogbufProbeConnected = ((uint)connectedBytes[ConstantTable.GetInt(24976)] << 
                ConstantTable.GetInt(24980)) + 
                connectedBytes[ConstantTable.GetInt(24984)];
            secondProbe.IndexProbeConnected = secondProbe.LogbufProbeConnected;
            swapBytes = SliceBuffer(tables.Probe2SwapSummary[
                ConstantTable.GetInt(24988)], tables.Probe2SwapSummary[
                ConstantTable.GetInt(24992)], RawData);
            secondProbe.SwapSummary = ((uint)swapBytes[ConstantTable.GetInt(24996)] << 
                ConstantTable.GetInt(25000)) + 
                ((uint)swapBytes[ConstantTable.GetInt(25004)] << 
                ConstantTable.GetInt(25008)) + 
                ((uint)swapBytes[ConstantTable.GetInt(25012)] << 
                ConstantTable.GetInt(25016)) + 
                swapBytes[ConstantTable.GetInt(25020)];
            // Read the SmartProbe EVENT_TYPE as a byte
            eventType = RawData[System.Convert.ToInt16(
                tables.Probe2EventType[
                ConstantTable.GetInt(25024)])];
            // Connect event
            if (eventType == ConstantTable.GetInt(25028))
            {
                // As for the first probe, a connect event reads nothing more.
                secondProbe.ProbeEvent = PROBE_EVENT_TYPE.PROBE_CONNECT;
            }
            // Read event
            else if (eventType == ConstantTable.GetInt(25036))
            {
                // The same date checks apply. Both the future limit and the baseline limit compare
                // only the Date parts, so the time of day never affects the result.
                secondProbe.ProbeEvent = PROBE_EVENT_TYPE.PROBE_READ;
                // Sensor mounted
                secondProbe.Sensorid = RawData[System.Convert.ToInt16(tables.Probe2SensorId[
                    ConstantTable.GetInt(25044)])];
                secondProbe.Productid = RawData[System.Convert.ToInt16(tables.Probe2ProductId[
                    ConstantTable.GetInt(25048)])];
                secondProbe.ModelName = GetErrorDescription(secondProbe.Productid);
                serialBytes = SliceBuffer(tables.Probe2SerialNumber[
                    ConstantTable.GetInt(25052)], tables.Probe2SerialNumber[
                    ConstantTable.GetInt(25056)], RawData);
                secondProbe.Serialnumber = ByteUtilities.EncodeSerialNumber(serialBytes);
                pcbaBytes = SliceBuffer(tables.Probe2PcbaDate[
                    ConstantTable.GetInt(25060)], tables.Probe2PcbaDate[
                    ConstantTable.GetInt(25064)], RawData);
                secondProbe.PcbaYear = pcbaBytes[ConstantTable.GetInt(25068)];
                secondProbe.PcbaWeek = pcbaBytes[ConstantTable.GetInt(25072)];
                calibrationBytes = SliceBuffer(tables.Probe2CalibrationDate[
                    ConstantTable.GetInt(25076)], tables.Probe2CalibrationDate[
                    ConstantTable.GetInt(25080)], RawData);
                // This uses the same decode path as the first probe, with the second probe's
                // slice.
                secondProbe.CalibratedOn = DecodeDate(ByteUtilities.BytesToUInt32(calibrationBytes));
                // Get the baseline date to compare calibration date to
                baselineDate = ByteUtilities.WeekToDate(
                    secondProbe.PcbaWeek, secondProbe.PcbaYear, ref dateValid);
                // Check that the calibration date is valid 
                if (!dateValid || secondProbe.PcbaWeek == 0 ||
                    secondProbe.PcbaYear == 0)
                {
                    // The second probe's date is reset under the same conditions as the first
                    // probe's.
                    secondProbe.CalibratedOn = DateTime.MinValue;
                }
                // If the date lies too far in the future OR
                else if (DateBefore.Invoke(secondProbe.CalibratedOn.Date,
                    DateTime.Today.Date.AddDays(ConstantTable.GetDouble(25084))) ||
                    // too far before the baseline date
                    TimeComparer.Invoke(secondProbe.CalibratedOn.Date.AddDays(ConstantTable.GetDouble(25092)), baselineDate.Date))
                {
                    // Place a minimum date
                    secondProbe.CalibratedOn = DateTime.MinValue;
                }
                secondProbe.Calinstallkey = RawData[System.Convert.ToInt16(tables.Probe2CalInstallKey[
                    ConstantTable.GetInt(25100)])];
            }
            // ECG event
            else if (eventType == ConstantTable.GetInt(25104))
            {
                // The second probe's ECG branch mirrors the first's, reading only MAC bytes.
                secondProbe.ProbeEvent = PROBE_EVENT_TYPE.PROBE_ECG;
                secondProbe.MacPrefix = SliceBuffer(tables.Probe2MacPrefix[
                    ConstantTable.GetInt(25112)], tables.Probe2MacPrefix[
                    ConstantTable.GetInt(25116)], RawData);
                secondProbe.MacSuffix = SliceBuffer(tables.Probe2MacSuffix[
                    ConstantTable.GetInt(25120)], tables.Probe2MacSuffix[
                    ConstantTable.GetInt(25124)], RawData);
            }
            // Unknown event type
            else
            {
                // As before, an unknown event type leaves the remaining fields at their defaults.
                secondProbe.ProbeEvent = PROBE_EVENT_TYPE.PROBE_UNKNOWN;
            }
            // The second probe is added in every case, after the first.
            productInfo.SmartProbes.Add(secondProbe);


            // If secure logging is supported
            if (SupportsSecureLogging())
            {
                // If filters are installed
                if (RawData[(int)tables.FiltersInstalled[
                    ConstantTable.GetInt(25132)]] == ConstantTable.GetInt(25136))
                {
                    // Add SmartProbe #1 filter to the Product info
                    SmartProbe firstFilter = new SmartProbe();
                    // Read the SmartProbe EVENT_TYPE as a byte
                    if (RawData[System.Convert.ToInt16(tables.Filter1EventType[
                        ConstantTable.GetInt(25140)])] == ConstantTable.GetInt(25144))
                    {
                        // ECG event
                        firstFilter.ProbeEvent = PROBE_EVENT_TYPE.PROBE_ECG;
                        // Filters decode only an ECG event or an unknown one; no connect or read
                        // branch exists for them.
                        firstFilter.MacPrefix = SliceBuffer(tables.Filter1MacPrefix[
                            ConstantTable.GetInt(25152)], tables.Filter1MacPrefix[
                            ConstantTable.GetInt(25156)], RawData);
                        firstFilter.MacSuffix = SliceBuffer(tables.Filter1MacSuffix[
                            ConstantTable.GetInt(25160)], tables.Filter1MacSuffix[
                            ConstantTable.GetInt(25164)], RawData);
                    }
                    else
                    {
                        // Unknown event type
                        firstFilter.ProbeEvent = PROBE_EVENT_TYPE.PROBE_UNKNOWN;
                    }
                    // The first filter is added whatever its event type, but only when secure
                    // logging is supported and the installed flag byte matches. Otherwise
                    // SmartProbeFilters is left as it was on entry.
                    productInfo.SmartProbeFilters.Add(firstFilter);

                    // Add SmartProbe #2 filter to the Product info
                    SmartProbe secondFilter = new SmartProbe();
                    // Read the SmartProbe EVENT_TYPE as a byte
                    if (RawData[System.Convert.ToInt16(tables.Filter2EventType[
                        ConstantTable.GetInt(25172)])] == ConstantTable.GetInt(25176))
                    {
                        // ECG event
                        secondFilter.ProbeEvent = PROBE_EVENT_TYPE.PROBE_ECG;
                        // The second filter reads its MAC bytes from its own Filter2 tables.
                        secondFilter.MacPrefix = SliceBuffer(tables.Filter2MacPrefix[
                            ConstantTable.GetInt(25184)], tables.Filter2MacPrefix[
                            ConstantTable.GetInt(25188)], RawData);
                        secondFilter.MacSuffix = SliceBuffer(tables.Filter2MacSuffix[
                            ConstantTable.GetInt(25192)], tables.Filter2MacSuffix[
                            ConstantTable.GetInt(25196)], RawData);
                    }
                    else
                    {
                        // Unknown event type
                        secondFilter.ProbeEvent = PROBE_EVENT_TYPE.PROBE_UNKNOWN;
                    }
                    // When the flag matches, both filters are added, first then second.
                    productInfo.SmartProbeFilters.Add(secondFilter);
                }
            }
        }

        // Convert language to the flag used by the firmware
        private int GetPdfLanguageFlag(PDF_LANGUAGE language)
        {
            // This value is returned for every language except the one checked below.
            int c = ConstantTable.GetInt(25204);
            // The comparison uses the enum's integer value, so renumbering PDF_LANGUAGE would
            // change which language maps to the alternate flag.
            if ((int)language == ConstantTable.GetInt(25208))
            {
                // Only this one language selects the alternate flag.
                c = ConstantTable.GetInt(25212);
            }
            // The flag is an int from ConstantTable, not a PDF_LANGUAGE value.
            return c;
        }
    }
}
