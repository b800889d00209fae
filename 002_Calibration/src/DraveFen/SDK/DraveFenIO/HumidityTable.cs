/*
 * Holds one humidity calibration record: a calibration temperature, three reference humidity
 * values with their matching counts, and three coefficients. It can be built empty, decoded from
 * raw bytes, or built from a temperature and three numbers. The raw form is fourteen bytes read as
 * seven two-byte fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
    [Serializable]
    internal sealed class HumidityTable
    {
        internal double CalTemp;
        internal UInt16 RHCount1;
        internal UInt16 RHCount2;
        internal UInt16 RHCount3;
        internal double RHValue1;
        internal double RHValue2;
        internal double RHValue3;
        internal double HumidityA;
        internal double HumidityB;
        internal double HumidityC;

        internal HumidityTable()
        {
            this.CalTemp = 0.0;
            this.RHCount1 = 0;
            this.RHCount2 = 0;
            this.RHCount3 = 0;
            this.RHValue1 = 0.0;
            this.RHValue2 = 0.0;
            this.RHValue3 = 0.0;
            this.HumidityA = 0.0;
            this.HumidityB = 0.0;
            this.HumidityC = 0.0;
        }

        internal HumidityTable(List<byte> rawData)
        {
            // Temperatures and humidities arrive in hundredths, so a field of 2500 becomes 25.00.
            // Only the temperature also passes through ToInt16Safe.
            this.CalTemp = (ByteUtilities.ToInt16Safe(Convert.ToUInt16(ByteUtilities.BytesToUInt32(rawData.GetRange(0, 2).ToArray()))) / 100.0);
            this.RHValue1 = (ByteUtilities.BytesToUInt32(rawData.GetRange(2, 2).ToArray()) / 100.0);
            this.RHValue2 = (ByteUtilities.BytesToUInt32(rawData.GetRange(4, 2).ToArray()) / 100.0);
            this.RHValue3 = (ByteUtilities.BytesToUInt32(rawData.GetRange(6, 2).ToArray()) / 100.0);
            // Counts are kept as raw integers with no scaling.
            this.RHCount1 = Convert.ToUInt16(ByteUtilities.BytesToUInt32(rawData.GetRange(8, 2).ToArray()));
            this.RHCount2 = Convert.ToUInt16(ByteUtilities.BytesToUInt32(rawData.GetRange(10, 2).ToArray()));
            this.RHCount3 = Convert.ToUInt16(ByteUtilities.BytesToUInt32(rawData.GetRange(12, 2).ToArray()));
            // The coefficients are not part of the raw record and start at zero.
            this.HumidityA = 0.0;
            this.HumidityB = 0.0;
            this.HumidityC = 0.0;
        }

        /// <summary>
        /// The three arguments fill HumidityA, HumidityB and HumidityC, not the RHCount fields,
        /// which stay zero along with the RH values.
        /// </summary>
        internal HumidityTable(double Temp, double Count1, double Count2, double Count3)
        {
            // Converts Celsius to Celsius.
            this.CalTemp = ScaleConversion.ConvertScale(Temp, SENSOR_SCALE.CELSIUS, SENSOR_SCALE.CELSIUS, 0);
            this.HumidityA = Count1;
            this.HumidityB = Count2;
            this.HumidityC = Count3;
        }
    }


}
