/*
 * Reads a device's configuration image into RawData, or parses an image already present when the
 * handle has a file, and decodes it into the caller's ProductInfo, returning an ERROR_CODES
 * result. For a device read it sizes the image and refreshes the register bytes through
 * EncodeBranch. It may then wait for an imminent recording before fetching the image, either in
 * one QueryResponse or block by block at the port's retry baud rate. A loop then fills pInfo from
 * RawData and ByteTable with times, start counts, serial number, channel info, flags and reading
 * counts, and can call ResolveHandle and parse again. Afterwards it allocates memory blocks,
 * converts sensor units, optionally decodes readings, and merges several late checks into the
 * returned error. Instance state such as RawData, ByteTable, LTStatus, UStatus, DataFlags,
 * ReadRepeat and ErrorCode carries results between steps, so their order matters.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
    /// <summary>
    /// Dravefen Device
    /// </summary>
    internal abstract partial class BranchInstruction : AbstractDeviceSession
    {
        /// <summary>
        /// Read configuration from dravefen device
        /// </summary>
        internal virtual ERROR_CODES ReadLoggerData(TableInitializer tables, ref ProductInfo pInfo, PortDriver port, DraveFenHandle draveFenHandle, bool readRepeat, bool ignoreRepeat, bool fromFile = false, bool ignoreLTStatus = false)
        {
            // Every local takes its starting value from the constant table, including the size,
            // the error and the retry, resolve, frame and lock switches. Later branches overwrite
            // them, so their meaning comes from how they are used below rather than from these
            // first values.
            uint fImageSize = (uint)ConstantTable.Get(56100);
            ERROR_CODES error = (ERROR_CODES)ConstantTable.Get(56104);
            bool resolveAgain = (byte)ConstantTable.Get(56108) != 0;
            bool frameFlag = ConstantTable.Get(56112) != 0;
            // Filled only by ParseFrame during a readRepeat device read. When hasFrame is set, its
            // bytes are later inserted into RawData by the padding step that follows the size
            // check.
            List<byte> frameBuffer = new List<byte>();
            bool hasFrame = ConstantTable.Get(56116) != 0;
            bool retry = (byte)ConstantTable.Get(56120) != 0;
            // Counts successful ResolveHandle passes that lead to another parse. The loop stops
            // once it reaches the table limit, even if retry is still set.
            short retryCount = (short)ConstantTable.Get(56124);
            bool lockedFlag = ConstantTable.Get(56128) != 0;
            bool resolved = (byte)ConstantTable.Get(56132) != 0;

            // HasFile selects the source of the image. Without a file, the device is queried and
            // RawData may be replaced. With a file, only ExtraFlagB is written and the existing
            // RawData is parsed as it stands.
            if (!draveFenHandle.HasFile)
            {
                // With readRepeat, a non-zero starting error returns at once. Otherwise
                // CalculateWriteAddress supplies the size and may also change pInfo, which it
                // receives by reference.
                if (readRepeat)
                {
                    if (error != 0)
                        return error;
                    fImageSize = CalculateWriteAddress(tables, ref pInfo);
                }

                /// Find number of bytes to read
                /// 
                if (fImageSize == 0u)
                {
                    // A zero size falls back by firmware. Inside the range it uses the extended
                    // size table. Outside it, the standard ImageSizes entry is used unless
                    // ignoreLTStatus is set, in which case the whole MemorySize is read.
                    if (FirmwareVersion > ConstantTable.Get(56136) && FirmwareVersion < ConstantTable.Get(56140))
                        fImageSize = tables.ExtendedImageSizes[ConstantTable.Get(56144)];
                    else if (!ignoreLTStatus)
                        fImageSize = tables.ImageSizes[ConstantTable.Get(56148)];
                    else
                        fImageSize = MemorySize;
                }

                // mustRead decides whether RawData can be reused without a device read. If either
                // of two LTStatus flags is set, a table value decides. Otherwise one calibration
                // byte is compared with a table value.
                bool mustRead;
                if (LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56152)) || LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56156)))
                    mustRead = ConstantTable.Get(56168) != 0;
                else
                    mustRead = CalibrationBytes[ConstantTable.Get(56160)] == ConstantTable.Get(56164);

                // Reuse requires no forced read, a call that is not fromFile, and RawData already
                // holding at least fImageSize bytes. For example, fImageSize 512 with
                // RawData.Count 600 skips all device access and only writes ExtraFlagA.
                if (!mustRead && !fromFile && fImageSize <= RawData.Count)
                {
                    ExtraFlagA = ConstantTable.Get(56564) != 0;
                }
                else
                {
                    // EncodeBranch fetches the register bytes. If it fails and ReadRepeat is
                    // already set, the handle's CacheValid is written; otherwise ReadRepeat itself
                    // is written. A table error is then returned. The same pattern follows the
                    // refetch after the recording wait and the short-image check.
                    if (!EncodeBranch(port, tables, ConstantTable.Get(56172) != 0))
                    {
                        if (ReadRepeat)
                            draveFenHandle.CacheValid = ConstantTable.Get(56176) != 0;
                        else
                            ReadRepeat = ConstantTable.Get(56180) != 0;
                        return (ERROR_CODES)ConstantTable.Get(56184);
                    }

                    // A communication error after the first fetch causes one pause and a second
                    // EncodeBranch. Its return value is ignored; only LastCommError is checked
                    // afterwards.
                    if (port.LastCommError != 0)
                    {
                        Thread.Sleep(ConstantTable.Get(56188));
                        EncodeBranch(port, tables, ConstantTable.Get(56192) != 0);
                    }
                    // Marks when the register bytes were taken. It is set again if the bytes are
                    // refetched after the recording wait.
                    RegRetrievalTime = DateTime.Now;

                    /// Stop if communication not ok
                    /// 
                    if (port.LastCommError != 0)
                    {
                        // A communication error that survives the second attempt writes the cache
                        // flag and puts the error name, a separator string and then the previous
                        // ErrorDetails into ErrorDetails before returning.
                        draveFenHandle.CacheValid = ConstantTable.Get(56196) != 0;
                        ReadingKind errCommErr = port.LastCommError;
                        string err = errCommErr.ToString() + StringTable.Get(473) + ErrorDetails;
                        ErrorDetails = err;
                        return (ERROR_CODES)ConstantTable.Get(56200);
                    }
                    // ControlFlags is decoded from the freshly fetched ByteTable, so this must
                    // come after EncodeBranch. The start-method logic in the parse loop uses it
                    // again.
                    ControlFlags = (SwitchFlags)ByteTable[Convert.ToInt32(tables.ControlRegister[ConstantTable.Get(56204)])];

                    // For one firmware value with a control bit clear, differing states of two
                    // UStatus permission bits trigger ReadSingle and then a fresh
                    // ReadProductStatus. Each returns its error at once if non-zero.
                    if (FirmwareVersion == ConstantTable.Get(56208) && !ControlFlags.HasFlag((SwitchFlags)ConstantTable.Get(56212)))
                    {
                        if (UStatus.HasFlag((PermissionFlags)ConstantTable.Get(56216)) != UStatus.HasFlag((PermissionFlags)ConstantTable.Get(56220)))
                        {
                            error = ReadSingle(port, (byte)ConstantTable.Get(56224), tables.Values[ConstantTable.Get(56228)]);
                            if (error != 0)
                                return error;

                            error = ReadProductStatus(port);
                            if (error != 0)
                                return error;
                        }
                    }

                    // For one firmware value during a readRepeat call, a status register decides
                    // whether a frame must be fetched. A status list no longer than a table length
                    // is not indexed; a table fallback byte is used instead.
                    if (readRepeat && FirmwareVersion == ConstantTable.Get(56232))
                    {
                        List<byte> status = draveFenHandle.Channel.ReadData(tables.StatusRegister[ConstantTable.Get(56236)], tables.StatusRegister[ConstantTable.Get(56240)], (StepCode)ConstantTable.Get(56244), (byte)ConstantTable.Get(56248), (ushort)ConstantTable.Get(56252));
                        byte statusByte = (byte)(status.Count <= ConstantTable.Get(56256) ? ConstantTable.Get(56260) : status[ConstantTable.Get(56264)]);
                        if (statusByte > ConstantTable.Get(56268))
                        {
                            // ParseFrame fills frameBuffer, hasFrame and frameFlag through ref.
                            // Its result goes into ErrorCode and ends the method when non-zero.
                            ErrorCode = ParseFrame(tables, draveFenHandle, ref frameBuffer, ref hasFrame, ref frameFlag);
                            if (ErrorCode != 0)
                                return ErrorCode;
                        }
                    }

                    // For another firmware value without a given permission bit, a control
                    // register is checked through VerifyResponse. The product status is then
                    // re-read, and any error is returned.
                    if (FirmwareVersion == ConstantTable.Get(56272) && !UStatus.HasFlag((PermissionFlags)ConstantTable.Get(56276)))
                    {
                        port.VerifyResponse(tables.ControlRegister[ConstantTable.Get(56280)], (byte)ConstantTable.Get(56284), ConstantTable.Get(56288) != 0);
                        error = ReadProductStatus(port);
                        if (error != 0)
                            return error;
                    }

                    /// Wait for the logger when it is about to record
                    /// 
                    if (FirmwareVersion < ConstantTable.Get(56292) &&
                        (LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56296)) ||
                         LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56300)) ||
                         LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56304))) &&
                        LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56308)) && readRepeat)
                    {
                        // The recording wait applies only to firmware below a table limit, with
                        // one of three mode flags plus a further flag in LTStatus, and only when
                        // readRepeat is requested. The threshold scales with fImageSize, and
                        // different table factors are used when ReadRepeat is set.
                        short threshold = (short)(fImageSize / (uint)ConstantTable.Get(56312) + ConstantTable.Get(56316));
                        if (ReadRepeat)
                            threshold = (short)(fImageSize / (uint)ConstantTable.Get(56320) + ConstantTable.Get(56324));

                        // Both values are decoded from ByteTable slices whose starts and lengths
                        // come from register tables. The clock slice is shifted by table offsets
                        // at both its start and its length.
                        uint elapsed = ByteUtilities.BytesToUInt32(ByteTable.GetRange(Convert.ToInt32(tables.ElapsedRegister[ConstantTable.Get(56328)]),
                                                                                       Convert.ToInt32(tables.ElapsedRegister[ConstantTable.Get(56332)])).ToArray());
                        uint clock = ByteUtilities.BytesToUInt32(ByteTable.GetRange(Convert.ToInt32(tables.ClockRegister[ConstantTable.Get(56336)] + (uint)ConstantTable.Get(56340)),
                                                                                     Convert.ToInt32(tables.ClockRegister[ConstantTable.Get(56344)] - (uint)ConstantTable.Get(56348))).ToArray());
                        // waitTime is elapsed minus clock. The sleep happens only when waitTime
                        // lies strictly between a table lower bound and the threshold. For
                        // example, elapsed 100, clock 95 and threshold 20 give 5; if 5 passes the
                        // lower bound, the code sleeps (5 plus a table addend) times a table
                        // factor milliseconds.
                        int waitTime = Convert.ToInt32((long)elapsed - Convert.ToInt32(clock));
                        if (waitTime < threshold && waitTime > ConstantTable.Get(56352))
                        {
                            waitTime = (waitTime + ConstantTable.Get(56356)) * ConstantTable.Get(56360);
                            Thread.Sleep(waitTime);
                            // After the sleep, the interface info is refreshed and the registers
                            // are fetched again, so later steps see the device state after the
                            // wait. A failure uses the same ReadRepeat and CacheValid handling as
                            // the first fetch.
                            port.GetInterfaceInfo(draveFenHandle.interfaceInfo, (ushort)ConstantTable.Get(56364));
                            if (!EncodeBranch(port, tables, ConstantTable.Get(56368) != 0))
                            {
                                if (ReadRepeat)
                                    draveFenHandle.CacheValid = ConstantTable.Get(56372) != 0;
                                else
                                    ReadRepeat = ConstantTable.Get(56376) != 0;
                                return (ERROR_CODES)ConstantTable.Get(56380);
                            }
                            RegRetrievalTime = DateTime.Now;
                        }
                    }

                    // Start time for the optional timing entry written to the session log after
                    // the read.
                    DateTime readStart = DateTime.Now;
                    // Inside this firmware range the image comes from BuildRequestPacket and the
                    // handle's cache flag is written. Other firmware goes through the ReadBytes
                    // and QueryResponse paths below.
                    if (FirmwareVersion > ConstantTable.Get(56384) && FirmwareVersion < ConstantTable.Get(56388))
                    {
                        RawData = BuildRequestPacket(port, Convert.ToInt32(fImageSize), tables);
                        draveFenHandle.CacheValid = ConstantTable.Get(56392) != 0;
                    }
                    else
                    {
                        // When readRepeat is set without ignoreRepeat and either of two LTStatus
                        // flags is on, ReadBytes is called on the channel before the image read.
                        // Its result is discarded.
                        if (readRepeat && !ignoreRepeat &&
                            (LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56396)) || LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56400))))
                        {
                            draveFenHandle.Channel.ReadBytes((byte)ConstantTable.Get(56404), (ushort)ConstantTable.Get(56408));
                        }

                        // Without ReadRepeat, the whole image is requested in one QueryResponse
                        // with a table-selected speed. Convert.ToUInt16 throws OverflowException
                        // if fImageSize exceeds 65535.
                        if (!ReadRepeat)
                        {
                            RawData = port.QueryResponse((uint)ConstantTable.Get(56412), Convert.ToUInt16(fImageSize), draveFenHandle,
                                                         (ushort)ConstantTable.Get(56416), (byte)ConstantTable.Get(56420),
                                                         (INTERFACE_SPEED)ConstantTable.Get(56424), ConstantTable.Get(56428) != 0);
                        }
                        else
                        {
                            /// Read block by block at the retry speed
                            /// 
                            RawData.Clear();
                            // Block mode clears RawData and appends chunks read at
                            // port.RetryBaudRate, while remaining counts the bytes still owed.
                            // Full chunks are requested while remaining is above a table size, and
                            // the last request uses remaining itself. With chunk length L and
                            // fImageSize 2L + 88, the reads are L, L and then 88 bytes.
                            uint remaining = fImageSize;
                            for (ushort block = (ushort)ConstantTable.Get(56432);
                                 block < fImageSize / (uint)ConstantTable.Get(56500) + ConstantTable.Get(56504);
                                 block = (ushort)(block + ConstantTable.Get(56496)))
                            {
                                // Before every block after the first, the code waits while the
                                // handle is Locked. Once the count passes a table limit it writes
                                // CacheValid, but it keeps sleeping, because the loop ends only
                                // when Locked clears.
                                if (block != 0)
                                {
                                    int waitCount = ConstantTable.Get(56436);
                                    while (draveFenHandle.Locked)
                                    {
                                        Thread.Sleep(ConstantTable.Get(56440));
                                        waitCount = waitCount + ConstantTable.Get(56444);
                                        if (waitCount > ConstantTable.Get(56448))
                                            draveFenHandle.CacheValid = ConstantTable.Get(56452) != 0;
                                    }
                                }

                                // Each block's device address is its index times a table stride.
                                // block is a ushort, so the stride product is computed in int
                                // before the cast to uint.
                                uint address = (uint)(block * ConstantTable.Get(56456));
                                if (remaining > (uint)ConstantTable.Get(56460))
                                {
                                    RawData.AddRange(port.QueryResponse(address, (ushort)ConstantTable.Get(56464), draveFenHandle,
                                                                        (ushort)ConstantTable.Get(56468), (byte)ConstantTable.Get(56472),
                                                                        port.RetryBaudRate, ConstantTable.Get(56476) != 0));
                                    remaining -= (uint)ConstantTable.Get(56480);
                                }
                                else
                                {
                                    // Final partial block: only the remaining bytes are requested,
                                    // cast to ushort for the request length.
                                    RawData.AddRange(port.QueryResponse(address, (ushort)remaining, draveFenHandle,
                                                                        (ushort)ConstantTable.Get(56484), (byte)ConstantTable.Get(56488),
                                                                        port.RetryBaudRate, ConstantTable.Get(56492) != 0));
                                }
                            }
                        }
                    }

                    // ExtraFlagA is written from the table after a device read; the reuse path
                    // writes it from a different entry. Later it chooses between fresh download
                    // time and clock offset, or the values kept on the handle and instance.
                    ExtraFlagA = ConstantTable.Get(56508) != 0;

                    /// Log the read timing
                    /// 
                    if (DeviceSettings2.Instance.LogSyncRead)
                    {
                        // Runs only when LogSyncRead is enabled. The duration is formatted with a
                        // table format string, and the parts are placed at table-given indexes:
                        // device id, firmware, revision, duration and RawData.Count. They are then
                        // concatenated into one session log entry.
                        double elapsedMs = DateTime.Now.Subtract(readStart).TotalMilliseconds;
                        string duration = Convert.ToString(elapsedMs.ToString(StringTable.Get(7667))) + StringTable.Get(7670);
                        string[] parts = new string[ConstantTable.Get(56512)];
                        parts[ConstantTable.Get(56516)] = ByteUtilities.GetDefaultString();
                        parts[ConstantTable.Get(56520)] = StringTable.Get(7675);
                        parts[ConstantTable.Get(56524)] = DeviceID.ToString();
                        parts[ConstantTable.Get(56528)] = StringTable.Get(473);
                        parts[ConstantTable.Get(56532)] = FirmwareVersion.ToString();
                        parts[ConstantTable.Get(56536)] = StringTable.Get(240);
                        parts[ConstantTable.Get(56540)] = RevisionMajor.ToString();
                        parts[ConstantTable.Get(56544)] = RevisionMinor.ToString();
                        parts[ConstantTable.Get(56548)] = StringTable.Get(10321);
                        parts[ConstantTable.Get(56552)] = duration;
                        parts[ConstantTable.Get(56556)] = StringTable.Get(10362);
                        parts[ConstantTable.Get(56560)] = RawData.Count.ToString();
                        ByteUtilities.AppendSessionLog(string.Concat(parts));
                    }
                }

                // This size check covers both reused and freshly read data. Fewer bytes than
                // fImageSize updates ReadRepeat or CacheValid as after a failed fetch, then
                // returns a table error.
                if (RawData.Count < fImageSize)
                {
                    if (ReadRepeat)
                        draveFenHandle.CacheValid = ConstantTable.Get(56568) != 0;
                    else
                        ReadRepeat = ConstantTable.Get(56572) != 0;
                    return (ERROR_CODES)ConstantTable.Get(56576);
                }

                // For one firmware value with a fetched frame, RawData is padded with a fill byte
                // up to MemorySize minus a table margin. The frame bytes are appended, and the
                // result is padded again to MemorySize. If RawData was shorter, this puts the
                // frame just below the MemorySize tail.
                if (FirmwareVersion == ConstantTable.Get(56580) && hasFrame)
                {
                    if (RawData.Count < MemorySize - (uint)ConstantTable.Get(56584))
                    {
                        for (int index = RawData.Count; index < MemorySize - (uint)ConstantTable.Get(56596); index = index + ConstantTable.Get(56592))
                        {
                            RawData.Add((byte)ConstantTable.Get(56588));
                        }
                    }

                    RawData.AddRange(frameBuffer);
                    for (int index = RawData.Count; index < MemorySize; index = index + ConstantTable.Get(56604))
                    {
                        RawData.Add((byte)ConstantTable.Get(56600));
                    }
                }
            }
            else
            {
                // A file-backed handle skips all device access; only ExtraFlagB is written before
                // parsing.
                ExtraFlagB = ConstantTable.Get(56608) != 0;
            }

            // Each pass rebuilds pInfo from RawData. The loop ends when retry is written at the
            // end of a pass, through break after a failed resolve, or through one of the returns.
            // A successful ResolveHandle without readRepeat increments retryCount and parses
            // again.
            while (retry && retryCount < ConstantTable.Get(57340))
            {
                /// Read thread calculations
                /// 
                ParseResponse(tables);

                // LogBufferSize copies DataOffsetC right after ParseResponse, before DataOffsetC
                // may be replaced further down. The MaxReadings calculation uses this earlier
                // copy.
                LogBufferSize = DataOffsetC;
                SelectedScale = draveFenHandle.CurrentScale;

                /// Take form version
                /// 
                FormatVersion = RawData[Convert.ToInt32(tables.FormatVersionRegister[ConstantTable.Get(56612)])];

                /// Take memory source
                /// 
                MemorySource = (SampleState)ConstantTable.Get(56616);

                /// Take Data flags
                /// 
                DataFlags = (DATA_FLAGS)Convert.ToInt32(RawData[Convert.ToInt32(tables.DataFlagsRegister[ConstantTable.Get(56620)])]);

                /// Take Alert Control flags
                /// 
                AlertControl = (OptionFlags)Convert.ToInt32(RawData[Convert.ToInt32(tables.AlertControlRegister[ConstantTable.Get(56624)])]);

                // If CalibrationApplied is false on a device read, the verification and error step
                // below runs. If IsLocked is false, the resolve branch at the end of the pass is
                // forced.
                CalibrationApplied = VerifySignature(tables);
                IsLocked = IsValidResponse(tables);

                if (!draveFenHandle.HasFile && !CalibrationApplied)
                {
                    // Only for a fresh read outside ReadRepeat mode. Up to compareLength bytes,
                    // capped at a table maximum, are read again from a table address and compared
                    // with RawData at a table step. Any mismatch writes ReadRepeat and returns an
                    // error. Any exception during the reread is swallowed and parsing continues.
                    if (!ReadRepeat && ExtraFlagA)
                    {
                        ushort compareLength = Convert.ToUInt16(fImageSize);
                        if (compareLength > ConstantTable.Get(56628))
                            compareLength = (ushort)ConstantTable.Get(56632);
                        try
                        {
                            List<byte> regs2 = port.ReadFromAddress((uint)ConstantTable.Get(56636), compareLength);
                            for (int i = ConstantTable.Get(56640); i < regs2.Count; i = i + ConstantTable.Get(56652))
                            {
                                if (RawData[i] != regs2[i])
                                {
                                    ReadRepeat = ConstantTable.Get(56644) != 0;
                                    return (ERROR_CODES)ConstantTable.Get(56648);
                                }
                            }
                        }
                        catch
                        { }
                    }
                    // A missing calibration records a table error. For one firmware value, a call
                    // without readRepeat writes resolveAgain, and a readRepeat call ORs a table
                    // bit into DataFlags instead.
                    error = (ERROR_CODES)ConstantTable.Get(56656);
                    if (FirmwareVersion == ConstantTable.Get(56660))
                    {
                        if (!readRepeat)
                            resolveAgain = (byte)ConstantTable.Get(56664) != 0;
                        else
                            DataFlags = (DATA_FLAGS)((int)DataFlags | ConstantTable.Get(56668));
                    }
                }

                // Downloaded is stored as UTC, and DownloadedTimeZone is UTC minus local time in
                // minutes; at UTC+2 it comes out near -120. New values are taken for fresh reads,
                // and for file images with no stored download time. Otherwise the handle's Product
                // values are copied.
                PCCurrentDate = DateTime.Now;
                if (!FromFile)
                {
                    if (ExtraFlagA)
                    {
                        pInfo.Downloaded = DateTime.UtcNow;
                        pInfo.DownloadedTimeZone = Convert.ToInt32((pInfo.Downloaded - PCCurrentDate).TotalMinutes);
                    }
                    else
                    {
                        pInfo.Downloaded = draveFenHandle.Product.Downloaded;
                        pInfo.DownloadedTimeZone = draveFenHandle.Product.DownloadedTimeZone;
                    }
                }
                else
                {
                    if (draveFenHandle.Product.Downloaded == DateTime.MinValue)
                    {
                        pInfo.Downloaded = DateTime.UtcNow;
                        pInfo.DownloadedTimeZone = Convert.ToInt32((pInfo.Downloaded - PCCurrentDate).TotalMinutes);
                    }
                    else
                    {
                        pInfo.Downloaded = draveFenHandle.Product.Downloaded;
                        pInfo.DownloadedTimeZone = draveFenHandle.Product.DownloadedTimeZone;
                    }
                }

                // For firmware below a table limit, the logger clock is read from ByteTable as
                // seconds and added to BaseTimestamp to give LoggerDate.
                if (FirmwareVersion < ConstantTable.Get(56672))
                {
                    /// Calculate time difference in seconds between PC clock & logger clock
                    /// 
                    uint loggerSeconds = ByteUtilities.BytesToUInt32(ByteTable.GetRange(Convert.ToInt32(tables.ClockRegister[ConstantTable.Get(56676)]),
                                                                                         Convert.ToInt32(tables.ClockRegister[ConstantTable.Get(56680)])).ToArray());
                    TimeSpan loggerTs = TimeSpan.FromSeconds(loggerSeconds);
                    LoggerDate = ProtocolTimings.BaseTimestamp + loggerTs;

                    if (ExtraFlagA)
                    {
                        // The offset compares time of day only. PC 12:00:30 against logger
                        // 12:00:00 gives 30, while 23:59:50 against 00:00:10 gives 86380. Without
                        // a fresh read, the earlier LoggerOffset is reused.
                        int offset = Convert.ToInt32((PCCurrentDate.TimeOfDay - LoggerDate.TimeOfDay).TotalSeconds);
                        pInfo.ClockOffset = offset;
                        LoggerOffset = offset;
                    }
                    else
                    {
                        pInfo.ClockOffset = LoggerOffset;
                    }
                }

                pInfo.DeviceType = DeviceID;
                pInfo.DeviceModel = DeviceModel;
                pInfo.ProductID = ProductName;
                // Each chained assignment stores the same register-table value both in pInfo and
                // in an instance field.
                pInfo.MaxChannelInfo = ChannelInfoBytes = Convert.ToUInt16(tables.ChannelInfoRegister[ConstantTable.Get(56684)]);
                pInfo.MaxUserInfo = UserInfoBytes = Convert.ToUInt16(tables.UserInfoRegister[ConstantTable.Get(56688)]);
                pInfo.MaxPassword = PasswordBytes = Convert.ToUInt16(tables.PasswordRegister[ConstantTable.Get(56692)]);
                pInfo.ChannelID = Convert.ToUInt16(RawData[Convert.ToInt32(tables.ChannelIdRegister[ConstantTable.Get(56696)])]);
                // The code page is mapped from one raw byte by GetCodePage before being stored as
                // uint.
                pInfo.CodePage = Convert.ToUInt32(ByteUtilities.GetCodePage(Convert.ToUInt16(RawData[Convert.ToInt32(tables.CodePageRegister[ConstantTable.Get(56700)])])));
                pInfo.MaxStartsConfig = Convert.ToUInt32(RawData[Convert.ToInt32(tables.MaxStartsRegister[ConstantTable.Get(56704)])]);

                /// Take the number of Starts
                /// 
                uint numberOfStarts = ByteUtilities.BytesToUInt32(SliceBuffer(tables.StartCountRegister[ConstantTable.Get(56708)], tables.StartCountRegister[ConstantTable.Get(56712)], RawData));
                // NumberOfStarts is the raw counter minus a base. The base is a table value when
                // MaxStartsConfig is at or below a table limit; otherwise it is read from RawData.
                // For example, counter 12 with base 10 gives 2. The result is capped by a table
                // maximum further down.
                int startBase;
                if (pInfo.MaxStartsConfig <= (uint)ConstantTable.Get(56716))
                    startBase = ConstantTable.Get(56720);
                else
                    startBase = (int)ByteUtilities.BytesToUInt32(SliceBuffer(tables.StartBaseRegister[ConstantTable.Get(56724)], tables.StartBaseRegister[ConstantTable.Get(56728)], RawData));
                pInfo.NumberOfStarts = numberOfStarts - (uint)startBase;
                pInfo.NumReadingsConfig = ByteUtilities.BytesToUInt32(SliceBuffer(tables.ReadingsConfigRegister[ConstantTable.Get(56732)], tables.ReadingsConfigRegister[ConstantTable.Get(56736)], RawData));
                // Fixed table limits and the instance's interval limits are set here. The firmware
                // range branch below may override MaxDurationLimit and DurationLimit.
                pInfo.MaxDurationLimit = (uint)ConstantTable.Get(56740);
                pInfo.MaxStartDelay = (uint)ConstantTable.Get(56744);
                pInfo.MinLogInterval = MinLogInterval;
                pInfo.MaxLogInterval = MaxLogInterval;
                pInfo.MaxRecordDelay = MaxRecordDelay;
                pInfo.MaxNumberSensors = (ushort)ConstantTable.Get(56748);
                if (pInfo.NumberOfStarts > (uint)ConstantTable.Get(56752))
                    pInfo.NumberOfStarts = (uint)ConstantTable.Get(56756);

                // DurationLimit is read from RawData only when its register table entry is
                // non-zero; otherwise pInfo keeps its incoming value.
                if (tables.DurationLimitRegister[ConstantTable.Get(56760)] != 0u)
                    pInfo.DurationLimit = Convert.ToUInt32(RawData[Convert.ToInt32(tables.DurationLimitRegister[ConstantTable.Get(56764)])]);

                // LogSize is also used in the MaxReadings calculation for older firmware further
                // down.
                LogSize = tables.ImageSizes[ConstantTable.Get(56768)];

                String serialNumber;
                // When the serial register matches a table marker, the serial is the
                // nibble-encoded slice, shortened by a table amount, followed by the decimal value
                // of a following byte. That number gets a table string prefix when its length
                // equals a table length. Otherwise the whole slice is nibble-encoded.
                if (tables.SerialNumberRegister[ConstantTable.Get(56772)] == ConstantTable.Get(56776))
                {
                    pInfo.SerialNumber = ByteUtilities.EncodeNibbles(SliceBuffer(tables.SerialNumberRegister[ConstantTable.Get(56780)],
                                                                                 tables.SerialNumberRegister[ConstantTable.Get(56784)] - (uint)ConstantTable.Get(56788),
                                                                                 RawData), ConstantTable.Get(56792) != 0);
                    serialNumber = Convert.ToInt32(RawData[Convert.ToInt32(tables.SerialNumberRegister[ConstantTable.Get(56796)] + (uint)ConstantTable.Get(56800))]).ToString();
                    if (serialNumber.Length == ConstantTable.Get(56804))
                        serialNumber = StringTable.Get(4048) + serialNumber;
                    pInfo.SerialNumber += serialNumber;
                }
                else
                    pInfo.SerialNumber = ByteUtilities.EncodeNibbles(SliceBuffer(tables.SerialNumberRegister[ConstantTable.Get(56808)],
                                                                                 tables.SerialNumberRegister[ConstantTable.Get(56812)],
                                                                                 RawData), ConstantTable.Get(56816) != 0);
                // The instance keeps the same serial string that goes into pInfo.
                SerialNumber = pInfo.SerialNumber;

                // Channel info is the slice cut at its first zero byte. If it is empty, or equal
                // to either of two table strings, the serial number is used instead.
                byte[] b = ByteUtilities.TrimAtZeroByte(SliceBuffer(tables.ChannelInfoRegister[ConstantTable.Get(56820)], tables.ChannelInfoRegister[ConstantTable.Get(56824)], RawData));
                if (b != null)
                    pInfo.ChannelInfo = ByteUtilities.NormalizeSerial(b);
                if (pInfo.ChannelInfo.Length == 0 || pInfo.ChannelInfo == StringTable.Get(4051) || pInfo.ChannelInfo == StringTable.Get(4072))
                    pInfo.ChannelInfo = pInfo.SerialNumber;

                // Inside this firmware range, the record type and profile come from RawData, and
                // the start method and readings count are fixed, with MaxBuffer for one firmware.
                // The duration limit is read from an alternate register, and three firmware values
                // each get their own MaxDurationLimit.
                if (FirmwareVersion > ConstantTable.Get(56828) && FirmwareVersion < ConstantTable.Get(56832))
                {
                    ExtraInfo = (ResultKind)RawData[Convert.ToInt32(tables.RecordTypeRegister[ConstantTable.Get(56836)])];
                    TICProfile = Convert.ToUInt16(ByteUtilities.BytesToUInt32(SliceBuffer(tables.ProfileRegister[ConstantTable.Get(56840)], tables.ProfileRegister[ConstantTable.Get(56844)], RawData)));
                    pInfo.StartMethod = (START_METHOD)ConstantTable.Get(56848);
                    pInfo.NumReadingsConfig = (uint)ConstantTable.Get(56852);
                    if (FirmwareVersion == ConstantTable.Get(56856))
                        pInfo.NumReadingsConfig = MaxBuffer;
                    pInfo.DurationLimit = Convert.ToUInt32(RawData[Convert.ToInt32(tables.AltDurationLimitRegister[ConstantTable.Get(56860)])]);
                    if (FirmwareVersion == ConstantTable.Get(56864))
                        pInfo.MaxDurationLimit = (uint)ConstantTable.Get(56868);
                    if (FirmwareVersion == ConstantTable.Get(56872))
                        pInfo.MaxDurationLimit = (uint)ConstantTable.Get(56876);
                    if (FirmwareVersion == ConstantTable.Get(56880))
                        pInfo.MaxDurationLimit = (uint)ConstantTable.Get(56884);

                    // elapsedMinutes comes from ByteTable, not RawData. Zero and a table sentinel
                    // mean no start time. Otherwise RecordStart is Downloaded minus the elapsed
                    // span minus DownloadedTimeZone minutes. With no extra hour or second parts:
                    // 10:00 UTC, 90 minutes and zone -120 give 10:00 - 1:30 + 2:00 = 10:30.
                    uint elapsedMinutes = ByteUtilities.BytesToUInt32(SliceBuffer(tables.ElapsedMinutesRegister[ConstantTable.Get(56888)], tables.ElapsedMinutesRegister[ConstantTable.Get(56892)], ByteTable));
                    if (elapsedMinutes != 0u && elapsedMinutes != ConstantTable.Get(56896))
                    {
                        pInfo.RecordStart = pInfo.Downloaded
                                            - new TimeSpan(ConstantTable.Get(56900), Convert.ToInt32(elapsedMinutes), ConstantTable.Get(56904))
                                            - TimeSpan.FromMinutes(pInfo.DownloadedTimeZone);
                        // For one device model only Finish is set from RecordStart. Other models
                        // also get TimeZone and FirstReading. LastReading is RecordStart plus
                        // minutes from LastReadingRegister, and Finish takes that value.
                        if (DeviceModel == (DEVICE_TYPE)ConstantTable.Get(56908))
                        {
                            pInfo.Finish = pInfo.RecordStart;
                        }
                        else
                        {
                            pInfo.TimeZone = pInfo.DownloadedTimeZone;
                            pInfo.FirstReading = pInfo.RecordStart;
                            pInfo.LastReading = pInfo.RecordStart + TimeSpan.FromMinutes(
                                                ByteUtilities.BytesToUInt32(SliceBuffer(tables.LastReadingRegister[ConstantTable.Get(56912)], tables.LastReadingRegister[ConstantTable.Get(56916)], RawData)));
                            pInfo.Finish = pInfo.LastReading;
                        }
                    }
                }
                else
                {
                    // Outside the range, the start method depends on an LTStatus flag. For one
                    // firmware value above a revision, later checks of permissions and control
                    // flags can override it, and the ControlFlags check comes last, so it wins.
                    if (LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56920)))
                        pInfo.StartMethod = (START_METHOD)ConstantTable.Get(56924);
                    else
                        pInfo.StartMethod = (START_METHOD)ConstantTable.Get(56928);

                    if (FirmwareVersion == ConstantTable.Get(56932) && RevisionMajor > ConstantTable.Get(56936))
                    {
                        pInfo.StartMethodSupported |= (START_METHOD)ConstantTable.Get(56940);
                        if (UStatus.HasFlag((PermissionFlags)ConstantTable.Get(56944)) && LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56948)))
                            pInfo.StartMethod = (START_METHOD)ConstantTable.Get(56952);
                        if (ControlFlags.HasFlag((SwitchFlags)ConstantTable.Get(56956)))
                            pInfo.StartMethod = (START_METHOD)ConstantTable.Get(56960);
                    }

                    // The base time is seconds since BaseTimestamp read from RawData, and it
                    // becomes Finish for this firmware group.
                    TimeSpan timeSince = TimeSpan.FromSeconds(ByteUtilities.BytesToUInt32(SliceBuffer(tables.BaseTimeRegister[ConstantTable.Get(56964)], tables.BaseTimeRegister[ConstantTable.Get(56968)], RawData)));
                    BaseTime = ProtocolTimings.BaseTimestamp + timeSince;
                    pInfo.Finish = BaseTime;
                }

                ReadPasswords(tables, ref pInfo);
                pInfo.StartMethodSupported = GetStartMethod();

                // Both values are converted to int before subtracting, so the result can go
                // negative, and it is then raised to a table minimum. For example, max 20 with 5
                // starts gives 15. At or below a table limit, StartsRemaining is a fixed table
                // value.
                if (pInfo.MaxStartsConfig > (uint)ConstantTable.Get(56972))
                {
                    pInfo.StartsRemaining = Convert.ToInt32(pInfo.MaxStartsConfig) - Convert.ToInt32(pInfo.NumberOfStarts);
                    if (pInfo.StartsRemaining < ConstantTable.Get(56976))
                        pInfo.StartsRemaining = ConstantTable.Get(56980);
                }
                else
                {
                    pInfo.StartsRemaining = ConstantTable.Get(56984);
                }

                if (LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56988)))
                    pInfo.ReadingsFlag |= (READING_FLAGS)ConstantTable.Get(56992);
                if (LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(56996)))
                    pInfo.ReadingsFlag |= (READING_FLAGS)ConstantTable.Get(57000);

                // DAControl combines a high byte shifted left by a table amount with a low byte.
                // With a shift of 8, high 0x01 and low 0x20 give 0x0120. For three firmware
                // values, a RAM check byte is also shifted and ORed in.
                pInfo.DAControl = (DACONTROL_FLAGS)Convert.ToUInt16((RawData[Convert.ToInt32(tables.DAControlHighRegister[ConstantTable.Get(57004)])] << ConstantTable.Get(57008)) +
                                                                    RawData[Convert.ToInt32(tables.DAControlLowRegister[ConstantTable.Get(57012)])]);
                if (FirmwareVersion == ConstantTable.Get(57016) || FirmwareVersion == ConstantTable.Get(57020) || FirmwareVersion == ConstantTable.Get(57024))
                {
                    pInfo.DAControl = (DACONTROL_FLAGS)((int)pInfo.DAControl | RawData[Convert.ToInt32(tables.RamCheckRegister[ConstantTable.Get(57028)])] << ConstantTable.Get(57032));
                }

                /// Take start delay and logging interval
                /// 
                pInfo.StartDelay = ByteUtilities.BytesToUInt32(SliceBuffer(tables.StartDelayRegister[ConstantTable.Get(57036)], tables.StartDelayRegister[ConstantTable.Get(57040)], RawData)) * (uint)ConstantTable.Get(57044);

                // Start delay and log interval are raw counters scaled by table factors. For older
                // firmware TimeZone is the byte read as sbyte times a factor, so 0xF8 counts as -8
                // before scaling.
                pInfo.LogInterval = ByteUtilities.BytesToUInt32(SliceBuffer(tables.LogIntervalRegister[ConstantTable.Get(57048)], tables.LogIntervalRegister[ConstantTable.Get(57052)], RawData)) * (uint)ConstantTable.Get(57056);

                if (FirmwareVersion < ConstantTable.Get(57060))
                    pInfo.TimeZone = (sbyte)RawData[Convert.ToInt32(tables.TimeZoneRegister[ConstantTable.Get(57064)])] * ConstantTable.Get(57068);

                // A zero log interval is replaced by a table default and recorded in error. Later
                // results only fill error while it is zero, apart from the explicit overrides near
                // the end.
                if (pInfo.LogInterval == 0u)
                {
                    pInfo.LogInterval = (uint)ConstantTable.Get(57072);
                    error = (ERROR_CODES)ConstantTable.Get(57076);
                }

                // A DataOffsetC above the entry capacity, or equal to zero, is replaced by the
                // remaining-buffer value. LogBufferSize already holds the earlier value.
                if (DataOffsetC > ComputeEntryCapacity(tables) || DataOffsetC == 0u)
                {
                    DataOffsetC = ComputeRemainingBuffer(tables);
                }

                /// Device Flags
                ///
                pInfo.DeviceFlags = (DEVICE_FLAGS)ConstantTable.Get(57080);
                // DeviceFlags starts from a table base. Bits are then added from LTStatus, from
                // DataFlags, from a zero DataOffsetE, and from firmware and revision checks, each
                // test independent of the others.
                if (LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(57084)))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57088);
                if (!DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(57092)))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57096);
                if (DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(57100)))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57104);
                if (DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(57108)))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57112);
                if (DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(57116)))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57120);
                if (DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(57124)))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57128);
                if (DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(57132)))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57136);
                if (DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(57140)))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57144);
                if (!LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(57148)) && DataOffsetE == 0u)
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57152);
                if (FirmwareVersion != ConstantTable.Get(57156) || RevisionMajor >= ConstantTable.Get(57160))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57164);
                if (LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(57168)) &&
                    (LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(57172)) ||
                     LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(57176)) ||
                     LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(57180))))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57184);
                if (DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(57188)))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)(ConstantTable.Get(57192) | ConstantTable.Get(57196));

                // A format-version gate by firmware either adds a capability bit or masks
                // DeviceFlags with a table value, which can clear bits set above.
                if ((FirmwareVersion == ConstantTable.Get(57200) && FormatVersion > ConstantTable.Get(57204)) ||
                    (FirmwareVersion == ConstantTable.Get(57208) && FormatVersion > ConstantTable.Get(57212)) ||
                    (FirmwareVersion > ConstantTable.Get(57216) && FirmwareVersion < ConstantTable.Get(57220)))
                    pInfo.DeviceFlags |= (DEVICE_FLAGS)ConstantTable.Get(57224);
                else
                    pInfo.DeviceFlags &= (DEVICE_FLAGS)ConstantTable.Get(57228);

                // StoppedLogging is written only when a DeviceFlags bit and an LTStatus flag are
                // both clear.
                if (!pInfo.DeviceFlags.HasFlag((DEVICE_FLAGS)ConstantTable.Get(57232)) && !LTStatus.HasFlag((ModuleFlags)ConstantTable.Get(57236)))
                    StoppedLogging = ConstantTable.Get(57240) != 0;

                // For older firmware, NextStart comes from ReadExpiry on ByteTable. MaxReadings is
                // LogBufferSize minus a proportional share plus an addend. For example, 1000
                // entries, LogSize 32, divisor 1024 and addend 2 give 1000 - (31 + 2) = 967.
                if (FirmwareVersion < ConstantTable.Get(57244))
                {
                    /// Take next start date
                    ///
                    pInfo.NextStart = ReadExpiry(tables, ByteTable);

                    /// Set max number of readings
                    ///
                    pInfo.MaxReadings = LogBufferSize - (Convert.ToUInt32(LogBufferSize * LogSize / (uint)ConstantTable.Get(57248)) + (uint)ConstantTable.Get(57252));
                }

                /// Take number of readings
                /// 
                if ((DataOffsetA > (uint)ConstantTable.Get(57256) && FirmwareVersion < ConstantTable.Get(57260)) || FirmwareVersion == ConstantTable.Get(57264))
                {
                    // Reading counts are computed only for larger DataOffsetA on older firmware,
                    // or for one firmware value. If UpdateReadingCounts throws, all three counts
                    // get a table value and, with readRepeat, error is set.
                    try
                    {
                        UpdateReadingCounts(tables, ref pInfo);
                    }
                    catch
                    {
                        pInfo.NumPrestartReadings = pInfo.NumStartedReadings = pInfo.NumOfReadings = (uint)ConstantTable.Get(57268);
                        if (readRepeat)
                            error = (ERROR_CODES)ConstantTable.Get(57272);
                    }
                }
                else
                {
                    pInfo.NumPrestartReadings = pInfo.NumStartedReadings = pInfo.NumOfReadings = (uint)ConstantTable.Get(57276);
                }

                // ParseProductInfo's result is kept in ErrorCode but reaches error only while
                // error is still zero, so earlier errors take precedence.
                ValidateProductInfo(ref pInfo);
                ErrorCode = ParseProductInfo(tables, ref pInfo, ByteTable);
                if (error == 0)
                    error = ErrorCode;

                // Entered on resolveAgain, an unlocked image, or either of two table errors. Only
                // one firmware value continues; the others return at once. On success, resolved is
                // set; with readRepeat it returns, otherwise it counts a retry and parses again.
                // On failure, specific errors or an unlocked image return; anything else sets
                // error and breaks.
                if (resolveAgain || !IsLocked || error == (ERROR_CODES)ConstantTable.Get(57280) || error == (ERROR_CODES)ConstantTable.Get(57284))
                {
                    if (FirmwareVersion != ConstantTable.Get(57288))
                        return (ERROR_CODES)ConstantTable.Get(57332);

                    ERROR_CODES resolveError = ResolveHandle(tables, draveFenHandle);
                    ErrorCode = resolveError;
                    if (resolveError == 0)
                    {
                        resolved = (byte)ConstantTable.Get(57292) != 0;
                        if (readRepeat)
                            return (ERROR_CODES)ConstantTable.Get(57296);
                        error = resolveError;
                    }
                    else
                    {
                        if (error == (ERROR_CODES)ConstantTable.Get(57300) || error == (ERROR_CODES)ConstantTable.Get(57304) || !IsLocked)
                            return (ERROR_CODES)ConstantTable.Get(57308);

                        error = (ERROR_CODES)ConstantTable.Get(57312);
                        ErrorCode = error;
                        resolveAgain = (byte)ConstantTable.Get(57316) != 0;
                        retry = (byte)ConstantTable.Get(57320) != 0;
                        break;
                    }
                    retryCount = (short)(retryCount + ConstantTable.Get(57324));
                    resolveAgain = (byte)ConstantTable.Get(57328) != 0;
                    continue;
                }
                // A pass without the resolve branch writes retry from the table, which ends the
                // loop unless that entry is non-zero.
                retry = (byte)ConstantTable.Get(57336) != 0;
            }

            // After the loop, a table-selected error value gives way to a non-zero ErrorCode from
            // the last parse or resolve.
            if (error == (ERROR_CODES)ConstantTable.Get(57344) && ErrorCode != 0)
                error = ErrorCode;

            // Memory blocks are allocated only when HasSufficientLogBuffer confirms the log buffer
            // size from the tables.
            if (HasSufficientLogBuffer(tables))
                AllocateMemoryBlocks(tables);

            // SelectedScale holds the handle scale captured in the loop. Units are converted only
            // when it differs from a table default.
            if (SelectedScale != (SENSOR_SCALE)ConstantTable.Get(57348))
                ConvertSensorUnits(ref pInfo, SelectedScale, (SENSOR_SCALE)ConstantTable.Get(57352));

            // The sensor struct count is taken after the allocation step, from the current
            // LogEntries list.
            pInfo.NumSensorStructs = Convert.ToUInt16(LogEntries.Count);

            // When LogMemory is enabled, the raw image is written to a log record keyed by the
            // device id and channel info.
            if (DeviceSettings2.Instance.LogMemory)
                ByteUtilities.WriteLogRecord(RawData, DeviceID.ToString() + StringTable.Get(3079) + pInfo.ChannelInfo);

            // ExtraFlags gets a bit when the handle has a selection start, and another for certain
            // firmware and revision combinations.
            if (draveFenHandle.SelectionStart != DateTime.MinValue)
                pInfo.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.Get(57356);

            if (FirmwareVersion == ConstantTable.Get(57360) || (FirmwareVersion == ConstantTable.Get(57364) && RevisionMajor > ConstantTable.Get(57368)))
                pInfo.ExtraFlags |= (EXTRA_FLAGS)ConstantTable.Get(57372);

            // Only with readRepeat are the product settings applied and readings decoded, and
            // decoding needs a count above a table threshold. A DecodeReadings exception becomes a
            // table error. With no readings, older firmware gets its own error.
            if (readRepeat)
            {
                ApplyProductInfo(tables, pInfo);
                if (pInfo.NumOfReadings > (uint)ConstantTable.Get(57376))
                {
                    try
                    {
                        ErrorCode = DecodeReadings(tables, ref pInfo, port, draveFenHandle);
                        if (error == 0)
                            error = ErrorCode;
                    }
                    catch
                    {
                        error = (ERROR_CODES)ConstantTable.Get(57380);
                    }

                    // Authenticate runs only for non-file reads with a DataFlags bit set and
                    // ignoreRepeat clear. Its result is not checked.
                    if (!FromFile && DataFlags.HasFlag((DATA_FLAGS)ConstantTable.Get(57384)) && !ignoreRepeat)
                        Authenticate(port, tables, ConstantTable.Get(57388) != 0);
                }
                else if (FirmwareVersion < ConstantTable.Get(57392))
                {
                    error = (ERROR_CODES)ConstantTable.Get(57396);
                }
            }

            // ReadProductInfo's result updates ErrorCode but is not merged into the returned
            // error.
            UpdateProductInfo(tables, ref pInfo);
            ErrorCode = ReadProductInfo(tables, ref pInfo);

            // The checks from here on override the accumulated error in sequence: an
            // unacknowledged FormatVersion, then a locked-flag substitution, then a successful
            // resolve, which has the final say.
            if (!IsAckByte(FormatVersion))
                error = (ERROR_CODES)ConstantTable.Get(57400);

            GetCertValidity(ref pInfo);

            // A specific table error is replaced by another only when lockedFlag is set.
            if (error == (ERROR_CODES)ConstantTable.Get(57404) && lockedFlag)
                error = (ERROR_CODES)ConstantTable.Get(57408);

            // A successful ResolveHandle overrides every earlier result with a table code.
            if (resolved)
                error = (ERROR_CODES)ConstantTable.Get(57412);

            return error;
        }
    }
}
