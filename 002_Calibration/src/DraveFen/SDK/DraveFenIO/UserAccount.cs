using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Calibration;
namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// User account data, including the password and signatures held as plain strings.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class UserAccount
    {
        /// <summary>
        /// Specifies the size of the structure in bytes
        /// </summary>
        private uint sizeinbytes;
        
        /// <summary>
        /// Specifies the accounts flags that determine the users ability to perform some tasks
        /// </summary>
        private ACCOUNT_FLAGS accountflags;

        /// <summary>
        /// Specifies the users unique ID
        /// </summary>
        private uint userid;

        /// <summary>
        /// Specifies the minimum password length 
        /// </summary>
        private ushort minpasswordchars;

        /// <summary>
        /// Specifies the minimum number of digits in the password 
        /// </summary>
        private ushort minpassworddigits;

        /// <summary>
        /// Specifies the session timeout
        /// </summary>
        private uint sessiontimeout;

        /// <summary>
        /// Specifies the users account name
        /// </summary>
        private string username;

        /// <summary>
        /// Specifies the users full name
        /// </summary>
        private string fullname;

        /// <summary>
        /// Specifies the user account description
        /// </summary>
        private string description;

        /// <summary>
        /// Specifies the users email address.
        /// </summary>
        private string email;

        /// <summary>
        /// Specifies the users password.
        /// </summary>
        private string password;

        /// <summary>
        /// Specifies the name of the user who added the account.
        /// </summary>
        private string issuer;

        /// <summary>
        /// Specifies the number of characters in the digital signatures for this user account.
        /// </summary>
        private uint signaturecharcount;

        /// <summary>
        /// Specifies the Authority flags. This allows privileged accounts to perform certain tasks.
        /// </summary>
        private AUTHORITY_FLAGS authorityflags;

        /// <summary>
        /// Specifies a list of the users digital signatures
        /// </summary>
        public List<string> signatures;

        /// <summary>
        /// The constructor reads keys 93924 to 93952, which differ from the 93892 to 93920 keys
        /// that Reset uses. A new object and a reset object can therefore hold different defaults.
        /// </summary>
        public UserAccount()
        {
            // The int is cast to uint unchecked, so a negative table value becomes a large
            // positive number, for example -1 becomes 4294967295.
            sizeinbytes = (uint)ConstantTable.GetInt(93924);
            accountflags = (ACCOUNT_FLAGS)ConstantTable.GetInt(93928);
            userid = (uint)ConstantTable.GetInt(93932);
            minpasswordchars = (ushort)ConstantTable.GetInt(93936);
            minpassworddigits = (ushort)ConstantTable.GetInt(93940);
            sessiontimeout = (uint)ConstantTable.GetInt(93944);
            signaturecharcount = (uint)ConstantTable.GetInt(93948);
            authorityflags = (AUTHORITY_FLAGS)ConstantTable.GetInt(93952);
            username = "";
            fullname = "";
            description = "";
            email = "";
            password = "";
            issuer = "";
            // The constructor creates the signatures list once. It is a public field and can be
            // set to null, which Reset does not handle.
            signatures = new List<string>();
        }

        /// <summary>
        /// Reset restores the fields from the second key range and empties the strings. The key
        /// values run in step with the constructor's, each 32 lower.
        /// </summary>
        internal void Reset()
        {
            // Fields are reassigned in the same order as in the constructor, and each is
            // independent, so the order carries no dependency.
            sizeinbytes = (uint)ConstantTable.GetInt(93892);
            accountflags = (ACCOUNT_FLAGS)ConstantTable.GetInt(93896);
            userid = (uint)ConstantTable.GetInt(93900);
            minpasswordchars = (ushort)ConstantTable.GetInt(93904);
            minpassworddigits = (ushort)ConstantTable.GetInt(93908);
            sessiontimeout = (uint)ConstantTable.GetInt(93912);
            signaturecharcount = (uint)ConstantTable.GetInt(93916);
            authorityflags = (AUTHORITY_FLAGS)ConstantTable.GetInt(93920);
            username = "";
            fullname = "";
            description = "";
            email = "";
            password = "";
            issuer = "";
            // Clear empties the existing list instance instead of replacing it, so any outside
            // reference to signatures sees it emptied too. If signatures was set to null, this
            // line throws NullReferenceException.
            signatures.Clear();
        }

        /// <summary>
        /// Specifies the size of the structure in bytes. 
        /// </summary>
        public uint SizeInBytes { get { return sizeinbytes; } set { sizeinbytes = value; } }
        /// <summary>
        /// Specifies the accounts flags.
        /// </summary>
        public ACCOUNT_FLAGS AccountFlags { get { return accountflags; } set { accountflags = value; } }
        /// <summary>
        /// Specifies the UserID
        /// </summary>
        public uint UserID { get { return userid; } set { userid = value; } }
        /// <summary>
        /// Specifies the minimum password length 
        /// </summary>
        public ushort MinPasswordChars { get { return minpasswordchars; } set { minpasswordchars = value; } }
        /// <summary>
        /// Specifies the minimum number of digits in the password 
        /// </summary>
        public ushort MinPasswordDigits { get { return minpassworddigits; } set { minpassworddigits = value; } }
        
        /// <summary>
        /// Specifies the session timeout
        /// </summary>
        public  uint SessionTimeout { get { return sessiontimeout; } set { sessiontimeout = value; } }

        /// <summary>
        /// Specifies the number of characters in the digital signatures for this user account.
        /// </summary>
        public uint SignatureCharCount { get { return signaturecharcount; } set { signaturecharcount = value; } }

        /// <summary>
        /// Specifies the accounts authority
        /// </summary>
        public AUTHORITY_FLAGS AuthorityFlags { get { return authorityflags; } set { authorityflags = value; } }

        /// <summary>
        /// Specifies the accounts user name
        /// </summary>
        public string UserName { get { return username; } set { username = value; } }

        /// <summary>
        /// Specifies the users full name.
        /// </summary>
        public string FullName { get { return fullname; } set { fullname = value; } }

        /// <summary>
        /// Specifies the accounts description
        /// </summary>
        public string Description { get { return description; } set { description = value; } }

        /// <summary>
        /// Specifies the users email address
        /// </summary>
        public string Email { get { return email; } set { email = value; } }

        /// <summary>
        /// Specifies the users password.
        /// </summary>
        public string Password { get { return password; } set { password = value; } }

        /// <summary>
        /// Specifies the name of the user who created this account.
        /// </summary>
        public string Issuer { get { return issuer; } set { issuer = value; } }
    }
}
