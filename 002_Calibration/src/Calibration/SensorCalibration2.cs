/*
 * Turns raw humidity readings from a sensor into calibrated values, and holds the humidity
 * calibration settings and tables that go with them. ResetCalibration sets the version, table ID
 * and limits from ConstantTable and gives the object fresh, empty item lists and a new
 * ConversionSet. DecodeFiltered first checks the raw value against both ends of
 * ConversionSet.ConversionPoints. If it is inside the range, it binary-searches for the bracketing
 * point and passes that index to ConvertToValue, which interpolates between points.
 * BuildHumidityTables is separate from decoding: it fills HumidityTable entries from raw
 * calibration bytes, based on a control byte.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Calibration
{
	internal class SensorCalibration2 : SensorTable
	{
		private double tempCal;

		private double humidityUpper;

		private double humidityMid;

		private double humidityLower;

		private bool extrapolate;

		private bool tempCompensation;

		private byte tableCount;

		/// <summary>
		/// Internal so that callers can pass it by ref to BuildHumidityTables, which fills its
		/// slots but does not allocate the array.
		/// </summary>
		internal DraveFen.SDK.DraveFenIO.HumidityTable[] humidityTables;

		public SensorCalibration2() : base()
		{
		}

		internal double TempCal
		{
			get
			{
				return this.tempCal;
			}

			set
			{
				this.tempCal = value;
			}
		}

		internal double HumidityUpper
		{
			get
			{
				return this.humidityUpper;
			}

			set
			{
				this.humidityUpper = value;
			}
		}

		internal double HumidityMid
		{
			get
			{
				return this.humidityMid;
			}

			set
			{
				this.humidityMid = value;
			}
		}

		internal double HumidityLower
		{
			get
			{
				return this.humidityLower;
			}

			set
			{
				this.humidityLower = value;
			}
		}

		internal bool Extrapolate
		{
			get
			{
				return this.extrapolate;
			}

			set
			{
				this.extrapolate = value;
			}
		}

		internal bool TempCompensation
		{
			get
			{
				return this.tempCompensation;
			}

			set
			{
				this.tempCompensation = value;
			}
		}

		internal byte TableCount
		{
			get
			{
				return this.tableCount;
			}

			set
			{
				this.tableCount = value;
			}
		}

		/// <summary>
		/// Each call replaces the lists and the ConversionSet with new objects rather than clearing
		/// them, so references taken before the call keep the old contents.
		/// </summary>
		protected override sealed void ResetCalibration()
		{
			this.CalVersion = (byte)ConstantTable.GetInt32(96204);
			this.TableID = (byte)ConstantTable.GetInt32(96208);
			this.CalibrationItems = new System.Collections.Generic.List<DraveFen.SDK.DraveFenIO.CalibrationItem>();
			this.CorrectionItems = new System.Collections.Generic.List<DraveFen.SDK.DraveFenIO.CorrectionItem>();
			this.ConversionSet = new DraveFen.SDK.DraveFenIO.ConversionSet();
			this.UpperLimit = ConstantTable.GetDouble(96212);
			this.LowerLimit = ConstantTable.GetDouble(96220);
		}

		/// <summary>
		/// Converts a humidity value from the device into a Relative Humidity value
		/// </summary>
		/// <param name="rawValue">Raw humidity Reading from the unit.</param>
		/// <param name="sensorScale">Sensor scale.</param>
		/// <param name="useWholeNumbers">Whether to return the scaled integer value or the real value</param>
		/// <returns>Relative Humidity as a percentage.</returns>
		internal override double DecodeFiltered(ushort rawValue, DraveFen.SDK.DraveFenIO.SENSOR_SCALE sensorScale, bool useWholeNumbers = false)
		{
			// Most of these starting values are overwritten before use. chartBottom and
			// chartLastItem become the lower and upper search bounds.
			int chartLastItem = ConstantTable.GetInt32(96228);
			int chartBottom = ConstantTable.GetInt32(96232);
			int chartIndex = ConstantTable.GetInt32(96236);
			int reading = ConstantTable.GetInt32(96240);
			bool outOfBounds = (byte)ConstantTable.GetInt32(96244) != 0;
			chartBottom = ConstantTable.GetInt32(96248);
			chartLastItem = this.ConversionSet.ConversionPoints.Count - ConstantTable.GetInt32(96252);
			// The four end checks run in this order, and a later match overwrites the reading and
			// flag set by an earlier one. Any match skips the search and returns a value based
			// only on the end point's Temperature. The list must be non-empty, or the indexing
			// throws.
			if (rawValue < this.ConversionSet.ConversionPoints[ConstantTable.GetInt32(96256)].ADCValue)
			{
				// Out of range
				reading = (int)(this.ConversionSet.ConversionPoints[ConstantTable.GetInt32(96260)].Temperature * ConstantTable.GetDouble(96264)) + ConstantTable.GetInt32(96272);
				outOfBounds = (byte)ConstantTable.GetInt32(96276) != 0;
			}

			if (rawValue == this.ConversionSet.ConversionPoints[ConstantTable.GetInt32(96280)].ADCValue)
			{
				// At low end bound
				reading = (int)(this.ConversionSet.ConversionPoints[ConstantTable.GetInt32(96284)].Temperature * ConstantTable.GetDouble(96288));
				outOfBounds = (byte)ConstantTable.GetInt32(96296) != 0;
			}

			if (rawValue > this.ConversionSet.ConversionPoints[chartLastItem].ADCValue)
			{
				// Out of range
				reading = (int)(this.ConversionSet.ConversionPoints[chartLastItem].Temperature * ConstantTable.GetDouble(96300)) - ConstantTable.GetInt32(96308);
				outOfBounds = (byte)ConstantTable.GetInt32(96312) != 0;
			}

			if (rawValue == this.ConversionSet.ConversionPoints[chartLastItem].ADCValue)
			{
				// At upper end bound
				reading = (int)(this.ConversionSet.ConversionPoints[chartLastItem].Temperature * ConstantTable.GetDouble(96316));
				outOfBounds = (byte)ConstantTable.GetInt32(96324) != 0;
			}

			// Only raw values strictly inside the table reach the search and interpolation.
			if (!outOfBounds)
			{
				// Bisection assumes ADCValue rises with the index. It keeps
				// ConversionPoints[chartBottom].ADCValue below rawValue and narrows until the
				// bounds are next to each other.
				while (chartBottom + ConstantTable.GetInt32(96332) < chartLastItem)
				{
					// Divide them in half to narrow in on value
					chartIndex = (chartBottom + chartLastItem) / ConstantTable.GetInt32(96328);
					if (this.ConversionSet.ConversionPoints[chartIndex].ADCValue < rawValue)
					{
						// The ADC value is still higher than the location's value
						chartBottom = chartIndex;
					}
					else
					{
						// The ADC value is not higher than the location's value
						chartLastItem = chartIndex;
					}
				}

				// The lower bracketing index is what ConvertToValue expects.
				reading = this.ConvertToValue(rawValue, chartBottom);
			}

			// Whole-number mode returns the scaled integer unchanged. Otherwise a rounding offset
			// is added, the value is shifted, and then it is divided into a real value.
			if (useWholeNumbers)
			{
				return reading;
			}
			else
			{
				reading += ConstantTable.GetInt32(96336);
				return (reading >> ConstantTable.GetInt32(96340)) / ConstantTable.GetDouble(96344);
			}
		}

		/// <summary>
		/// The array must already be large enough for the slots written here. Only its elements are
		/// assigned.
		/// </summary>
		protected byte BuildHumidityTables(ref DraveFen.SDK.DraveFenIO.HumidityTable[] humidityTables, TableInitializer item, System.Collections.Generic.List<byte> calData)
		{
			// The control byte is read at the offset that item.ControlOffsets gives, then one byte
			// is picked from the split result.
			byte ccNumber = ByteUtilities.SplitIntoBytes(calData[System.Convert.ToInt32(item.ControlOffsets[ConstantTable.GetInt32(96352)])])[ConstantTable.GetInt32(96356)];
			// One ccNumber value fills one table from FirstTableOffsets, and another fills two,
			// adding one from SecondTableOffsets. Any other value leaves the array untouched.
			// GetRange throws if a range runs past the end of calData.
			if (ccNumber == ConstantTable.GetInt32(96360))
			{
				humidityTables[ConstantTable.GetInt32(96364)] = new DraveFen.SDK.DraveFenIO.HumidityTable(calData.GetRange(System.Convert.ToInt32(item.FirstTableOffsets[ConstantTable.GetInt32(96368)]), ConstantTable.GetInt32(96372)));
			}
			else if (ccNumber == ConstantTable.GetInt32(96376))
			{
				humidityTables[ConstantTable.GetInt32(96380)] = new DraveFen.SDK.DraveFenIO.HumidityTable(calData.GetRange(System.Convert.ToInt32(item.FirstTableOffsets[ConstantTable.GetInt32(96384)]), ConstantTable.GetInt32(96388)));
				humidityTables[ConstantTable.GetInt32(96392)] = new DraveFen.SDK.DraveFenIO.HumidityTable(calData.GetRange(System.Convert.ToInt32(item.SecondTableOffsets[ConstantTable.GetInt32(96396)]), ConstantTable.GetInt32(96400)));
			}

			// Returning ccNumber lets the caller tell how many tables were filled.
			return ccNumber;
		}

		/// <summary>
		/// Calculates the humidity for a given ADC location in the conversion table
		/// </summary>
		/// <param name="rawValue">Raw humidity reading from the unit.</param>
		/// <param name="chartLocation">The conversion point to calculate the humidity</param>
		/// <returns>Calibrated reading from unit.</returns>
		private short ConvertToValue(ushort rawValue, int chartLocation)
		{
			int extension = ConstantTable.GetInt32(96404);
			// This is linear interpolation in integer arithmetic, so the result truncates. With a
			// scaled step of 50 and bracketing ADC values of 100 and 200, a raw value of 150 gives
			// an extension of 50*50/100 = 25. The two ADC values used here must differ, or the
			// division throws.
			extension = (rawValue - this.ConversionSet.ConversionPoints[chartLocation].ADCValue) * (int)System.Math.Round(this.ConversionSet.Step * ConstantTable.GetDouble(96408)) / (this.ConversionSet.ConversionPoints[chartLocation + ConstantTable.GetInt32(96416)].ADCValue - this.ConversionSet.ConversionPoints[chartLocation].ADCValue);
			// Calibrated Humidity = (MaxValue - (PreviousChartLocation * Step + Extension))
			int calHumidity = (short)System.Math.Round(this.ConversionSet.MaxValue * ConstantTable.GetDouble(96420)) - (short)(System.Math.Round(chartLocation * this.ConversionSet.Step * ConstantTable.GetDouble(96428)) + extension);
			// The result counts down from the scaled MaxValue as the table position grows, so
			// higher indices give lower humidity.
			return (short)calHumidity;
		}
	}
}
