/*
 * Supplies values that all come from ConstantTable lookups by integer index. Two static methods
 * build fixed nine-byte lists. ChipCard sets its ChipID once its inherited state is initialized.
 * Session keeps one shared object holding a user id, signature and authority flags, and log-on
 * state. Its properties are all read-write, so a change made through Instance is seen by every
 * caller.
 */
using System.Collections.Generic;

namespace Calibration
{
	internal sealed class ByteTables
	{
		public ByteTables()
        {
        }

		/// <summary>
		/// Builds a new nine-element list on every call from table indexes 596 through 628, in
		/// steps of four; each cast to byte keeps only the low eight bits in the default unchecked
		/// context.
		/// </summary>
		internal static List<byte> FirstByteSequence()
		{
			return new List<byte>(){(byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(596), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(600), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(604), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(608), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(612), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(616), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(620), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(624), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(628)};
		}

		/// <summary>
		/// Same shape as FirstByteSequence, using indexes 632 through 664, which continue right
		/// after its last index.
		/// </summary>
		internal static List<byte> SecondByteSequence()
		{
			return new List<byte>(){(byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(632), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(636), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(640), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(644), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(648), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(652), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(656), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(660), (byte)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(664)};
		}
	}

	internal sealed class ChipCard : UsbInterface
	{
		internal ChipCard()
        {
            // InitializeState runs first, so the ChipID read from index 668 is the value left
            // after construction, even if InitializeState also sets ChipID.
            this.InitializeState();
			ChipID = (ModeKind)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(668);
        }
	}

	internal sealed class Session
	{
		private int userId;

		private DraveFen.SDK.DraveFenIO.SIGNATURE_FLAGS signatureFlags;

		private DraveFen.SDK.DraveFenIO.AUTHORITY_FLAGS authority;

		private bool loggedOn;

		private bool requiredLogOn;

		/// <summary>
		/// Defaults come from table indexes 672 through 688; each boolean is true for any nonzero
		/// table value.
		/// </summary>
		private Session()
        {
			UserID = (int)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(672);
			SignatureFlags = (DraveFen.SDK.DraveFenIO.SIGNATURE_FLAGS)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(676);
			Authority = (DraveFen.SDK.DraveFenIO.AUTHORITY_FLAGS)ConstantTable.c30bce0c660cb29ceabedb3204b596a09(680);
			LoggedOn = ConstantTable.c30bce0c660cb29ceabedb3204b596a09(684) != 0;
			RequiredLogOn = ConstantTable.c30bce0c660cb29ceabedb3204b596a09(688) != 0;
        }

		/// <summary>
		/// Created when the type is initialized, so Instance never returns null, and all callers
		/// share this object because the constructor is private.
		/// </summary>
		private static Session instance = new Session();

		internal int UserID {
			get { return userId; }
			set { userId = value; }
		}

		internal DraveFen.SDK.DraveFenIO.SIGNATURE_FLAGS SignatureFlags {
			get { return signatureFlags; }
			set { signatureFlags = value; }
		}

		internal DraveFen.SDK.DraveFenIO.AUTHORITY_FLAGS Authority {
			get { return authority; }
			set { authority = value; }
		}

		internal bool LoggedOn {
			get { return loggedOn; }
			set { loggedOn = value; }
		}

		internal bool RequiredLogOn {
			get { return requiredLogOn; }
			set { requiredLogOn = value; }
		}

		internal static Session Instance {
			get { return instance; }
		}
	}
}
