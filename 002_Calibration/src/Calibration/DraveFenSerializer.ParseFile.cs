/*
 * Validates a calibration file image held as a byte list and splits it into the sections of a
 * FileData. ParseFile finds a marker byte and reads the ASCII label in front of it. The label
 * selects the header start, the header length, the highest accepted version and whether the header
 * check bytes are compared. It then checks the version and the header's integrity, extracts the
 * raw-data block that follows the header, and walks a table of optional sections, each located by
 * an offset and a length and most verified against bytes at their own tail. The first failed check
 * returns its error code, some after a session-log line, and only a complete pass writes the
 * result to file; CounterOne and CounterTwo are fields shared with the rest of the partial class,
 * and CounterTwo must hold the header length before it is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DraveFen.SDK;
using DraveFen.SDK.DraveFenIO;

namespace Calibration {
  internal sealed partial class DraveFenSerializer {
      /// <summary>
      /// Every outcome, success included, is an ERROR_CODES value taken from ConstantTable. Callers
      /// must check it before using file, because file is replaced only on the success path and
      /// keeps its earlier value after any failure.
      /// </summary>
      internal ERROR_CODES ParseFile(List<byte> fileData, ref FileData file, ref string errMsg) {
            // Sections are collected in this local object first, so a half-parsed result never
            // reaches the caller.
            FileData fileFormat = new FileData();
            // These are the defaults for the header start, the highest accepted version, the
            // offset added when locating stored check bytes, and the flag that skips the header
            // check bytes and enables the registers section. Some label branches below override
            // them.
            int fileHeadIndex = ConstantTable.GetInt(3132);
            uint maxFileVersion = (uint)ConstantTable.GetInt(3136);
            int INDEX_INC = ConstantTable.GetInt(3140);
            bool UserEepromImageAddress0PagesInDecimal = (byte)ConstantTable.GetInt(3144) != 0;

            // Position of the first occurrence of the marker byte; the label, the header start and
            // the two bytes checked just before the marker are all measured from here.
            int idx = fileData.IndexOf((byte)ConstantTable.GetInt(3148));

            // The label runs from a fixed start up to a fixed distance before the marker. When
            // that distance would give a negative count, the label is taken as empty instead of
            // calling GetRange with a negative count, which would throw.
            int includeCount = idx - ConstantTable.GetInt(3156);
            string _Include = includeCount < 0 ? string.Empty : System.Text.Encoding.ASCII.GetString(fileData.GetRange(ConstantTable.GetInt(3152), includeCount).ToArray());

            // Files no longer than the minimum size are rejected before any indexing into the
            // header.
            if (fileData.Count > ConstantTable.GetInt(3160))
            {
                // A marker position equal to this constant is rejected before the bytes in front
                // of it are read.
                if (idx == ConstantTable.GetInt(3164))
                {
                    return (ERROR_CODES)ConstantTable.GetInt(3168);
                }
                else
                {
                    // The two bytes at fixed distances before the marker must hold fixed values; a
                    // mismatch is logged and rejected.
                    if ((fileData[idx - ConstantTable.GetInt(3172)] != ConstantTable.GetInt(3176)) || (fileData[idx - ConstantTable.GetInt(3180)] != ConstantTable.GetInt(3184)))
                    {
                        ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), StringTable.Get(482)));
                        return (ERROR_CODES)ConstantTable.GetInt(3188);
                    }
                    // Each known label selects a layout: where the header starts relative to the
                    // marker, the highest version allowed, and for most labels the header length
                    // stored in CounterTwo. In the first two branches CounterTwo keeps the value
                    // it already had. An unrecognised label returns an error.
                    if (StringChecks.AreEqual(_Include, DefaultLabel) ||
                        StringChecks.AreEqual(_Include, TextTwo) ||
                        StringChecks.AreEqual(_Include, TextSix) ||
                        StringChecks.AreEqual(_Include, TextSeven))
                    {
                        fileHeadIndex = idx + ConstantTable.GetInt(3192);
                        fileHeadIndex = ConstantTable.GetInt(3196);
                    }
                    else if (StringChecks.AreEqual(_Include, TextEight))
                    {
                        fileHeadIndex = idx + ConstantTable.GetInt(3200);
                        fileHeadIndex = ConstantTable.GetInt(3204);
                        maxFileVersion = (uint)ConstantTable.GetInt(3208);
                    }
                    else if (StringChecks.AreEqual(_Include, AlternateLabel))
                    {
                        fileHeadIndex = idx + ConstantTable.GetInt(3212);
                        maxFileVersion = (uint)ConstantTable.GetInt(3216);
                        CounterTwo = ConstantTable.GetInt(3220);
                    }
                    else if (StringChecks.AreEqual(_Include, LegacyLabel))
                    {
                        fileHeadIndex = idx + ConstantTable.GetInt(3224);
                        maxFileVersion = (uint)ConstantTable.GetInt(3228);
                        CounterTwo = ConstantTable.GetInt(3232);
                    }
                    else if (StringChecks.AreEqual(_Include, TextEleven))
                    {
                        // Only this label sets the flag, so only these files skip the header check
                        // bytes and may carry a registers section.
                        fileHeadIndex = idx + ConstantTable.GetInt(3236);
                        maxFileVersion = (uint)ConstantTable.GetInt(3240);
                        CounterTwo = ConstantTable.GetInt(3244);
                        UserEepromImageAddress0PagesInDecimal = (byte)ConstantTable.GetInt(3248) != 0;

                    }
                    else if (StringChecks.AreEqual(_Include, Magic))
                    {
                        fileHeadIndex = idx + ConstantTable.GetInt(3252);
                        maxFileVersion = (uint)ConstantTable.GetInt(3256);
                        CounterTwo = ConstantTable.GetInt(3260);

                    }
                    else
                    {
                        return(ERROR_CODES)ConstantTable.GetInt(3264);
                    }
                }
            }
            else
            {
                return (ERROR_CODES)ConstantTable.GetInt(3268);
            }

            // Records the header start for other members of the class; the version is then decoded
            // from that same position.
            CounterOne = fileHeadIndex;
            fileFormat.FileVersion =
 DecodeInt(fileData.GetRange(fileHeadIndex, ConstantTable.GetInt(3272)));

            // Versions newer than the selected maximum are refused; with a maximum of 5, a file
            // reporting version 6 returns here.
            if (fileFormat.FileVersion > maxFileVersion)
            {
                return (ERROR_CODES)ConstantTable.GetInt(3276);
            }

            // The header must fit inside the data; with CounterTwo at 256, a 200-byte file is
            // logged and rejected.
            if (fileData.Count < CounterTwo)
            {
                ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), StringTable.Get(529)));
                return (ERROR_CODES)ConstantTable.GetInt(3280);
            }

            // Copies CounterTwo bytes from a fixed start and records the length separately as a
            // uint.
            fileFormat.FileHeader.Data = fileData.GetRange(
              ConstantTable.GetInt(3284),
              CounterTwo);
            fileFormat.FileHeader.Count = System.Convert.ToUInt32(CounterTwo);


            byte[] etType = ByteArrayFactory.Create(ConstantTable.GetInt(3288));
            byte[] etVersion = ByteArrayFactory.Create(ConstantTable.GetInt(3292));

            // Check bytes are computed over the header from its start up to a fixed distance
            // before its end, so the values stored at the tail are not part of their own input.
            etType = ByteUtilities.ComputeCheckBytes(fileData.GetRange(fileHeadIndex, CounterTwo - fileHeadIndex - ConstantTable.GetInt(3296)).ToArray());

            // The version picks the algorithm for the second header check. Versions strictly
            // between the two thresholds use a CRC, and all other versions use the keyed hash over
            // the same header span.
            if (fileFormat.FileVersion > (long)ConstantTable.GetInt(3300))
            {
                if (fileFormat.FileVersion < (long)ConstantTable.GetInt(3304))
                {
                    etVersion = ByteUtilities.ComputeCrc(fileData.GetRange(fileHeadIndex, CounterTwo - fileHeadIndex - ConstantTable.GetInt(3308)));
                }
                else
                {
                    etVersion =
 ByteUtilities.ComputeKeyedHash(fileData.GetRange(fileHeadIndex, CounterTwo - fileHeadIndex - ConstantTable.GetInt(3312)).ToArray());
                }
            }
            else
            {
                etVersion =
 ByteUtilities.ComputeKeyedHash(fileData.GetRange(fileHeadIndex, CounterTwo - fileHeadIndex - ConstantTable.GetInt(3312)).ToArray());
            }

            // When the flag is clear, two check bytes and four CRC or hash bytes must equal bytes
            // stored just before the end of the header, each at CounterTwo minus a fixed distance
            // minus INDEX_INC. The check bytes are compared first, so their error code is returned
            // when both sets differ.
            if (!UserEepromImageAddress0PagesInDecimal)
            {
                if (
                 (etType[ConstantTable.GetInt(3316)] != fileData[CounterTwo - (ConstantTable.GetInt(3320) + INDEX_INC)]) || (etType[ConstantTable.GetInt(3324)] != fileData[CounterTwo - (ConstantTable.GetInt(3328) + INDEX_INC)])
                )
                {
                    return (ERROR_CODES)ConstantTable.GetInt(3332);
                }
                else if (
                    (etVersion[ConstantTable.GetInt(3336)] != fileData[CounterTwo - (ConstantTable.GetInt(3340) + INDEX_INC)]) ||
                    (etVersion[ConstantTable.GetInt(3344)] != fileData[CounterTwo - (ConstantTable.GetInt(3348) + INDEX_INC)]) ||
                    (etVersion[ConstantTable.GetInt(3352)] != fileData[CounterTwo - (ConstantTable.GetInt(3356) + INDEX_INC)]) ||
                    (etVersion[ConstantTable.GetInt(3360)] != fileData[CounterTwo - (ConstantTable.GetInt(3364) + INDEX_INC)]))
                {
                    return (ERROR_CODES)ConstantTable.GetInt(3368);
                }
            }

            // Moves the cursor to the header field that holds the raw-data length.
            fileHeadIndex += ConstantTable.GetInt(3372);
            // The raw block starts right after the header, so the file must reach CounterTwo plus
            // the decoded length. For example, a 256-byte header and a length of 1000 need at
            // least 1256 bytes.
            if (fileData.Count <
                (DecodeInt(fileData.GetRange(fileHeadIndex, ConstantTable.GetInt(3376)))) + CounterTwo)
            {
                ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), StringTable.Get(558)));
                return (ERROR_CODES)ConstantTable.GetInt(3380);
            }
            // Raw data is copied from the first byte after the header, and its Count is taken from
            // the copied list.
            fileFormat.RawData.Data = fileData.GetRange(
              CounterTwo,
              DecodeInt(fileData.GetRange(fileHeadIndex, ConstantTable.GetInt(3384)))
              );
            fileFormat.RawData.Count = Convert.ToUInt32(fileFormat.RawData.Data.Count);

            //Add CRC Checking.
            if (fileFormat.FileVersion > (long)ConstantTable.GetInt(3388))
            {
                if (fileFormat.FileVersion < (long)ConstantTable.GetInt(3392))
                {
                    etVersion = ByteUtilities.ComputeCrc(fileFormat.RawData.Data.GetRange(ConstantTable.GetInt(3396), fileFormat.RawData.Data.Count - ConstantTable.GetInt(3400)));
                }
                else
                {
                    etVersion = ReverseBytes(ByteUtilities.ComputeKeyedHash(fileFormat.RawData.Data.GetRange(ConstantTable.GetInt(3404), fileFormat.RawData.Data.Count - ConstantTable.GetInt(3408)).ToArray()));
                }
            }
            else
            {
                etVersion = ReverseBytes(ByteUtilities.ComputeKeyedHash(fileFormat.RawData.Data.GetRange(ConstantTable.GetInt(3404), fileFormat.RawData.Data.Count - ConstantTable.GetInt(3408)).ToArray()));
            }

           // Four computed bytes are compared with four bytes counted back from the end of the raw
           // block; any mismatch rejects the file without a log entry.
           if ((etVersion[ConstantTable.GetInt(3412)] != fileFormat.RawData.Data[fileFormat.RawData.Data.Count - ConstantTable.GetInt(3416)]
 ||etVersion[ConstantTable.GetInt(3420)] != fileFormat.RawData.Data[fileFormat.RawData.Data.Count - ConstantTable.GetInt(3424)]
 || etVersion[ConstantTable.GetInt(3428)] != fileFormat.RawData.Data[fileFormat.RawData.Data.Count - ConstantTable.GetInt(3432)]
||etVersion[ConstantTable.GetInt(3436)] != fileFormat.RawData.Data[fileFormat.RawData.Data.Count - ConstantTable.GetInt(3440)]))
            {
                return (ERROR_CODES)ConstantTable.GetInt(3444);
            }

           // Steps the cursor to the user-data entry of the section table.
           fileHeadIndex += ConstantTable.GetInt(3448);


           // A section is present only when the field at fileHeadIndex decodes above the limit.
           // That field is then read as the section's absolute offset in the file, and the field
           // after it as the section's length.
           if (
                DecodeInt(
                fileData.GetRange(fileHeadIndex, ConstantTable.GetInt(3452)))
                > ConstantTable.GetInt(3456))
            {
                int dataIndex = DecodeInt(
                fileData.GetRange(fileHeadIndex, ConstantTable.GetInt(3460)));
                int length = DecodeInt(
                    fileData.GetRange(fileHeadIndex + ConstantTable.GetInt(3464), ConstantTable.GetInt(3468)));
                // The section must end within the file. An offset of 0x400 with a length of 0x100
                // needs at least 0x500 bytes; otherwise the failure is logged.
                if (fileData.Count < (dataIndex + length))
                {
                    ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), StringTable.Get(605)));
                    return (ERROR_CODES)ConstantTable.GetInt(3472);
                }

                fileFormat.UserData.Data = fileData.GetRange(
                    dataIndex,
                    length);
                fileFormat.UserData.Count = Convert.ToUInt32(fileFormat.UserData.Data.Count);

                //Add CRC Checking.
                etVersion = ReverseBytes(ByteUtilities.ComputeKeyedHash(fileFormat.UserData.Data.GetRange(ConstantTable.GetInt(3476), fileFormat.UserData.Data.Count - ConstantTable.GetInt(3480)).ToArray()));
                // Unlike raw data, user data always uses the reversed keyed hash whatever the
                // version, checked against the section's own last four bytes.
                if ((etVersion[ConstantTable.GetInt(3484)] != fileFormat.UserData.Data[fileFormat.UserData.Data.Count - ConstantTable.GetInt(3488)]
 || etVersion[ConstantTable.GetInt(3492)] != fileFormat.UserData.Data[fileFormat.UserData.Data.Count - ConstantTable.GetInt(3496)]
 || etVersion[ConstantTable.GetInt(3500)] != fileFormat.UserData.Data[fileFormat.UserData.Data.Count - ConstantTable.GetInt(3504)]
||etVersion[ConstantTable.GetInt(3508)] != fileFormat.UserData.Data[fileFormat.UserData.Data.Count - ConstantTable.GetInt(3512)]))
                {
                    return (ERROR_CODES)ConstantTable.GetInt(3516);
                }
            }
           // The cursor advances past this entry whether or not the section was present, so every
           // table entry sits at a fixed position.
           fileHeadIndex += ConstantTable.GetInt(3520);
           fileHeadIndex += ConstantTable.GetInt(3524);
           // Signatures follow the user-data pattern: a presence field, then offset and length, a
           // bounds check with a log line, and the reversed keyed-hash check on its tail.
           if (
                DecodeInt(
                fileData.GetRange(fileHeadIndex, ConstantTable.GetInt(3528)))
                > ConstantTable.GetInt(3532))
            {
                int dataIndex = DecodeInt(
                fileData.GetRange(fileHeadIndex, ConstantTable.GetInt(3536)));
                int length = DecodeInt(
                    fileData.GetRange(fileHeadIndex + ConstantTable.GetInt(3540), ConstantTable.GetInt(3544)));
                if (fileData.Count < (dataIndex + length))
                {
                    ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), StringTable.Get(654)));
                    return (ERROR_CODES)ConstantTable.GetInt(3548);
                }

                fileFormat.Signatures.Data = fileData.GetRange(
                    dataIndex,
                    length);
                fileFormat.Signatures.Count = Convert.ToUInt32(fileFormat.Signatures.Data.Count);

                //Add CRC Checking.
                etVersion = ReverseBytes(ByteUtilities.ComputeKeyedHash(fileFormat.Signatures.Data.GetRange(ConstantTable.GetInt(3552), fileFormat.Signatures.Data.Count - ConstantTable.GetInt(3556)).ToArray()));
                if ((etVersion[ConstantTable.GetInt(3560)] != fileFormat.Signatures.Data[fileFormat.Signatures.Data.Count - ConstantTable.GetInt(3564)]
 || etVersion[ConstantTable.GetInt(3568)] != fileFormat.Signatures.Data[fileFormat.Signatures.Data.Count - ConstantTable.GetInt(3572)]
 || etVersion[ConstantTable.GetInt(3576)] != fileFormat.Signatures.Data[fileFormat.Signatures.Data.Count - ConstantTable.GetInt(3580)]
||etVersion[ConstantTable.GetInt(3584)] != fileFormat.Signatures.Data[fileFormat.Signatures.Data.Count - ConstantTable.GetInt(3588)]))
                {
                    return (ERROR_CODES)ConstantTable.GetInt(3592);
                }
            }
           // The spare section uses the same layout and checks as the two sections before it.
           fileHeadIndex += ConstantTable.GetInt(3596);
           fileHeadIndex += ConstantTable.GetInt(3600);
           if (
                DecodeInt(
                fileData.GetRange(fileHeadIndex, ConstantTable.GetInt(3604))
 )
                > ConstantTable.GetInt(3608))
            {
                int dataIndex = DecodeInt(
                fileData.GetRange(fileHeadIndex, ConstantTable.GetInt(3612)));
                int length = DecodeInt(
 fileData.GetRange(fileHeadIndex + ConstantTable.GetInt(3616), ConstantTable.GetInt(3620)));
                if (fileData.Count < (dataIndex + length))
                {
                    ByteUtilities.AppendSessionLog(StringJoiner2.Join(ByteUtilities.GetDefaultString(), StringTable.Get(707)));
                    return (ERROR_CODES)ConstantTable.GetInt(3624);
                }

                fileFormat.Spare.Data = fileData.GetRange(
                    dataIndex,
                    length);
                fileFormat.Spare.Count = Convert.ToUInt32(fileFormat.Spare.Data.Count);

                //Add CRC Checking.
                etVersion = ReverseBytes(ByteUtilities.ComputeKeyedHash(fileFormat.Spare.Data.GetRange(ConstantTable.GetInt(3628), fileFormat.Spare.Data.Count - ConstantTable.GetInt(3632)).ToArray()));
                if ((etVersion[ConstantTable.GetInt(3636)] != fileFormat.Spare.Data[fileFormat.Spare.Data.Count - ConstantTable.GetInt(3640)]
 || etVersion[ConstantTable.GetInt(3644)] != fileFormat.Spare.Data[fileFormat.Spare.Data.Count - ConstantTable.GetInt(3648)]
 || etVersion[ConstantTable.GetInt(3652)] != fileFormat.Spare.Data[fileFormat.Spare.Data.Count - ConstantTable.GetInt(3656)]
||etVersion[ConstantTable.GetInt(3660)] != fileFormat.Spare.Data[fileFormat.Spare.Data.Count - ConstantTable.GetInt(3664)]))
                {
                    return (ERROR_CODES)ConstantTable.GetInt(3668);
                }
            }

            // The registers section is read only when the flag is set and the label matches the
            // one that set it.
            if (UserEepromImageAddress0PagesInDecimal)
            {
                if (
                    StringEquality.Compare(_Include,
                        TextEleven))
                {
                    fileHeadIndex += ConstantTable.GetInt(3672);
                    fileHeadIndex += ConstantTable.GetInt(3676);
                    // Unlike the other sections, registers never cause a failure. If the file is
                    // too short to hold the entry, or the region runs past the end, they are
                    // skipped with nothing logged, and no checksum is compared.
                    if (fileData.Count > fileHeadIndex + ConstantTable.GetInt(3680))
                    {
                        int dataIndex =
                                DecodeInt(
                                    fileData.GetRange(fileHeadIndex, ConstantTable.GetInt(3684)));
                        int length =
                                DecodeInt(
                                    fileData.GetRange(fileHeadIndex + ConstantTable.GetInt(3688), ConstantTable.GetInt(3692)));
                        if (fileData.Count >= (dataIndex + length))
                        {
                            fileFormat.Registers.Data = fileData.GetRange(
                                dataIndex,
                                length);

                            fileFormat.Registers.Count =
                                Convert.ToUInt32(
                                    fileFormat.Registers.Data.Count);
                        }
                    }
                }
            }


            // Reached only after every check has passed; the caller's file is replaced with the
            // fully populated object.
            file = fileFormat;

            // The success code comes from the same constant table as the failure codes.
            return (ERROR_CODES)ConstantTable.GetInt(3696);

      }
  }
}
