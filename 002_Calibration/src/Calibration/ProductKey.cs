#region Using Directives

using System;
using System.Globalization;

#endregion Using Directives

namespace Calibration
{
	//==========================================================================
	//==========================================================================
	#region ProductKey Class

	/// <summary>
	/// Class that parses and generates product keys
	/// </summary>
	internal sealed class ProductKey
	{
		#region Private Fields

        internal static int BaseOffset;
        internal static uint Seed;

        private ushort m_cMonth;
        private ushort m_cDay;
        private uint m_cDaysElapsed;
        private ushort m_cEdition;
        private ushort m_cVariantCode;
        private ushort m_cRevision;
        private ushort m_cTier;
        private ushort m_cCheckValue;
        private ushort m_cYear = 2000;

		private string m_productKey = string.Empty;
		#endregion Private Fields
		
		//======================================================================
		#region ProductKey Ctor

		/// <summary>
		/// Class constructor
		/// </summary>
		public ProductKey(){}
		#endregion ProductKey Ctor
		
		//======================================================================
		#region Generate

		/// <summary>
		/// This method generates the product key string
		/// </summary>
		/// <param name="expiryDate">Date up to which the key is valid</param>
        /// <param name="edition">The edition encoded in the key</param>
        /// <param name="revision">The revision encoded in the key</param>
        /// <param name="tier">The tier encoded in the key</param>
        /// <param name="useExpiryDate">Whether the key expires at the given date or is dated today</param>
		/// <returns>PhaseCode.Success, otherwise the error code</returns>
        public PhaseCode Generate(DateTime expiryDate, ushort edition, ushort revision, ushort tier, bool useExpiryDate)
		{
            if (useExpiryDate)
            {
                // Compares against UtcNow including the time of day, so an expiry earlier today
                // counts as past.
                if(DateTime.Compare(expiryDate, DateTime.UtcNow) > 0)
                {

                    // Today at midnight UTC, so the day count does not depend on the time of day
                    // the key is generated.
                    DateTime todayDateTime = new DateTime(DateTime.UtcNow.Year, DateTime.UtcNow.Month, DateTime.UtcNow.Day,
                                                          00, 00, 00);

                    TimeSpan differenceInTime = new TimeSpan(expiryDate.Ticks - todayDateTime.Ticks);


                    // Rounds TotalDays to the nearest whole number and adds 2. For example, an
                    // expiry 10.4 days after today's midnight gives 12.
                    m_cDaysElapsed = Convert.ToUInt32(differenceInTime.TotalDays + 02);

                    // Only 12 bits of days elapsed fit in the key (0xFFF = 4095). Parts 5 and 7
                    // split them into a 4-bit and an 8-bit part.
                    if (m_cDaysElapsed > 0xFFF)
                    {
                        m_cDaysElapsed = 0xFFF;
                        return PhaseCode.ExpiryTooFar;
                    }
                }
                else
                {
                    return PhaseCode.ExpiryInPast;
                }

                m_cYear = (ushort)expiryDate.Year;
                m_cMonth = (ushort)expiryDate.Month;
                m_cDay = (ushort)expiryDate.Day;

            }
            else
            {
                m_cYear = (ushort)DateTime.UtcNow.Year;
                m_cMonth = (ushort)DateTime.UtcNow.Month;
                m_cDay = (ushort)DateTime.UtcNow.Day;
            }

            // Edition 0 forces the variant code to 0; otherwise the variant code keeps whatever
            // value the instance already holds.
            if (edition == 0)
            {
                m_cVariantCode = 0;
            }   

			// Must run after the date, days and variant fields are set above, because the check
			// value is computed from the member fields. The edition, revision and tier members are
			// not assigned from the arguments here, so their current member values are what get
			// checked.
			CreateCheckValue();

            object[] keyParts = new object[12];
            // The year is stored as an offset from 2000. ParseYear adds 2000 back, so only years
            // 2000 and later fit this scheme.
            keyParts[0] = m_cYear - 2000;
            keyParts[1] = m_cMonth;
            keyParts[2] = m_cVariantCode;
            // Edition, tier, the high part of the days and the high part of the revision each
            // occupy one key character. Edition and those high parts are masked to 4 bits; tier is
            // not masked.
            keyParts[3] = edition & 0x0F;
            keyParts[4] = tier;
            keyParts[5] = (m_cDaysElapsed >> 8) & 0x0F;
            keyParts[6] = (revision >> 8) & 0x0F;
            keyParts[7] = m_cDaysElapsed & 0xFF;
            keyParts[8] = m_cCheckValue & 0xFF;
            keyParts[9] = m_cDay;
            keyParts[10] = revision & 0xFF;
            keyParts[11] = m_cCheckValue >> 8;

			// The key layout comes from the format string. The character offsets read in Validate
			// must match the order and widths of these 12 parts.
			m_productKey = string.Format(StringTable.cfc3d3a8c1c62a306ddfa1876b5e0b760(1), keyParts);

            return PhaseCode.Success;
        }

		#endregion Generate

		//======================================================================
		#region Validate
		
		/// <summary>
		/// This method parses the key entered by the user
		/// </summary>
		/// <param name="productKey">String typed by the user</param>
		/// <returns>PhaseCode.Success, otherwise the error code</returns>
		public PhaseCode Validate(string productKey)
		{
            PhaseCode ReturnValue = PhaseCode.Success;

            // A key is exactly 20 characters; both shorter and longer input is rejected before any
            // substring is taken.
            if(productKey.Length < 20)
            { 
                return PhaseCode.WrongLength;
            }

            if(productKey.Length > 20)
            {
                return PhaseCode.WrongLength;
            }


            // Fields are parsed in a fixed order. The first failure returns its own code, and by
            // then the parser has already reset all fields.
            string pBuff = productKey.Substring(0, 2);          // Year
            ReturnValue = ParseYear(pBuff);
            
            if(ReturnValue != PhaseCode.Success)
			{
				return ReturnValue;
			}

            pBuff = productKey.Substring(2, 2);                   // Month
            ReturnValue = ParseMonth(pBuff);
			if(ReturnValue != PhaseCode.Success)
			{
				return ReturnValue;
			}

            pBuff = productKey.Substring(14, 2);                 // Day
            ReturnValue = ParseDay(pBuff);

			if(ReturnValue != PhaseCode.Success)
			{
				return ReturnValue;
			}

            // Days elapsed is rebuilt from 1 high hex digit at offset 8 and 2 low digits at offset
            // 10, which reverses parts 5 and 7.
            pBuff = string.Concat(productKey.Substring(8, 1), productKey.Substring(10, 2));      // Days elapsed
            ReturnValue = ParseDaysElapsed(pBuff);

			if(ReturnValue != PhaseCode.Success)
			{
				return ReturnValue;
			}

            pBuff = productKey.Substring(6, 1);                 // Edition
            ReturnValue = ParseEdition(pBuff);
			if(ReturnValue != PhaseCode.Success)
			{
				return ReturnValue;
			}

            pBuff = productKey.Substring(4, 2);                 // Variant code
            ReturnValue = ParseVariantCode(pBuff);
			if(ReturnValue != PhaseCode.Success)
			{
				return ReturnValue;
			}

            // Revision is rebuilt from 1 high digit at offset 9 and 2 low digits at offsets 16-17.
            pBuff = string.Concat(productKey.Substring(9, 1), productKey.Substring(16, 2));      // Revision
            ReturnValue = ParseRevision(pBuff);
			if(ReturnValue != PhaseCode.Success)
			{
				return ReturnValue;
			}

            pBuff = productKey.Substring(7, 1);                 // Tier
            ReturnValue = ParseTier(pBuff);
			if(ReturnValue != PhaseCode.Success)
			{
				return ReturnValue;
			}

            // Check value is carried low byte first: chars 18-19 hold the high byte, chars 12-13
            // the low byte, so they are joined high then low before the hex parse.
            pBuff = string.Concat(productKey.Substring(18, 2), productKey.Substring(12, 2));     // Check value
            ReturnValue = ParseCheckValue(pBuff);

			if(ReturnValue != PhaseCode.Success)
			{
				return ReturnValue;
			}

			// The key string is stored only after every field and the check value have passed.
			m_productKey = productKey;
			return PhaseCode.Success;
		}
		#endregion Validate

		//======================================================================
		#region ParseYear

        /// <summary>
		/// This method creates a Year value (string to USHORT)
		/// </summary>
		/// <param name="year">string containing year in hex</param>
		/// <returns>PhaseCode.Success, otherwise, InvalidYear</returns>
		private PhaseCode ParseYear(string year)
		{
            // Accepts hex digits only: no sign or 0x prefix. A parse failure clears every field,
            // not just the year.
            if (!ushort.TryParse(year, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out m_cYear))
            {
                ResetKeyInformation();
                return PhaseCode.InvalidYear;
            }

            // Restores the full year from the 2000 offset written by Generate, e.g. "18" hex gives
            // 24, which becomes 2024.
            m_cYear = (ushort)(m_cYear + 2000);

			return PhaseCode.Success;
		}
		#endregion ParseYear

		//======================================================================
		#region ParseMonth

        /// <summary>
		/// This method creates a month value (string to USHORT)
		/// </summary>
		/// <param name="month">string containing month in hex</param>
		/// <returns>PhaseCode.Success, otherwise, InvalidMonth</returns>
		private PhaseCode ParseMonth(string month)
		{
			// Only hex syntax is checked here; no range check is made, so values such as 0 or
			// above 12 are accepted as long as the check value matches.
			if(!ushort.TryParse(month, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out m_cMonth))
			{
				ResetKeyInformation();
				return PhaseCode.InvalidMonth;
			}

			return PhaseCode.Success;
		}
		#endregion ParseMonth

		//======================================================================
		#region ParseDay

        /// <summary>
		/// This method creates a Day value (string to USHORT)
		/// </summary>
		/// <param name="day">string containing day in hex</param>
		/// <returns>PhaseCode.Success, otherwise, InvalidDay</returns>
		private PhaseCode ParseDay(string day)
		{
			if(!ushort.TryParse(day, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out m_cDay))
			{
				ResetKeyInformation();
				return PhaseCode.InvalidDay;
			}

			return PhaseCode.Success;
		}
		#endregion ParseDay

		//======================================================================
		#region ParseDaysElapsed

		/// <summary>
		/// This method creates a days elapsed value (string to UINT)
		/// </summary>
		/// <param name="daysElapsed">string containing days in hex</param>
		/// <returns>PhaseCode.Success, otherwise, InvalidDaysElapsed</returns>
		private PhaseCode ParseDaysElapsed(string daysElapsed)
        {
            // Up to 3 hex digits arrive here, so the result is at most 0xFFF.
            bool bSuccess = uint.TryParse(daysElapsed, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out m_cDaysElapsed);

            if (!bSuccess)
			{
				ResetKeyInformation();
				return PhaseCode.InvalidDaysElapsed;
			}

			return PhaseCode.Success;
		}
		#endregion ParseDaysElapsed

		//======================================================================
		#region ParseEdition

		/// <summary>
		/// This method creates an edition value (string to USHORT)
		/// </summary>
		/// <param name="edition">string containing edition in hex</param>
		/// <returns>PhaseCode.Success, otherwise, InvalidEdition</returns>
		private PhaseCode ParseEdition(string edition)
		{
			if(!ushort.TryParse(edition, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out m_cEdition))
			{
				ResetKeyInformation();
				return PhaseCode.InvalidEdition;
			}

			return PhaseCode.Success;
		}
		#endregion ParseEdition

		//======================================================================
		#region ParseVariantCode

		/// <summary>
		/// This method creates a variant code value (string to USHORT)
		/// </summary>
		/// <param name="variantCode">string containing variant code in hex</param>
		/// <returns>PhaseCode.Success, otherwise, InvalidVariantCode</returns>
		private PhaseCode ParseVariantCode(string variantCode)
		{
			if(!ushort.TryParse(variantCode, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out m_cVariantCode))
			{
				ResetKeyInformation();
				return PhaseCode.InvalidVariantCode;
			}

			return PhaseCode.Success;
		}
		#endregion ParseVariantCode

		//======================================================================
		#region ParseRevision

		/// <summary>
		/// This method creates a revision value (string to USHORT)
		/// </summary>
		/// <param name="revision">string containing revision in hex</param>
		/// <returns>PhaseCode.Success, otherwise, InvalidRevision</returns>
		private PhaseCode ParseRevision(string revision)
		{
			if(!ushort.TryParse(revision, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out m_cRevision))
			{
				ResetKeyInformation();
				return PhaseCode.InvalidRevision;
			}

			return PhaseCode.Success;
		}
		#endregion ParseRevision

		//======================================================================
		#region ParseTier

		/// <summary>
		/// This method creates a tier value (string to USHORT)
		/// </summary>
		/// <param name="tier">string containing tier in hex</param>
		/// <returns>PhaseCode.Success, otherwise, InvalidTier</returns>
		private PhaseCode ParseTier(string tier)
		{
			if(!ushort.TryParse(tier, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out m_cTier))
			{
				ResetKeyInformation();
				return PhaseCode.InvalidTier;
			}

			return PhaseCode.Success;
		}
		#endregion ParseTier

        //======================================================================
        #region ParseCheckValue

        /// <summary>
        /// This method parses the check value and compares it with the one
        /// computed from the parsed key fields
        /// </summary>
        /// <param name="checkValueString">string containing check value in hex</param>
        /// <returns>PhaseCode.Success, otherwise, InvalidCheckValue</returns>
        private PhaseCode ParseCheckValue(string checkValueString)
        {
            ushort iCheckValue = 0;
            bool bSuccess = ushort.TryParse(checkValueString, System.Globalization.NumberStyles.HexNumber, CultureInfo.InvariantCulture, out iCheckValue);

            if (!bSuccess)
            {
                ResetKeyInformation();
                return PhaseCode.InvalidCheckValue;
            }

            // Recomputes from the fields parsed so far, so every other field must already be
            // parsed; moving this step earlier would compare against stale or reset values.
            CreateCheckValue();

            if (m_cCheckValue != iCheckValue)
            {
                ResetKeyInformation();
                return PhaseCode.CheckValueMismatch;
            }

            return PhaseCode.Success;
        }
        #endregion ParseCheckValue

		//======================================================================
		#region ResetKeyInformation

		/// <summary>
		/// This method resets the currently held key information
		/// </summary>
		private void ResetKeyInformation()
		{
            // 2000 matches the field's initial value, so a reset instance reads as year offset 0.
            m_cYear = 2000;
            m_cMonth = 0;
            m_cDay = 0;
			m_cDaysElapsed = 0;
			m_cEdition = 0;
			m_cVariantCode = 0;
			m_cRevision = 0;
			m_cTier = 0;
			m_cCheckValue = 0;
            m_productKey = string.Empty;
        }
		#endregion ResetKeyInformation

        //======================================================================
        #region CreateCheckValue

        /// <summary>
        /// This method computes the check value from the key fields
        /// </summary>
        private void CreateCheckValue()
        {
            // Each field's little-endian bytes go into odd slots from index 5 upward; the even
            // slots and indices 0-4 stay zero. Changing any slot, width or order changes every
            // check value and rejects all existing keys.
            byte[] keyData = new byte[40];
            byte[] pSource;
            pSource = BitConverter.GetBytes(m_cYear);
            keyData[5] = pSource[0];
            keyData[7] = pSource[1];
            pSource = BitConverter.GetBytes(m_cMonth);
            keyData[9] = pSource[0];
            keyData[11] = pSource[1];
            pSource = BitConverter.GetBytes(m_cDay);
            keyData[13] = pSource[0];
            keyData[15] = pSource[1];
            // Days elapsed is a uint, so it fills four slots where the ushort fields fill two.
            pSource = BitConverter.GetBytes(m_cDaysElapsed);
            keyData[17] = pSource[0];
            keyData[19] = pSource[1];
            keyData[21] = pSource[2];
            keyData[23] = pSource[3];
            pSource = BitConverter.GetBytes(m_cVariantCode);
            keyData[25] = pSource[0];
            keyData[27] = pSource[1];
            pSource = BitConverter.GetBytes(m_cEdition);
            keyData[29] = pSource[0];
            keyData[31] = pSource[1];
            pSource = BitConverter.GetBytes(m_cRevision);
            keyData[33] = pSource[0];
            keyData[35] = pSource[1];
            pSource = BitConverter.GetBytes(m_cTier);
            keyData[37] = pSource[0];
            keyData[39] = pSource[1];

            byte[] checkBytes = ByteUtilities.ComputeCheckBytes(keyData);
            // Only bytes 14 and 15 of the check result are used, byte 14 as the high byte, e.g.
            // 0x3A and 0xC1 give 0x3AC1.
            m_cCheckValue = (ushort)(((checkBytes[14]) << 8) + checkBytes[15]);
        }
        #endregion CreateCheckValue

        #region Properties

        /// <summary>
        /// Get the key string
        /// </summary>
        /// <returns>The current key string</returns>
        internal string GetFormattedKey()
        {
            return m_productKey;
        }

        internal CodeKind Edition
		{
			get
			{
                // Casts the raw parsed number without checking that it names a defined value.
                return (CodeKind)m_cEdition;
			}
		}

        internal ushort VariantCode
        {
            get
            {
                return m_cVariantCode;
            }
        }

        internal ushort Revision
		{
			get
			{
                return m_cRevision;
			}
		}

        internal ToggleState Tier
		{
			get
			{
                return (ToggleState)m_cTier;
			}
		}

		internal ushort Year
		{
			get
			{
                return m_cYear;
			}
		}

        internal ushort Month
		{
			get
			{
                return m_cMonth;
			}
		}

		internal ushort Day
		{
			get
			{
                return m_cDay;
			}
		}

		internal uint DaysElapsed
		{
			get
			{
                return m_cDaysElapsed;
			}
		}
		#endregion Properties
	}
	#endregion ProductKey Class
}
