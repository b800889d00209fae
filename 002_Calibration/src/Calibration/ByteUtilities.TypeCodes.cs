/*
 * Maps raw values onto small codes and parses numbers. Every key, mask, default and special string
 * is fetched at call time from ConstantTable and StringTable rather than written inline, so
 * changing a table entry changes every method that reads it. The methods share no fields and need
 * no call order; each reads only its argument and those tables. One helper splits a byte by
 * masking it two ways, shifting the second result right and storing each in its own slot of an
 * array whose length also comes from the table. Another measures how many bytes an object graph
 * takes when run through BinaryFormatter, without keeping those bytes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
namespace Calibration
{
    internal sealed partial class ByteUtilities
    {
        /// <summary>
        /// Returns the position of value within a list of 153 table constants, so a listed value
        /// maps to a zero-based index from 0 to 152, which fits in a byte. The list is rebuilt on
        /// each call. If a value appears more than once, IndexOf gives its first position. When the
        /// comparison against the table constant shows the lookup missed, the method instead
        /// returns the position of a separate fallback constant, so an unknown value shares that
        /// constant's slot.
        /// </summary>
        internal static byte LookupIndex(int value)
        {
             List<int> candidates = new List<int>{ConstantTable.GetInt ( 99592 ) ,ConstantTable.GetInt ( 99596 ) ,ConstantTable.GetInt ( 99600 ) ,ConstantTable.GetInt ( 99604 ) ,ConstantTable.GetInt ( 99608 ) ,ConstantTable.GetInt ( 99612 ) ,ConstantTable.GetInt ( 99616 ) ,ConstantTable.GetInt ( 99620 ) ,ConstantTable.GetInt ( 99624 ) ,ConstantTable.GetInt ( 99628 ) ,ConstantTable.GetInt ( 99632 ) ,ConstantTable.GetInt ( 99636 ) ,ConstantTable.GetInt ( 99640 ) ,ConstantTable.GetInt ( 99644 ) ,ConstantTable.GetInt ( 99648 ) ,ConstantTable.GetInt ( 99652 ) ,ConstantTable.GetInt ( 99656 ) ,ConstantTable.GetInt ( 99660 ) ,ConstantTable.GetInt ( 99664 ) ,ConstantTable.GetInt ( 99668 ) ,ConstantTable.GetInt ( 99672 ) ,ConstantTable.GetInt ( 99676 ) ,ConstantTable.GetInt ( 99680 ) ,ConstantTable.GetInt ( 99684 ) ,ConstantTable.GetInt ( 99688 ) ,ConstantTable.GetInt ( 99692 ) ,ConstantTable.GetInt ( 99696 ) ,ConstantTable.GetInt ( 99700 ) ,ConstantTable.GetInt ( 99704 ) ,ConstantTable.GetInt ( 99708 ) ,ConstantTable.GetInt ( 99712 ) ,ConstantTable.GetInt ( 99716 ) ,ConstantTable.GetInt ( 99720 ) ,ConstantTable.GetInt ( 99724 ) ,ConstantTable.GetInt ( 99728 ) ,ConstantTable.GetInt ( 99732 ) ,ConstantTable.GetInt ( 99736 ) ,ConstantTable.GetInt ( 99740 ) ,ConstantTable.GetInt ( 99744 ) ,ConstantTable.GetInt ( 99748 ) ,ConstantTable.GetInt ( 99752 ) ,ConstantTable.GetInt ( 99756 ) ,ConstantTable.GetInt ( 99760 ) ,ConstantTable.GetInt ( 99764 ) ,ConstantTable.GetInt ( 99768 ) ,ConstantTable.GetInt ( 99772 ) ,ConstantTable.GetInt ( 99776 ) ,ConstantTable.GetInt ( 99780 ) ,ConstantTable.GetInt ( 99784 ) ,ConstantTable.GetInt ( 99788 ) ,ConstantTable.GetInt ( 99792 ) ,ConstantTable.GetInt ( 99796 ) ,ConstantTable.GetInt ( 99800 ) ,ConstantTable.GetInt ( 99804 ) ,ConstantTable.GetInt ( 99808 ) ,ConstantTable.GetInt ( 99812 ) ,ConstantTable.GetInt ( 99816 ) ,ConstantTable.GetInt ( 99820 ) ,ConstantTable.GetInt ( 99824 ) ,ConstantTable.GetInt ( 99828 ) ,ConstantTable.GetInt ( 99832 ) ,ConstantTable.GetInt ( 99836 ) ,ConstantTable.GetInt ( 99840 ) ,ConstantTable.GetInt ( 99844 ) ,ConstantTable.GetInt ( 99848 ) ,ConstantTable.GetInt ( 99852 ) ,ConstantTable.GetInt ( 99856 ) ,ConstantTable.GetInt ( 99860 ) ,ConstantTable.GetInt ( 99864 ) ,ConstantTable.GetInt ( 99868 ) ,ConstantTable.GetInt ( 99872 ) ,ConstantTable.GetInt ( 99876 ) ,ConstantTable.GetInt ( 99880 ) ,ConstantTable.GetInt ( 99884 ) ,ConstantTable.GetInt ( 99888 ) ,ConstantTable.GetInt ( 99892 ) ,ConstantTable.GetInt ( 99896 ) ,ConstantTable.GetInt ( 99900 ) ,ConstantTable.GetInt ( 99904 ) ,ConstantTable.GetInt ( 99908 ) ,ConstantTable.GetInt ( 99912 ) ,ConstantTable.GetInt ( 99916 ) ,ConstantTable.GetInt ( 99920 ) ,ConstantTable.GetInt ( 99924 ) ,ConstantTable.GetInt ( 99928 ) ,ConstantTable.GetInt ( 99932 ) ,ConstantTable.GetInt ( 99936 ) ,ConstantTable.GetInt ( 99940 ) ,ConstantTable.GetInt ( 99944 ) ,ConstantTable.GetInt ( 99948 ) ,ConstantTable.GetInt ( 99952 ) ,ConstantTable.GetInt ( 99956 ) ,ConstantTable.GetInt ( 99960 ) ,ConstantTable.GetInt ( 99964 ) ,ConstantTable.GetInt ( 99968 ) ,ConstantTable.GetInt ( 99972 ) ,ConstantTable.GetInt ( 99976 ) ,ConstantTable.GetInt ( 99980 ) ,ConstantTable.GetInt ( 99984 ) ,ConstantTable.GetInt ( 99988 ) ,ConstantTable.GetInt ( 99992 ) ,ConstantTable.GetInt ( 99996 ) ,ConstantTable.GetInt ( 100000 ) ,ConstantTable.GetInt ( 100004 ) ,ConstantTable.GetInt ( 100008 ) ,ConstantTable.GetInt ( 100012 ) ,ConstantTable.GetInt ( 100016 ) ,ConstantTable.GetInt ( 100020 ) ,ConstantTable.GetInt ( 100024 ) ,ConstantTable.GetInt ( 100028 ) ,ConstantTable.GetInt ( 100032 ) ,ConstantTable.GetInt ( 100036 ) ,ConstantTable.GetInt ( 100040 ) ,ConstantTable.GetInt ( 100044 ) ,ConstantTable.GetInt ( 100048 ) ,ConstantTable.GetInt ( 100052 ) ,ConstantTable.GetInt ( 100056 ) ,ConstantTable.GetInt ( 100060 ) ,ConstantTable.GetInt ( 100064 ) ,ConstantTable.GetInt ( 100068 ) ,ConstantTable.GetInt ( 100072 ) ,ConstantTable.GetInt ( 100076 ) ,ConstantTable.GetInt ( 100080 ) ,ConstantTable.GetInt ( 100084 ) ,ConstantTable.GetInt ( 100088 ) ,ConstantTable.GetInt ( 100092 ) ,ConstantTable.GetInt ( 100096 ) ,ConstantTable.GetInt ( 100100 ) ,ConstantTable.GetInt ( 100104 ) ,ConstantTable.GetInt ( 100108 ) ,ConstantTable.GetInt ( 100112 ) ,ConstantTable.GetInt ( 100116 ) ,ConstantTable.GetInt ( 100120 ) ,ConstantTable.GetInt ( 100124 ) ,ConstantTable.GetInt ( 100128 ) ,ConstantTable.GetInt ( 100132 ) ,ConstantTable.GetInt ( 100136 ) ,ConstantTable.GetInt ( 100140 ) ,ConstantTable.GetInt ( 100144 ) ,ConstantTable.GetInt ( 100148 ) ,ConstantTable.GetInt ( 100152 ) ,ConstantTable.GetInt ( 100156 ) ,ConstantTable.GetInt ( 100160 ) ,ConstantTable.GetInt ( 100164 ) ,ConstantTable.GetInt ( 100168 ) ,ConstantTable.GetInt ( 100172 ) ,ConstantTable.GetInt ( 100176 ) ,ConstantTable.GetInt ( 100180 ) ,ConstantTable.GetInt ( 100184 ) ,ConstantTable.GetInt ( 100188 ) ,ConstantTable.GetInt ( 100192 ) ,ConstantTable.GetInt ( 100196 ) ,ConstantTable.GetInt ( 100200)};if(candidates.IndexOf(value)!=ConstantTable.GetInt ( 100204))return(byte)candidates.IndexOf(value);return(byte)candidates.IndexOf(ConstantTable.GetInt ( 100208));}internal static double ParseInvariantDouble(string text){if(StringChecks.AreEqual(text,"")||(StringChecks.AreEqual(text,StringTable.Get(4048))||(StringChecks.AreEqual(text,StringTable.Get(16822))||StringChecks.AreEqual(text,StringTable.Get(16829)))))return ConstantTable.GetDouble ( 100212);text=text.Replace(StringTable.Get(16836),StringTable.Get(16839));text=text.Replace(StringTable.Get(16844),StringTable.Get(16847));text=text.Replace(StringTable.Get(16852),StringTable.Get(16855));text=text.Replace(StringTable.Get(13638),StringTable.Get(16860));text=text.Replace(StringTable.Get(16865),StringTable.Get(16868));text=text.Replace(StringTable.Get(16873),StringTable.Get(16876));text=text.Replace(StringTable.Get(16881),StringTable.Get(240));double result=System.Convert.ToDouble(text,System.Globalization.CultureInfo.InvariantCulture);return result;}
/// <summary>
/// Casts the device type to its underlying int and tests it against twelve table constants in turn,
/// returning the code paired with the first match. Because the first match wins, a repeated key in
/// the table would hide the later branch. A type that matches none of them, including an enum value
/// outside the declared members, gets the default code from the final else.
/// </summary>
internal static int GetDeviceTypeCode(DraveFen.SDK.DraveFenIO.DEVICE_TYPE deviceType)
        {
            if((int)deviceType ==
            ConstantTable.GetInt ( 100220)){return ConstantTable.GetInt ( 100224);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100228)){return ConstantTable.GetInt ( 100232);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100236)){return ConstantTable.GetInt ( 100240);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100244)){return ConstantTable.GetInt ( 100248);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100252)){return ConstantTable.GetInt ( 100256);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100260)){return ConstantTable.GetInt ( 100264);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100268)){return ConstantTable.GetInt ( 100272);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100276)){return ConstantTable.GetInt ( 100280);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100284)){return ConstantTable.GetInt ( 100288);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100292)){return ConstantTable.GetInt ( 100296);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100300)){return ConstantTable.GetInt ( 100304);
}
else if((int)deviceType ==
            ConstantTable.GetInt ( 100308)){return ConstantTable.GetInt ( 100312);
}
else{return ConstantTable.GetInt ( 100316);
}}internal static byte[] SplitIntoBytes(byte input){byte[] bytes=ByteArrayFactory.Create(ConstantTable.GetInt ( 100320));bytes[ConstantTable.GetInt ( 100324)]=(byte)(input&ConstantTable.GetInt ( 100328));bytes[ConstantTable.GetInt ( 100332)]=(byte)((input&ConstantTable.GetInt ( 100336))>>ConstantTable.GetInt ( 100340));return bytes;}
/// <summary>
/// Serializes graph into a new MemoryStream with BinaryFormatter and returns the stream's Length.
/// That count is every byte the formatter wrote, including its own header and type records, not
/// just field data. The bytes are discarded once the length is read. Every object reachable from
/// graph must be serializable, or Serialize throws SerializationException and no length is
/// returned.
/// </summary>
internal static long MeasureSerializedSize(object graph){System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter=new System.Runtime.Serialization.Formatters.Binary.
BinaryFormatter();System.IO.MemoryStream stream=new System.IO.MemoryStream();formatter.Serialize(stream,graph);long length=stream.Length;stream.Dispose();return length;}}}
