/*
 * Serializable data holders for calibration. CalibrationItem pairs an ADC reading with a set value
 * and a temperature, CorrectionItem pairs a temperature with a correction, and FileOffsets holds
 * four uint values. Any field that a constructor is not given is read from
 * Calibration.ConstantTable by integer key, so those defaults live in that table rather than in
 * this code.
 */
namespace DraveFen.SDK.DraveFenIO
{
    using System;
    using System.Runtime.InteropServices;

    [Serializable]
    [ComVisible(true)]
    public class CalibrationItem
    {
	private ushort adc;
	private short setvalue;
	private double temperature;

	/// <summary>
	/// Every field comes from the constant table, and the properties can overwrite each one
	/// afterwards.
	/// </summary>
	public CalibrationItem()
	{
	    adc = (ushort)global::Calibration.ConstantTable.GetInteger(39412);
	    setvalue = (short)global::Calibration.ConstantTable.GetInteger(39416);
	    temperature = global::Calibration.ConstantTable.GetDouble(39420);
	}

	public CalibrationItem(
	    ushort ADC, 
	    double Temperature
	) 
	{ 
	    adc = ADC;
	    // Value is not passed in here, so it is read from the table under its own key, which is
	    // separate from the key the parameterless constructor uses.
	    setvalue = (short)global::Calibration.ConstantTable.GetInteger(39428);
	    temperature = Temperature; 
	}

	public CalibrationItem(
	    ushort ADC, 
	    short Value
	)
	{ 
	    adc = ADC;
	    setvalue = Value;
	    temperature = global::Calibration.ConstantTable.GetDouble(39432);
	}

	public CalibrationItem(
	    ushort ADC, 
	    short Value, 
	    double Temperature
	) 
	{ 
	    adc = ADC;
	    setvalue = Value;
	    temperature = Temperature;
	}

	public ushort ADC
	{
	    get { return adc; }
	    set { adc = value;}
	}


	public short Value
	{
	    get { return setvalue; }
	    set { setvalue = value; }
	}

	public double Temperature
	{
	    get { return temperature; }
	    set { temperature = value; }
	}
    }

    [Serializable]
    [ComVisible(true)]
    public class CorrectionItem
    {
	private double temperature;
	private double correction;

	public CorrectionItem (
	    double Temperature, 
	    double Correction
	) 
	{ 
	    temperature = Temperature;
	    correction = Correction;
	}

	public double Temperature
	{
	    get { return temperature; }
	    set { temperature = value; }
	}
		
	public double Correction
	{
	    get { return correction; }
	    set { correction = value; }
	}
    }

    /// <summary>
    /// Internal and sealed, unlike the COM-visible item classes, so it stays out of the public and
    /// COM surface.
    /// </summary>
    [Serializable]
    internal sealed class FileOffsets
    {
	internal FileOffsets()
	{
	    RawData = (uint)global::Calibration.ConstantTable.GetInteger(39440);
	    Signatures = (uint)global::Calibration.ConstantTable.GetInteger(39444);
	    UserData = (uint)global::Calibration.ConstantTable.GetInteger(39448);
	    Spare = (uint)global::Calibration.ConstantTable.GetInteger(39452);
	}

	internal uint RawData { get; set; }

	internal uint Signatures { get; set; }

	internal uint UserData { get; set; }

	internal uint Spare { get; set; }
    }
}
