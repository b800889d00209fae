/*
 * Provides three checks on strings and folders: whether a string holds only hexadecimal digits,
 * whether it parses as a 64-bit integer, and whether the current Windows user can write to a
 * folder. The folder check first runs a live write test, retried up to ten times, and then scans
 * the folder's access rules for the user's SID and groups. It returns true only if both parts
 * pass. The methods are static and share no state.
 */
namespace DraveFen.DorveLia
{
    using System;
    using System.Security.AccessControl;
    using System.Security.Principal;
    using IO = System.IO;

    internal sealed partial class Functions
    {
        /// <summary>
        /// Each character is tested against the ranges 0-9, A-F and a-f, and the first miss returns
        /// false, so "1aF" gives true and "0x1" stops at 'x'. An empty string gives true, and a
        /// null string throws on Data.Length.
        /// </summary>
        internal static bool IsHexString(string Data)
        {
            int I = 0;
            while (I < Data.Length)
            {
                var C = Data[I];
                switch (C)
                {
                    case var @case when '0' <= @case && @case <= '9':
                        {
                            break;
                        }

                    case var case1 when 'A' <= case1 && case1 <= 'F':
                        {
                            break;
                        }

                    case var case2 when 'a' <= case2 && case2 <= 'f':
                        {
                            break;
                        }

                    default:
                        {
                            return false;
                        }
                }

                I += 1;
            }

            return true;
        }

        /// <summary>
        /// Accepts only what long.TryParse accepts with its default integer style, so "-42" passes,
        /// while "1.5" and "9223372036854775808" (one past long.MaxValue) give false, as does null.
        /// </summary>
        internal static bool IsNumeric(string String)
        {
            try
            {
                long NumValue = 0L;
                if (!long.TryParse(String, out NumValue))
                {
                    return false;
                }

                return true;
            }
            catch
            {
            } // Ignore all exceptions and just return false

            return false;
        }

        internal static bool IsWriteable(string FolderPath)
        {
            AuthorizationRuleCollection Rules = default;
            WindowsIdentity ID = default;
            try
            {
                // The rules cover both explicit and inherited entries and name identities as SIDs,
                // and any failure reading them or the current identity ends the check with false
                // before anything is written.
                Rules = IO.Directory.GetAccessControl(FolderPath).GetAccessRules(true, true, typeof(SecurityIdentifier));
                ID = WindowsIdentity.GetCurrent();
            }
            catch
            {
                return false;
            }

            string Directory = @"ShouldNeverEverExist";
            var Num = 0;
            // Up to ten write attempts are made, and a failed attempt only sleeps 10 ms and moves
            // on to the next.
            while (Num < 10)
            {
                try
                {
                    if (!IO.Directory.Exists(FolderPath))
                    {
                        IO.Directory.CreateDirectory(FolderPath);
                    }

                    // Every try opens the same test file directly inside the folder:
                    // FolderPath\AFileThatWontCollideWithAnyOtherFile.txt.
                    Directory = IO.Path.Combine(FolderPath, @"AFileThatWontCollideWithAnyOtherFile.txt");
                    IO.StreamWriter Stream = new IO.StreamWriter(IO.File.Open(Directory, IO.FileMode.Create, IO.FileAccess.Write));
                    long End = Stream.BaseStream.Seek(0L, IO.SeekOrigin.End);
                    Stream.WriteLine(@"Temporary File.");
                    Stream.Flush();
                    Stream.Close();
                    // Setting Num to 20 marks success, so after the increment it is 21, the loop
                    // ends, and the check below sees a value other than 10; if only the delete
                    // throws, the catch still leads to 21.
                    Num = 20;
                    IO.File.Delete(Directory);
                }
                catch
                {
                    System.Threading.Thread.Sleep(10);
                } // Ignore exception and attempt to try again

                Num += 1;
            }

            // Num is exactly 10 only when all ten attempts threw before reaching the success mark.
            if (Num == 10)
            {
                return false;
            }

            var Writeable = false;
            // The user's SID string is compared with each rule's identity, which is also a SID
            // because the rules were requested as SecurityIdentifier.
            var Username = ID.User.Value;
            foreach ( var Rule in Rules)
            {
                var FSRule = ((FileSystemAccessRule)Rule);
                if (string.Equals(FSRule.IdentityReference.Value, Username) || ID.Groups.Contains(FSRule.IdentityReference))
                {
                    // A matching Deny rule for any write-type right ends the scan with false at
                    // once, so it wins even over an Allow rule seen earlier.
                    if ((FSRule.FileSystemRights & FileSystemRights.CreateFiles) == FileSystemRights.CreateFiles || (FSRule.FileSystemRights & FileSystemRights.AppendData) == FileSystemRights.AppendData || (FSRule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write || (FSRule.FileSystemRights & FileSystemRights.Modify) == FileSystemRights.Modify || (FSRule.FileSystemRights & FileSystemRights.CreateFiles) == FileSystemRights.CreateFiles || (FSRule.FileSystemRights & FileSystemRights.TakeOwnership) == FileSystemRights.TakeOwnership)
                    {
                        if ((int)FSRule.AccessControlType == (int)AccessControlType.Deny)
                        {
                            return false;
                        }
                    }

                    // Rules granting none of these rights have no bearing on writing and are
                    // skipped.
                    if (!((FSRule.FileSystemRights & FileSystemRights.FullControl) == FileSystemRights.FullControl || (FSRule.FileSystemRights & FileSystemRights.Write) == FileSystemRights.Write || (FSRule.FileSystemRights & FileSystemRights.Modify) == FileSystemRights.Modify || (FSRule.FileSystemRights & FileSystemRights.CreateFiles) == FileSystemRights.CreateFiles || (FSRule.FileSystemRights & FileSystemRights.AppendData) == FileSystemRights.AppendData || (FSRule.FileSystemRights & FileSystemRights.TakeOwnership) == FileSystemRights.TakeOwnership))
                    {
                        continue;
                    }

                    // Zero is AccessControlType.Allow, and one matching Allow rule with a
                    // write-type right is enough if no such Deny rule follows.
                    if ((int)FSRule.AccessControlType == 0)
                    {
                        Writeable = true;
                    }
                }
            }

            // The result stays false when no rule for the user or their groups allows writing,
            // even if the write test passed.
            return Writeable;
        }
    }
}
