/*
 * Keeps one shared record of a user-account server's location and talks to that server over raw
 * TCP for logon, logoff, password changes, account updates, signature submission and user
 * validation. The server's port, address and name are stored in a binary registry value protected
 * by an appended keyed hash; loading and saving both check the server is reachable through a live
 * handshake. Every request goes through ConnectTcp, which sends a fixed prelude and the payload,
 * reads the reply and passes it to the parser for that request code. Parsers write into the shared
 * current-user record and the instance's version fields, which the public methods then read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Threading;
using System.Diagnostics;
using Microsoft.Win32;
using System.Text.RegularExpressions;
using System.Net;
using System.Net.Sockets;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{

    /// <summary>
    /// Singleton holding the server's location and protocol versions. Its static methods use that
    /// state and a static current-user record that server replies fill in. The Locked flag marks an
    /// exchange or registry operation in progress.
    /// </summary>
    [Serializable]
    internal sealed class UserServer
    {
        /// <summary>
        /// Private so that only the static mInstance initializer creates the object; it sets every
        /// field to its default, so IsConfigured reports false until a load or save assigns a
        /// nonzero port and a non-empty address.
        /// </summary>
        private UserServer()
        {
            VersionMajor = Defaults.MAJOR_VERSION_CODE;
            VersionMinor = Defaults.MINOR_VERSION_CODE;
            Port = Defaults.DEFAULT_PORT;
            ServerName = "";
            ServerIPAddress = "";
            Checksum = Defaults.DEFAULT_CHECKSUM;
            Response = new List<byte>();
            ServerIP4 = new byte[Defaults.IP4_Length];
            ServerIP6 = new byte[Defaults.IP6_Length];

            ServerAddress = IPAddress.None;
            // Assigns the static stream from inside the instance constructor. This works because
            // mInstance is initialized during static setup and mStream has no initializer of its
            // own to overwrite it.
            mStream = Stream.Null;
        }


        internal ushort VersionMajor { get; set; }
        internal ushort VersionMinor { get; set; }
        internal ushort Port { get; set; }
        internal string ServerName { get; set; }
        internal string ServerIPAddress { get; set; }
        internal uint Checksum { get; set; }
        internal List<Byte> Response;
        internal System.Net.IPAddress ServerAddress { get; set; }
        private Guid ServerGuid = new Guid(Constants.SERVER_GUID);
        internal Byte[] ServerIP4;
        internal Byte[] ServerIP6;
        /// <summary>
        /// Set while a registry operation or server exchange runs. LoadFromRegistry and
        /// SaveToRegistry refuse to start while it is set; the request methods set and clear it but
        /// do not check it first.
        /// </summary>
        internal bool Locked { get; set; }

        /// <summary>
        /// Account record that ParseUserAccount and GetAuthInfo fill from server replies.
        /// QueryAccount copies it to the caller, and RegisterAccount, UpdateAccount and
        /// ValidateUser take the user name from it.
        /// </summary>
        private static UserAccount mCurrentUser = new UserAccount();
        private static UserServer mInstance = new UserServer();
        /// <summary>
        /// Shared by both connection tests, which assign each new network stream here and close it
        /// before returning.
        /// </summary>
        private static System.IO.Stream mStream;


        internal static UserServer Instance
        {
            get { return mInstance; }
        }


        /// <summary>
        /// Both conditions must hold: a port of 0 or an empty address string gives false.
        /// </summary>
        internal static bool IsConfigured()
        {
            if (Instance.Port != 0)
                if (Instance.ServerIPAddress != String.Empty)
                    return true;
            return false;
        }
        
        /// <summary>
        /// Checks only that a TCP connection to the host name or address string and port can be
        /// opened and a stream obtained, then closes both. Any failure to connect returns
        /// ERROR_ESTABLISH_SOCKET. An exception while getting the stream is not caught here; it
        /// passes to the caller after the finally block closes the socket.
        /// </summary>
        internal static ERROR_CODES TestTcpConnection(ushort Port, String IPAddress)
        {
            TcpClient socket = null;
            ERROR_CODES ec = ERROR_CODES.SUCCESS;

            try
            {
                socket = new TcpClient(IPAddress, Port);
            }
            catch (Exception exception)
            {
                String msg = exception.Message;
                if (socket != null)
                    socket.Close();

                return ERROR_CODES.ERROR_ESTABLISH_SOCKET;
            }

            if (socket == null)
                return ERROR_CODES.ERROR_INVALID_SOCKET;
            
            try
            {
                mStream = socket.GetStream();
                StreamReader reader = new StreamReader(mStream);
                StreamWriter writer = new StreamWriter(mStream);

                if (reader == null || writer == null)
                    ec = ERROR_CODES.ERROR_INVALID_STREAM;

                mStream.Close();
            }

            finally
            {
                socket.Close();
            }
            return ec;
        }

        /// <summary>
        /// Same check as TestTcpConnection, but connects to an already parsed IPAddress through a
        /// separate Connect call instead of the host-string constructor.
        /// </summary>
        internal static ERROR_CODES TestTcpConnectionAddress(ushort Port, System.Net.IPAddress IPAddress)
        {
            TcpClient socket = null;
            ERROR_CODES ec = ERROR_CODES.SUCCESS;

            try
            {
                socket =  new TcpClient();
                socket.Connect(IPAddress, Port);
            }
            catch (Exception)
            {
                if (socket != null)
                    socket.Close();
                return ERROR_CODES.ERROR_ESTABLISH_SOCKET;
            }

            if (socket == null)
                return ERROR_CODES.ERROR_INVALID_SOCKET;
            
            try
            {
                mStream = socket.GetStream();
                StreamReader reader = new StreamReader(mStream);
                StreamWriter writer = new StreamWriter(mStream);

                if (reader == null || writer == null)
                    ec = ERROR_CODES.ERROR_INVALID_STREAM;

                mStream.Close();
            }

            finally
            {
                socket.Close();
            }
            return ec;
        }


        /// <summary>
        /// Reads the server configuration that SaveToRegistry writes, checks its hash and versions,
        /// fills the instance fields and confirms the server answers. Session.RequiredLogOn ends up
        /// true only when all of these succeed. The early returns inside the try still run the
        /// finally block, so the hive key is closed and Locked is cleared on every path through it.
        /// </summary>
        internal static ERROR_CODES LoadFromRegistry()
        {
            if (Instance.Locked)
                return ERROR_CODES.ERROR_SERVICE_RUNNING;


            ERROR_CODES ec = ERROR_CODES.SUCCESS;
            Instance.Locked = true;
            Session.Instance.RequiredLogOn = false;
            RegistryKey hklm;

            // Chooses the registry view that matches the OS bitness. SaveToRegistry always writes
            // through the 64-bit view.
            if (Environment.Is64BitOperatingSystem)
                hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);
            else
                hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

            try
            {
                // Looks under the service subkey first and falls back to the uninstall subkey if
                // the first is absent.
                RegistryKey key = hklm.OpenSubKey(DraveFenUtilities.Strings.C_SERVICE_NAME);
                if (key == null)
                    key = hklm.OpenSubKey(DraveFenUtilities.Strings.UninstallSubkey);

                if (key != null)
                {
                    object data = key.GetValue(Constants.CONFIG_VALUE_NAME);
                    if (data != null)
                    {
                        // A value of any other kind leaves ec at SUCCESS and RequiredLogOn false,
                        // so the call succeeds without loading a configuration.
                        if (key.GetValueKind(Constants.CONFIG_VALUE_NAME) == RegistryValueKind.Binary)
                        {
                            Session.Instance.RequiredLogOn = false;

                            byte[] bdata = (byte[])data;
                            
                            List<byte> byteData = new System.Collections.Generic.List<byte>();
                            byteData.AddRange(bdata);
                            Byte[] ChkSum = new byte[Constants.SHA1_LENGTH];

                            // Data shorter than the hash cannot contain one, so it is rejected
                            // before GetRange is handed a negative count.
                            if (byteData.Count < Constants.SHA1_LENGTH)
                                return ERROR_CODES.ERROR_INVALID_INSTALL_CHECKSUM;
                            // The hash is recomputed over every byte except the trailing
                            // hash-length block, which is the same span SaveToRegistry hashed
                            // before appending its hash.
                            ChkSum = ByteUtilities.ComputeKeyedHash(byteData.GetRange(0, byteData.Count - Constants.SHA1_LENGTH).ToArray());

                            // Only four bytes are compared: the first four of the computed hash
                            // against the four stored bytes that start 20 bytes from the end of
                            // the value.
                            if (ChkSum[0] != byteData[byteData.Count - 20] ||
                                ChkSum[1] != byteData[byteData.Count - 19] ||
                                ChkSum[2] != byteData[byteData.Count - 18] ||
                                ChkSum[3] != byteData[byteData.Count - 17])
                                return ERROR_CODES.ERROR_INVALID_INSTALL_CHECKSUM;

                            
                            // Layout is major, minor and port as UInt16, then a UInt32 length and
                            // that many ASCII address bytes, then a UInt32 length and the ASCII
                            // name. For example, a 9-character address puts its length at offset
                            // 6, its text at 10 to 18, and the name's length at offset 19.
                            int offset = 0;
                            Instance.VersionMajor = BitConverter.ToUInt16(bdata, offset); offset += 2;
                            Instance.VersionMinor = BitConverter.ToUInt16(bdata, offset); offset += 2;
                            // A version stored by a newer client is refused, so the layout is
                            // never read with rules that may not apply to it.
                            if (Instance.VersionMajor > Defaults.MAJOR_VERSION_CODE 
                                || Instance.VersionMinor > Defaults.MINOR_VERSION_CODE)
                                return ERROR_CODES.ERROR_INVALID_VERS;

                            Instance.Port = BitConverter.ToUInt16(bdata, offset); offset += 2;

                            uint length = BitConverter.ToUInt32(bdata, offset); offset += 4;
                            Instance.ServerIPAddress = Encoding.ASCII.GetString(bdata, offset, (int)length);
                            offset += (int)length;

                            length = BitConverter.ToUInt32(bdata, offset); offset += 4;
                            Instance.ServerName = Encoding.ASCII.GetString(bdata, offset, (int)length);
                            // GetLocalServer performs a live handshake and, on success, replaces
                            // VersionMajor and VersionMinor with the values the server reports.
                            if (!IsConfigured() || !GetLocalServer())
                                return ERROR_CODES.ERROR_INVALID_SERVER;

                            Session.Instance.RequiredLogOn = true;
                        }
                    }

                    // A key that exists without the value counts the same as a missing key.
                    if (data == null)
                        ec = ERROR_CODES.ERROR_NO_SERVER_FOUND;
                    key.Close();
                }
                else
                    ec = ERROR_CODES.ERROR_NO_SERVER_FOUND;
            }
            catch (Exception)
            {
                // Any exception, including a parse that runs past the end of the data, is reported
                // as an invalid server.
                ec = ERROR_CODES.ERROR_INVALID_SERVER;
            }
            finally
            {
                hklm.Close();
                Instance.Locked = false;
            }
            return ec;
        }

        /// <summary>
        /// Stores the given port and address on the instance, confirms the server answers, then
        /// writes the hashed binary value that LoadFromRegistry reads. The Uuid argument is not
        /// used by this code.
        /// </summary>
        internal static ERROR_CODES SaveToRegistry(Guid Uuid, ushort Port, String IPAddress)
        {
            if (Instance.Locked)
                return ERROR_CODES.ERROR_SERVICE_RUNNING;

            ERROR_CODES ec = ERROR_CODES.SUCCESS;
            Instance.Locked = true;

            Instance.VersionMajor = Defaults.MAJOR_VERSION_CODE;
            Instance.Port = Port;
            Instance.ServerIPAddress = IPAddress;
            // Always the 64-bit view, whatever the OS bitness.
            RegistryKey hklm = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64);

            try
            {
                RegistryKey key = hklm.OpenSubKey(DraveFenUtilities.Strings.C_SERVICE_NAME, true);
                // A port of 0 with an empty address, requested while a logged-in user holds super
                // authority, deletes the stored configuration. It also resets the current user and
                // returns ERROR_BAD_PASSWORD. Without that authority the call continues and fails
                // the IsConfigured check below.
                if (Instance.Port == 0)
                {
                    if (Instance.ServerIPAddress == "")
                    {
                        if (mCurrentUser.UserID != 0 && (mCurrentUser.AuthorityFlags.HasFlag(AUTHORITY_FLAGS.AUTHORITY_SUPER)))
                        {
                            #region Warning Windows Specific!
                            if (null != key)
                                key.DeleteValue(Constants.CONFIG_VALUE_NAME);
                            #endregion

                            key.Close();
                            mCurrentUser.Reset();
                            Instance.Locked = false;
                            return ERROR_CODES.ERROR_BAD_PASSWORD;
                        }
                    }
                }
                // Creates the service subkey when it was not found, so the first save on a machine
                // still has a key to write to.
                if (null == key)
                    #region Warning Windows Specific!
                    key = hklm.CreateSubKey(DraveFenUtilities.Strings.C_SERVICE_NAME);
                #endregion

                // The handshake may overwrite the version fields, so the blob stores the versions
                // the server reported. ServerName is written as it currently stands; this method
                // does not assign it.
                if (IsConfigured() && GetLocalServer())
                {
                    // Lengths are ASCII byte counts written as UInt32, matching the reads in
                    // LoadFromRegistry.
                    UInt32 strlen = (UInt32)Encoding.ASCII.GetByteCount(Instance.ServerIPAddress);
                    List<Byte> bytes = new List<Byte>();

                    bytes.AddRange(BitConverter.GetBytes(Instance.VersionMajor));
                    bytes.AddRange(BitConverter.GetBytes(Instance.VersionMinor));
                    bytes.AddRange(BitConverter.GetBytes(Instance.Port));

                    bytes.AddRange(BitConverter.GetBytes(strlen));
                    bytes.AddRange(Encoding.ASCII.GetBytes(Instance.ServerIPAddress));

                    strlen = (UInt32)Encoding.ASCII.GetByteCount(Instance.ServerName);
                    bytes.AddRange(BitConverter.GetBytes(strlen));

                    bytes.AddRange(Encoding.ASCII.GetBytes(Instance.ServerName));

                    // The complete keyed hash is appended after the data; LoadFromRegistry checks
                    // it against the trailing block.
                    Byte[] checkSum = ByteUtilities.ComputeKeyedHash(bytes.ToArray());
                    bytes.AddRange(checkSum);
                    
                    #region Windows Specific!
                    key.SetValue(Constants.CONFIG_VALUE_NAME, bytes.ToArray(), RegistryValueKind.Binary);
                    #endregion
                }
                else
                {
                    // An unconfigured or unreachable server leaves the registry unchanged.
                    key.Close();
                    return ERROR_CODES.ERROR_INVALID_LOCAL_SERVER;
                }

                key.Close();

            }
            catch (System.Exception )
            {
                // Registry or network exceptions are reported as ERROR_INVALID_SERVER.
                ec = ERROR_CODES.ERROR_INVALID_SERVER;
            }
            finally
            {
                hklm.Close();
                Instance.Locked = false;

            }
            return ec;
        }


        /// <summary>
        /// Despite the name, this only writes the bytes to the trace output as hex and does not
        /// change the list; callers empty it themselves. Each byte is formatted without padding, so
        /// 0x0A appears as "A" and 0x1F as "1F".
        /// </summary>
        private static void ClearResponse(List<byte> Response)
        {
            string strBuffer = string.Concat(Response.Select(b => b.ToString("X")));
            Trace.WriteLine(String.Concat("Response Error: ", strBuffer));
        }



        /// <summary>
        /// Runs one request/response exchange with the configured server. The Port argument is the
        /// request code: it is sent in the prelude and then selects the reply parser. The
        /// connection always goes to Instance.ServerIPAddress and Instance.Port. It returns true
        /// only when a reply arrives and its parser accepts it, and false on any exception.
        /// </summary>
        private static bool ConnectTcp(ushort Port, ushort dataLength, Byte[] Data)
        {
            try
            {
                // IPAddress.Parse needs a literal address, so a host name here throws and gives
                // false. The socket is created for the IPv4 address family.
                IPAddress ipAddr = IPAddress.Parse(Instance.ServerIPAddress);
                IPEndPoint endPoint = new IPEndPoint(ipAddr, Instance.Port);
                Socket serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                try
                {
                    serverSocket.Connect(endPoint);

                    /* Wait for receive Server's response when Data is send */
                    Thread.Sleep(Constants.CLIENT_ACCEPTANCE_WAIT);

                    // Receive window for the whole reply; later receives fill it at the running
                    // offset.
                    Byte[] binaryWindow = new Byte[Constants.MAX_PACKET_BYTELENGTH];
                    #region Windows Specific!
                    String strHostname = Constants.REQUEST;
                    String strMachine = Environment.MachineName;
                    // Byte length of the machine name as UTF-16 code units, for example 12 for a
                    // 6-character name.
                    UInt16 md = (UInt16)(strMachine.Length * sizeof(Char));
                    Byte[] bufferMachine = new byte[strMachine.Length * sizeof(Char)];

                    Buffer.BlockCopy(strMachine.ToCharArray(), 0, bufferMachine, 0, strMachine.Length * sizeof(Char));
                    // Length announced to the server: payload plus machine-name bytes plus 12. For
                    // example, a 30-byte payload from a 6-character machine name gives 30 + 12 +
                    // 12 = 54.
                    UInt32 strLength = (UInt32)dataLength + (UInt32)md + 0x0C;

                    List<Byte> byteCollect = new List<Byte>();
                    // Prelude order: request text, UInt16 request code, UInt32 total length,
                    // UInt16 name length, name bytes; the payload follows. Each part goes out in
                    // its own Send, and a Send that returns 0 ends the exchange with false.
                    byteCollect.AddRange(Encoding.ASCII.GetBytes(strHostname));

                    int dataSend = serverSocket.Send(byteCollect.ToArray());

                    if (0 == dataSend)
                        return false;

                    ClearResponse(byteCollect);


                    byteCollect.RemoveRange(0, byteCollect.Count);
                    // The request code is cast to UInt16, so only its low 16 bits are sent.
                    byteCollect.AddRange(BitConverter.GetBytes((UInt16)Port));

                    dataSend = serverSocket.Send(byteCollect.ToArray());

                    if (0 == dataSend)
                        return false;

                    ClearResponse(byteCollect);



                    byteCollect.RemoveRange(0, byteCollect.Count);
                    byteCollect.AddRange(BitConverter.GetBytes(strLength));

                    dataSend = serverSocket.Send(byteCollect.ToArray());

                    if (0 == dataSend)
                        return false;

                    ClearResponse(byteCollect);



                    byteCollect.RemoveRange(0, byteCollect.Count);
                    byteCollect.AddRange(BitConverter.GetBytes((UInt16)md));

                    dataSend = serverSocket.Send(byteCollect.ToArray());

                    if (0 == dataSend)
                        return false;

                    ClearResponse(byteCollect);



                    byteCollect.RemoveRange(0, byteCollect.Count);
                    // The machine name bytes are a raw copy of the char array's memory.
                    byteCollect.AddRange(bufferMachine);

                    dataSend = serverSocket.Send(byteCollect.ToArray());

                    if (0 == dataSend)
                        return false;
                    ClearResponse(byteCollect);
                    #endregion


                    // A payload of MAX_MESSAGE_SIZE + 4 bytes or more is left out, while the
                    // prelude already announced its length.
                    if (Data.Length < Constants.MAX_MESSAGE_SIZE + 4)
                    {
                        byteCollect.RemoveRange(0, byteCollect.Count);

                        byteCollect.AddRange(Data);
                        dataSend = serverSocket.Send(byteCollect.ToArray());

                        if (0 == dataSend)
                            return false;
                    }

                    // Shutting down the send direction signals the end of the request, and the
                    // pause gives the server time to answer before reading. A server at the local
                    // name gets a second pause.
                    serverSocket.Shutdown(SocketShutdown.Send);
                    Thread.Sleep(Constants.CLIENT_ACCEPTANCE_WAIT);

                    if (Instance.ServerIPAddress.CompareTo(Constants.LocalServerName) == 0)
                        Thread.Sleep(Constants.CLIENT_ACCEPTANCE_WAIT);


                    #region Windows Specific!
                    // The first read may return only part of the reply.
                    int Response = serverSocket.Receive(binaryWindow);

                    UInt16 times = Constants.ANSWER_REQUEST_RETRY;
                    #endregion

                    // For logon the target length is what the first read returned plus
                    // NET_DATA_SIZE; for other codes it is NET_DATA_SIZE. Reading stops at that
                    // target or after ANSWER_REQUEST_RETRY attempts. For example, a logon whose
                    // first read returns 100 bytes keeps reading until 100 + NET_DATA_SIZE bytes
                    // arrive or the retries run out.
                    for (int length = ((int)Port == Constants.REQUEST_CODE_LOGIN)   ? ((int)Response + Constants.NET_DATA_SIZE) 
                                                                                    : Constants.NET_DATA_SIZE; 
                                                                                            length > Response && times > 0; times--)
                    {
                        // Each read fills the window after the bytes already received, limited to
                        // the room left below MAX_MESSAGE_SIZE.
                        Response += serverSocket.Receive(binaryWindow, Response, Constants.MAX_MESSAGE_SIZE - Response, SocketFlags.None);
                    }

                    serverSocket.Shutdown(SocketShutdown.Receive);
                    serverSocket.Close();

                    // The socket is already closed here, so a parser that starts another exchange,
                    // as ParseUserAccount does, opens a new connection.
                    if (Response == 0)
                        return false;

                    // Copies the reply into an array of exactly the received length, so parsers
                    // can use buffer.Length as the reply size.
                    Byte[] buffer = new byte[Response];
                    #region Windows Specific!
                    Buffer.BlockCopy(binaryWindow, 0, buffer, 0, Response);
                    #endregion


                    switch (Port)
                    {
                        case Constants.REQUEST_CODE:
                            {
                                return GetLocalServerInfo(buffer);
                            }
                        case Constants.REQUEST_CODE_GET_USERINFO:
                            {
                                return GetUserByID(buffer);
                            }
                        case Constants.REQUEST_CODE_LOGIN:
                            {
                                return GetLoginInfo(buffer);
                            }
                        case Constants.REQUEST_CODE_GET_SIGNATURES:
                            {
                                return GetAuthInfo(buffer);
                            }
                        case Constants.REQUEST_CODE_LOGOUT:
                            {
                                return GetLogoutInfo(buffer);
                            }
                        case Constants.REQUEST_CODE_CHANGE_PWD:
                            {
                                return GetChangePasswordInfo(buffer);
                            }
                        case Constants.REQUEST_CODE_GET_UID:
                            {
                                return GetUpdateInfo(buffer);
                            }
                        case Constants.REQUEST_CODE_DEVICE_DATA:
                            {
                                return GetDeviceInfo(buffer);
                            }
                        case Constants.REQUEST_CODE_VALIDATE_USER:
                            {
                                return GetValidationInfo(buffer);
                            }

                        // An unknown request code counts as a failed exchange even when a reply
                        // arrived.
                        default:
                            return false;
                    };
                }
                catch (ArgumentNullException ane)
                {
                    // Each handler returns false, so a caller sees every failure only as false.
                    String error = ane.Message;
                    return false;
                }
                catch (SocketException se)
                {
                    String error = se.Message;
                    return false;
                }
                catch (Exception e)
                {
                    String error = e.Message;
                    return false;
                }
            }
            catch (Exception )
            {
                return false;
            }
        }
        #region Receive Server´s Hostinfo

        /// <summary>
        /// Handshake with no account payload. It sends a zeroed array of IP4 length, and
        /// GetLocalServerInfo checks the reply and records the server's versions.
        /// </summary>
        private static bool GetLocalServer()
        {
            Byte[] IP4 = new byte[Constants.IP4_Length];
            return ConnectTcp(Constants.REQUEST_CODE, 0, IP4);
        }

        /// <summary>
        /// Accepts the reply only if it begins with the same REQUEST text the client sent, followed
        /// by the expected ID code, DEFAULT_CHECKSUM, and versions within the client's ranges. Only
        /// then are the versions stored.
        /// </summary>
        private static bool GetLocalServerInfo(byte[] binaryWindow)
        {
            Byte[] header = new Byte[Constants.REQUEST.Length];
            Buffer.BlockCopy(binaryWindow, 0, header, 0, Constants.REQUEST.Length);
            String strHeader = Encoding.ASCII.GetString(header);
            String strRequest = Constants.REQUEST;
            if (strRequest.CompareTo(strHeader) != 0)
                return false;

            // After a header of h ASCII bytes, the code is at h, the checksum at h + 2, major at h
            // + 6 and minor at h + 8.
            int offset = Constants.REQUEST.Length;

            UInt16 UicCode = BitConverter.ToUInt16(binaryWindow, offset);
            if (UicCode != Constants.ID_CODE)
                return false;

            UInt32 Checksum = BitConverter.ToUInt32(binaryWindow, offset + 2);
            if (Checksum != Defaults.DEFAULT_CHECKSUM)
                return false;

            UInt16 Major = BitConverter.ToUInt16(binaryWindow, offset + 6);
            if (Major > Constants.CLEINT_MAJOR_VERSION_RANGE)
                return false;

            UInt16 Minor = BitConverter.ToUInt16(binaryWindow, offset + 8);
            if (Minor > Constants.CLIENT_MINOR_VERSION_RANGE)
                return false;

            Instance.VersionMajor = Major;
            Instance.VersionMinor = Minor;
            return true;

        }
        #endregion

        #region Receive Client´s Request

        /// <summary>
        /// Sends the user name and password as a logon request. On success, copies the account that
        /// the reply parsing put into mCurrentUser to the caller, refuses disabled or locked
        /// accounts, and marks the session as logged on.
        /// </summary>
        internal static ERROR_CODES QueryAccount(ref UserAccount ClientUser, String Username, String Password)
        {
            Instance.Locked = true;
            // Lengths are UTF-16 byte counts stored in one byte each, so only the low 8 bits
            // remain for strings over 127 characters. For example, user "abc" and a 4-character
            // password give 6 and 8. The buffer is then 16 bytes: length 6 at 0, name at 1 to 6,
            // length 8 at 7, password at 8 to 15.
            Byte userLength = (Byte)(Username.Length * sizeof(Char));
            Byte passLength = (Byte)(Password.Length * sizeof(Char));
            Byte[] buffer = new Byte[userLength + passLength + 2];
            buffer[0] = userLength;
            Buffer.BlockCopy(Username.ToCharArray(), 0, buffer, 1, Username.Length * sizeof(Char));
            buffer[userLength + 1] = passLength;
            Buffer.BlockCopy(Password.ToCharArray(), 0, buffer, 2 + userLength, Password.Length * sizeof(Char));

            // On success the logon reply has already been parsed into mCurrentUser, including any
            // signature list fetched by ParseUserAccount's follow-up request.
            if (!ConnectTcp(Constants.REQUEST_CODE_LOGIN, (ushort)buffer.Length, buffer))
            {
                Instance.Locked = false;
                return ERROR_CODES.ERROR_ESTABLISH_TCP;
            }

            Instance.Locked = false;

            // Fields are copied one by one, and the signature list is copied into a new list, so
            // the caller's record does not share that list with mCurrentUser.
            ClientUser.AccountFlags = mCurrentUser.AccountFlags;
            ClientUser.AuthorityFlags = mCurrentUser.AuthorityFlags;
            ClientUser.Description = mCurrentUser.Description;
            ClientUser.Email = mCurrentUser.Email;
            ClientUser.FullName = mCurrentUser.FullName;
            ClientUser.Issuer = mCurrentUser.Issuer;
            ClientUser.MinPasswordChars = mCurrentUser.MinPasswordChars;
            ClientUser.MinPasswordDigits = mCurrentUser.MinPasswordDigits;
            ClientUser.Password = mCurrentUser.Password;
            ClientUser.SessionTimeout = mCurrentUser.SessionTimeout;
            ClientUser.SignatureCharCount = mCurrentUser.SignatureCharCount;
            ClientUser.SizeInBytes = mCurrentUser.SizeInBytes;
            ClientUser.UserID = mCurrentUser.UserID;
            ClientUser.UserName = mCurrentUser.UserName;
            ClientUser.signatures = new List<string>(mCurrentUser.signatures);


            // These checks come after the copy, so a refused caller still receives the account
            // details. The disabled state is tested before the locked state.
            if (ClientUser.AccountFlags.HasFlag(ACCOUNT_FLAGS.ACCOUNT_DISABLED))
                return ERROR_CODES.ERROR_ACCOUNT_DISABLED;
            if (ClientUser.AccountFlags.HasFlag(ACCOUNT_FLAGS.ACCOUNT_LOCKED))
                return ERROR_CODES.ERROR_ACCOUNT_LOCKED;

            // The session is updated only when the account is neither disabled nor locked.
            Session.Instance.LoggedOn = true;
            Session.Instance.Authority = ClientUser.AuthorityFlags;
            return ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// Sends the user name with the logout request code, then resets the current user and
        /// clears the session whatever the exchange returned. Only the error code shows whether the
        /// server was reached.
        /// </summary>
        internal static ERROR_CODES LogOnWithToken(string Username)
        {
            Instance.Locked = true;
            List<Byte> bytes = new List<Byte>();
            // Backslashes are removed before the length is computed, so the length byte matches
            // the bytes sent.
            Username = Username.Replace(@"\", "");
            Byte userLength = (Byte)(Username.Length * sizeof(Char));
            bytes.Add(userLength);
            bytes.AddRange(Encoding.Unicode.GetBytes(Username));

            ERROR_CODES ec = ERROR_CODES.SUCCESS;
            // The payload is one length byte followed by the UTF-16 name.
            if (!ConnectTcp(Constants.REQUEST_CODE_LOGOUT, (ushort)bytes.Count, bytes.ToArray()))
                ec = ERROR_CODES.ERROR_ESTABLISH_TCP;


            // Runs after the exchange so that a failed exchange still logs the session off.
            mCurrentUser.Reset();

            Session.Instance.LoggedOn = false;
            Session.Instance.Authority = AUTHORITY_FLAGS.NONE;

            Instance.Locked = false;
            return ec;
        }

        /// <summary>
        /// Payload is the full fixed-layout account record, then a one-byte UTF-16 length of the
        /// new password and the password itself.
        /// </summary>
        internal static ERROR_CODES ChangePassword(UserAccount Account, String Password)
        {
            Instance.Locked = true;
            Byte passLength = (Byte)(Password.Length * sizeof(Char));
            List<Byte> bytes = new List<Byte>();
            AddUserAccountToRTF(ref bytes, Account);
            bytes.Add(passLength);
            bytes.AddRange(Encoding.Unicode.GetBytes(Password));

            if (!ConnectTcp(Constants.REQUEST_CODE_CHANGE_PWD, (ushort)bytes.Count, bytes.ToArray()))
            {
                Instance.Locked = false;
                return ERROR_CODES.ERROR_ESTABLISH_TCP;
            }

            // The cached password is updated only for a loaded user with a nonzero ID and a name,
            // so a logged-out record keeps its empty values.
            if (mCurrentUser.UserID > 0)
                if (mCurrentUser.UserName != String.Empty)
                    mCurrentUser.Password = Password;

            Instance.Locked = false;
            return ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// Sends a signature record to the server. The payload is three length-prefixed strings,
        /// then the fixed-layout signature, then a confirmation byte.
        /// </summary>
        internal static ERROR_CODES SubmitSignature(DigitalSignature nds, String Signature, String Email, String Issuer, bool Confirmed)
        {
            // Returns before Locked is set, so an unconfigured server leaves the flag untouched.
            if (!IsConfigured())
                return ERROR_CODES.ERROR_BAD_SERVER;

            Instance.Locked = true;

            List<Byte> bytes = new List<Byte>();

            // Prefixes are UInt16 character counts, not byte counts. For example, Email "ab" gives
            // 02 00 followed by four UTF-16 bytes. An empty Email or Issuer sends only its zero
            // prefix.
            ushort etLength = (ushort)Email.Length;
            bytes.AddRange(BitConverter.GetBytes(etLength));
            if (etLength > 0)
                bytes.AddRange(Encoding.Unicode.GetBytes(Email));

            ushort isLength = (ushort)Issuer.Length;
            bytes.AddRange(BitConverter.GetBytes(isLength));
            if (isLength > 0)
                bytes.AddRange(Encoding.Unicode.GetBytes(Issuer));

            // The signature text is always written, with no empty check; an empty string adds
            // nothing after its prefix.
            ushort spLength = (ushort)Signature.Length;
            bytes.AddRange(BitConverter.GetBytes(spLength));
            bytes.AddRange(Encoding.Unicode.GetBytes(Signature));


            Byte[] domainBytes = GetBytes(nds);
            bytes.AddRange(domainBytes);

            // One byte: 1 when confirmed, 0 otherwise.
            bytes.Add((byte)(Confirmed ? 1 : 0));

            if (!ConnectTcp(Constants.REQUEST_CODE_DEVICE_DATA, (ushort)bytes.Count, bytes.ToArray()))
            {
                Instance.Locked = false;
                return ERROR_CODES.ERROR_ESTABLISH_TCP;
            }
            Instance.Locked = false;
            return ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// Sends the current user name with the present and proposed passwords under the
        /// GET_USERINFO request code. A successful reply is parsed into mCurrentUser by
        /// GetUserByID.
        /// </summary>
        internal static ERROR_CODES RegisterAccount(String Password, String ProposedPassword)
        {
            if (!IsConfigured())
                return ERROR_CODES.ERROR_BAD_SERVER;

            Instance.Locked = true;
            List<Byte> bytes = new List<Byte>();

            // ParseUserAccount decodes the whole fixed-width name field, so the stored name keeps
            // its NUL padding. Removing U+0000 to U+001F drops that padding before the character
            // count is taken.
            String modUserName = Regex.Replace(mCurrentUser.UserName, @"[\u0000-\u001F]", "");
            int usLength = modUserName.Length;
            bytes.AddRange(BitConverter.GetBytes((ushort)usLength));
            bytes.AddRange(Encoding.Unicode.GetBytes(modUserName));

            int pwLength = Password.Length;
            bytes.AddRange(BitConverter.GetBytes((ushort)pwLength));
            if (pwLength > 0)
                bytes.AddRange(Encoding.Unicode.GetBytes(Password.ToString()));

            pwLength = ProposedPassword.Length;
            bytes.AddRange(BitConverter.GetBytes((ushort)pwLength));
            if (pwLength > 0)
                bytes.AddRange(Encoding.Unicode.GetBytes(ProposedPassword.ToString()));

            // Each string is sent as a UInt16 character count followed by UTF-16 bytes, and empty
            // passwords send only the count.
            if (!ConnectTcp(Constants.REQUEST_CODE_GET_USERINFO, (ushort)bytes.Count, bytes.ToArray()))
            {
                Instance.Locked = false;
                return ERROR_CODES.ERROR_ESTABLISH_TCP;
            }

            Instance.Locked = false;
            return ERROR_CODES.SUCCESS;
        }


        /// <summary>
        /// Same payload shape as RegisterAccount, sent under the GET_UID request code. The user
        /// name is sent as stored, including any NUL padding from the fixed-width field.
        /// </summary>
        internal static ERROR_CODES UpdateAccount(String Password, string ProposedPassword)
        {
            if (!IsConfigured())
                return ERROR_CODES.ERROR_BAD_SERVER;

            Instance.Locked = true;
            List<Byte> bytes = new List<Byte>();

            ushort nmLength = (ushort)mCurrentUser.UserName.Length;
            bytes.AddRange(BitConverter.GetBytes(nmLength));
            bytes.AddRange(Encoding.Unicode.GetBytes(mCurrentUser.UserName));

            ushort pwLength = (ushort)Password.Length;
            bytes.AddRange(BitConverter.GetBytes(pwLength));
            if (pwLength > 0)
                bytes.AddRange(Encoding.Unicode.GetBytes(Password.ToString()));

            pwLength = (ushort)ProposedPassword.Length;
            bytes.AddRange(BitConverter.GetBytes(pwLength));
            if (pwLength > 0)
                bytes.AddRange(Encoding.Unicode.GetBytes(ProposedPassword.ToString()));


            if (!ConnectTcp(Constants.REQUEST_CODE_GET_UID, (ushort)bytes.Count, bytes.ToArray()))
            {
                Instance.Locked = false;
                return ERROR_CODES.ERROR_ESTABLISH_TCP;
            }

            Instance.Locked = false;
            return ERROR_CODES.SUCCESS;
        }

        /// <summary>
        /// Sends the cleaned current user name and a signature string. The server's verdict arrives
        /// only as the reply's error code, which GetValidationInfo turns into success or failure.
        /// </summary>
        internal static ERROR_CODES ValidateUser(String Signature)
        {
            if (!IsConfigured())
                return ERROR_CODES.ERROR_BAD_SERVER;

            Instance.Locked = true;
            List<Byte> bytes = new List<Byte>();

            String modUserName = Regex.Replace(mCurrentUser.UserName, @"[\u0000-\u001F]", "");
            int usLength = modUserName.Length;
            bytes.AddRange(BitConverter.GetBytes((ushort)usLength));
            bytes.AddRange(Encoding.Unicode.GetBytes(modUserName));

            int sgLength = Signature.Length;
            bytes.AddRange(BitConverter.GetBytes((ushort)sgLength));
            bytes.AddRange(Encoding.Unicode.GetBytes(Signature));

            if (!ConnectTcp(Constants.REQUEST_CODE_VALIDATE_USER, (ushort)bytes.Count, bytes.ToArray()))
            {
                Instance.Locked = false;
                return ERROR_CODES.ERROR_ESTABLISH_TCP;
            }

            Instance.Locked = false;
            return ERROR_CODES.SUCCESS;
        }

        #endregion


        #region Process Server's Answer
        /// <summary>
        /// Reply header: UInt16 ID code at 0, UInt32 checksum at 2, UInt16 error code at 6. The
        /// reply is accepted only when the ID code matches and the error code is 0.
        /// </summary>
        private static bool GetLoginInfo(byte[] buffer)
        {
            UInt16 UicCode = BitConverter.ToUInt16(buffer, 0);
            if (UicCode != Constants.ID_CODE)
                return false;

            UInt32 Checksum = BitConverter.ToUInt32(buffer, 2);
            UInt16 ErrorCode = BitConverter.ToUInt16(buffer, 6);

            if (ErrorCode != 0)
                return false;

            // Everything after HEADER_SIZE is the account record that ParseUserAccount reads.
            Byte[] account = new Byte[buffer.Length - Constants.HEADER_SIZE];
            Buffer.BlockCopy(buffer, Constants.HEADER_SIZE, account, 0, buffer.Length - Constants.HEADER_SIZE);
            return ParseUserAccount(account);
        }

        /// <summary>
        /// Same header checks and account parsing as a logon reply.
        /// </summary>
        private static bool GetUserByID(byte[] buffer)
        {
            UInt16 UicCode = BitConverter.ToUInt16(buffer, 0);
            if (UicCode != Constants.ID_CODE)
                return false;

            UInt32 Checksum = BitConverter.ToUInt32(buffer, 2);
            UInt16 ErrorCode = BitConverter.ToUInt16(buffer, 6);

            if (ErrorCode != 0)
                return false;

            Byte[] account = new Byte[buffer.Length - Constants.HEADER_SIZE];
            Buffer.BlockCopy(buffer, Constants.HEADER_SIZE, account, 0, buffer.Length - Constants.HEADER_SIZE);
            return ParseUserAccount(account);
        }


        /// <summary>
        /// Reads the semicolon-separated signature list that follows the header. Its byte length
        /// comes from the SignatureCharCount that ParseUserAccount stored before sending this
        /// request.
        /// </summary>
        static bool GetAuthInfo(byte[] buffer)
        {
            UInt16 UicCode = BitConverter.ToUInt16(buffer, 0);
            if (UicCode != Constants.ID_CODE)
                return false;

            UInt32 Checksum = BitConverter.ToUInt32(buffer, 2);
            UInt16 ErrorCode = BitConverter.ToUInt16(buffer, 6);

            if (ErrorCode != 0)
                return false;

            Int32 offset = Constants.HEADER_SIZE;
            uint Count = mCurrentUser.SignatureCharCount;
            // The list must fit inside the reply, otherwise the reply is rejected before any
            // decoding.
            ulong endofSignature = (UInt32)(offset + (int)Count);

            if (endofSignature > (ulong)buffer.Length)
                return false;

            // Decodes SignatureCharCount - 1 bytes. For example, a count of 13 decodes 12 bytes as
            // the 6 characters "s1;s2;".
            string strSignatures = Encoding.Unicode.GetString(buffer, Constants.HEADER_SIZE, (int)mCurrentUser.SignatureCharCount - 1);
            String[] substr = strSignatures.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

            // Empty entries are dropped, so "s1;s2;" adds "s1" and "s2". They are appended to the
            // existing list rather than replacing it.
            if (substr.Length != 0)
                mCurrentUser.signatures.AddRange(substr);

            return true;
        }

        /// <summary>
        /// Logout, password-change, device-data, update and validation replies carry no body that
        /// is read; the result depends on the ID code and the error code alone.
        /// </summary>
        private static bool GetLogoutInfo(byte[] buffer)
        {
            UInt16 UicCode = BitConverter.ToUInt16(buffer, 0);
            if (UicCode != Constants.ID_CODE)
                return false;

            UInt32 Checksum = BitConverter.ToUInt32(buffer, 2);
            UInt16 ErrorCode = BitConverter.ToUInt16(buffer, 6);

            if (ErrorCode != 0)
                return false;

            return true;
        }

        private static bool GetChangePasswordInfo(byte[] buffer)
        {
            UInt16 UicCode = BitConverter.ToUInt16(buffer, 0);
            if (UicCode != Constants.ID_CODE)
                return false;

            UInt32 Checksum = BitConverter.ToUInt32(buffer, 2);
            UInt16 ErrorCode = BitConverter.ToUInt16(buffer, 6);

            if (ErrorCode != 0)
                return false;

            return true;
        }

        private static bool GetDeviceInfo(byte[] buffer)
        {
            UInt16 UicCode = BitConverter.ToUInt16(buffer, 0);
            if (UicCode != Constants.ID_CODE)
                return false;

            UInt32 Checksum = BitConverter.ToUInt32(buffer, 2);
            UInt16 ErrorCode = BitConverter.ToUInt16(buffer, 6);

            if (ErrorCode != 0)
                return false;

            // not necessary to process this
            return true;
        }

        private static bool GetUpdateInfo(byte[] buffer)
        {
            UInt16 UicCode = BitConverter.ToUInt16(buffer, 0);
            if (UicCode != Constants.ID_CODE)
                return false;

            UInt32 Checksum = BitConverter.ToUInt32(buffer, 2);
            UInt16 ErrorCode = BitConverter.ToUInt16(buffer, 6);

            if (ErrorCode != 0)
                return false;

            return true;
        }

        private static bool GetValidationInfo(byte[] buffer)
        {
            UInt16 UicCode = BitConverter.ToUInt16(buffer, 0);
            if (UicCode != Constants.ID_CODE)
                return false;

            UInt32 Checksum = BitConverter.ToUInt32(buffer, 2);
            UInt16 ErrorCode = BitConverter.ToUInt16(buffer, 6);

            if (ErrorCode != 0)
                return false;

            return true;
        }
        #endregion

        /// <summary>
        /// Serializes an account in the fixed order that ParseUserAccount reads back. Numeric
        /// fields are written at the widths of the account's own properties, and flags are written
        /// as UInt32.
        /// </summary>
        private static void AddUserAccountToRTF(ref List<Byte> Recv, UserAccount acnt)
        {
            Recv.AddRange(BitConverter.GetBytes(acnt.SizeInBytes));
            Recv.AddRange(BitConverter.GetBytes((UInt32)acnt.AccountFlags));
            Recv.AddRange(BitConverter.GetBytes(acnt.UserID));
            Recv.AddRange(BitConverter.GetBytes(acnt.MinPasswordChars));
            Recv.AddRange(BitConverter.GetBytes(acnt.MinPasswordDigits));
            Recv.AddRange(BitConverter.GetBytes(acnt.SessionTimeout));

            // Each string is UTF-16 inside a zero-filled field of fixed width. A string whose byte
            // length exceeds its field width makes BlockCopy throw ArgumentException.
            Byte[] field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_USER_NAME));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(acnt.UserName), 0, field, 0, acnt.UserName.Length * sizeof(Char));

            Recv.AddRange(field);

            field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_FULL_NAME));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(acnt.FullName), 0, field, 0, acnt.FullName.Length * sizeof(Char));

            Recv.AddRange(field);

            field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_DESCRIPTION));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(acnt.Description), 0, field, 0, acnt.Description.Length * sizeof(Char));
            Recv.AddRange(field);

            field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_EMAIL_ADDRESS));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(acnt.Email), 0, field, 0, acnt.Email.Length * sizeof(Char));
            Recv.AddRange(field);

            field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_PASSWORD));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(acnt.Password), 0, field, 0, acnt.Password.Length * sizeof(Char));
            Recv.AddRange(field);

            field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_ISSUER));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(acnt.Issuer), 0, field, 0, acnt.Issuer.Length * sizeof(Char));

            Recv.AddRange(field);

            // Closes with the signature count, a reserved zero and the authority flags;
            // ParseUserAccount takes the authority flags from the last four bytes.
            Recv.AddRange(BitConverter.GetBytes(acnt.SignatureCharCount));
            Recv.AddRange(BitConverter.GetBytes(Constants.RESERVED_INT_ZERO));
            Recv.AddRange(BitConverter.GetBytes((UInt32)acnt.AuthorityFlags));
        }

        /// <summary>
        /// Fixed-layout signature record: reserved zero, flags as UInt32, user ID, six zero-padded
        /// UTF-16 fields, the timestamp parts and the time zone.
        /// </summary>
        private static byte[] GetBytes(DigitalSignature sig)
        {
            List<Byte> Recv = new List<Byte>();

            Recv.AddRange(BitConverter.GetBytes(Constants.RESERVED_INT_ZERO));
            Recv.AddRange(BitConverter.GetBytes((UInt32)sig.SignatureFlags));
            Recv.AddRange(BitConverter.GetBytes(sig.UserID));

            Byte[] field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_USER_NAME));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(sig.UserName), 0, field, 0, sig.UserName.Length * sizeof(Char));

            Recv.AddRange(field);

            field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_FULL_NAME));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(sig.FullName), 0, field, 0, sig.FullName.Length * sizeof(Char));

            Recv.AddRange(field);

            field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_DESCRIPTION));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(sig.Description), 0, field, 0, sig.Description.Length * sizeof(Char));

            Recv.AddRange(field);

            // The Email field uses the MAX_USER_NAME width here, unlike the MAX_EMAIL_ADDRESS
            // width in the account record.
            field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_USER_NAME));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(sig.Email), 0, field, 0, sig.Email.Length * sizeof(Char));

            Recv.AddRange(field);

            field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_ISSUER));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(sig.Issuer), 0, field, 0, sig.Issuer.Length * sizeof(Char));

            Recv.AddRange(field);

            field = Enumerable.ToArray(Enumerable.Repeat((byte)0, Constants.MAX_SIGNATURE));
            Buffer.BlockCopy(Encoding.Unicode.GetBytes(sig.Signature), 0, field, 0, sig.Signature.Length * sizeof(Char));

            Recv.AddRange(field);

            // Eight UInt16 values in the same order as a Win32 SYSTEMTIME: year, month, day of
            // week, day, hour, minute, second, millisecond.
            Recv.AddRange(BitConverter.GetBytes(((ushort)sig.TimeStamp.Year)));
            Recv.AddRange(BitConverter.GetBytes(((ushort)sig.TimeStamp.Month)));
            Recv.AddRange(BitConverter.GetBytes(((ushort)sig.TimeStamp.DayOfWeek)));
            Recv.AddRange(BitConverter.GetBytes(((ushort)sig.TimeStamp.Day)));
            Recv.AddRange(BitConverter.GetBytes(((ushort)sig.TimeStamp.Hour)));
            Recv.AddRange(BitConverter.GetBytes(((ushort)sig.TimeStamp.Minute)));
            Recv.AddRange(BitConverter.GetBytes(((ushort)sig.TimeStamp.Second)));
            Recv.AddRange(BitConverter.GetBytes(((ushort)sig.TimeStamp.Millisecond)));
            // The time zone value is written as an 8-byte long.
            Recv.AddRange(BitConverter.GetBytes((long)sig.TimeZone));

            return Recv.ToArray();
        }

        /// <summary>
        /// Fills mCurrentUser from an account record laid out as AddUserAccountToRTF writes it. A
        /// reply that carries a signature count then triggers a follow-up signature request, and
        /// its result becomes this method's result.
        /// </summary>
        private static bool ParseUserAccount(byte[] buffer)
        {
            Int32 offset = 0;

            if (offset > buffer.Length)
                return false;
            mCurrentUser.SizeInBytes = BitConverter.ToUInt32(buffer, offset); offset += sizeof(UInt32);

            if (offset > buffer.Length)
                return false;
            mCurrentUser.AccountFlags = (ACCOUNT_FLAGS)(Int32)BitConverter.ToUInt32(buffer, offset); offset += sizeof(UInt32);

            if (offset > buffer.Length)
                return false;
            mCurrentUser.UserID = BitConverter.ToUInt32(buffer, offset); offset += sizeof(UInt32);

            if (offset > buffer.Length)
                return false;
            mCurrentUser.MinPasswordChars = BitConverter.ToUInt16(buffer, offset); offset += sizeof(UInt16);

            if (offset > buffer.Length)
                return false;
            mCurrentUser.MinPasswordDigits = BitConverter.ToUInt16(buffer, offset); offset += sizeof(UInt16);

            if (offset > buffer.Length)
                return false;
            mCurrentUser.SessionTimeout = BitConverter.ToUInt32(buffer, offset); offset += sizeof(UInt32);

            if (offset > buffer.Length)
                return false;
            // Each string is decoded from the whole fixed-width field, so any zero padding stays
            // in the string as NUL characters.
            mCurrentUser.UserName = Encoding.Unicode.GetString(buffer, offset, Constants.MAX_USER_NAME); offset += Constants.MAX_USER_NAME;

            if (offset > buffer.Length)
                return false;
            mCurrentUser.FullName = Encoding.Unicode.GetString(buffer, offset, Constants.MAX_FULL_NAME); offset += Constants.MAX_FULL_NAME;

            if (offset > buffer.Length)
                return false;
            mCurrentUser.Description = Encoding.Unicode.GetString(buffer, offset, Constants.MAX_DESCRIPTION); offset += Constants.MAX_DESCRIPTION;

            if (offset > buffer.Length)
                return false;
            mCurrentUser.Email = Encoding.Unicode.GetString(buffer, offset, Constants.MAX_EMAIL_ADDRESS); offset += Constants.MAX_EMAIL_ADDRESS;

            if (offset > buffer.Length)
                return false;
            mCurrentUser.Password = Encoding.Unicode.GetString(buffer, offset, Constants.MAX_PASSWORD); offset += Constants.MAX_PASSWORD;

            if (offset > buffer.Length)
                return false;
            mCurrentUser.Issuer = Encoding.Unicode.GetString(buffer, offset, Constants.MAX_ISSUER); offset += Constants.MAX_ISSUER;

            if (offset > buffer.Length)
                return false;
            mCurrentUser.SignatureCharCount = BitConverter.ToUInt32(buffer, offset);

            // The authority flags are read from the last four bytes of the buffer, whatever lies
            // between the signature count and the end.
            offset = buffer.Length - sizeof(UInt32);
            mCurrentUser.AuthorityFlags = (AUTHORITY_FLAGS)(Int32)BitConverter.ToUInt32(buffer, offset);

            // A record is rejected only when the user ID is 0 and the name is also empty.
            if (mCurrentUser.UserID == 0)
                if (mCurrentUser.UserName == String.Empty)
                    return false;

            // A nonzero signature count means the list has to be fetched with a second exchange,
            // which GetAuthInfo parses using this count.
            if (mCurrentUser.SignatureCharCount > 0)
            {
                if (buffer.Length > Constants.HEADER_SIZE)
                {
                    // The first four bytes, the SizeInBytes field, are zeroed, and the same record
                    // is sent back as the signature request's payload.
                    buffer[0] = buffer[1] = buffer[2] = buffer[3] = 0;
                    return ConnectTcp(Constants.REQUEST_CODE_GET_SIGNATURES, (ushort)buffer.Length, buffer);
                }
            }
            return true;
        }

    }
}
