using System;
using System.Runtime.InteropServices;
using Calibration;
namespace DraveFen.SDK.DraveFenIO
{
    /// <summary>
    /// Details of the connected interface. The numeric fields default from the table, the strings
    /// default to empty.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public class InterfaceInfo
    {
        /// <summary>
        /// Specifies the device type
        /// </summary>
	    private INTERFACE_TYPE devicetype;

        /// <summary>
        /// Specifies the status flags
        /// </summary>
	    private INTERFACE_STATUS statusflags;

        /// <summary>
        /// Specifies input voltage in mV
        /// </summary>
	    private ushort inputvoltage;
	
	    /// <summary>
        /// Specifies reserved
        /// </summary>
	    private ushort reserved;

        /// <summary>
        /// Specifies the product ID
        /// </summary>
        private string productid;
	
	    /// <summary>
        /// Specifies the firmware version
        /// </summary>
	    private string firmwareversion;
	
	    /// <summary>
        /// Specifies the serial number
        /// </summary>
	    private string serialnumber;
	
	    /// <summary>
        /// Specifies the batch ID
        /// </summary>
	    private string batchid;

        /// <summary>
        /// Creates a new instance of the InterfaceInfo class 
        /// </summary>
        public InterfaceInfo()
        {
            // Initialise to defaults
            devicetype = (INTERFACE_TYPE)ConstantTable.GetInt(93876);
            // The status default is cast from int without range checking, so unnamed bit patterns
            // pass through.
            statusflags = (INTERFACE_STATUS)ConstantTable.GetInt(93880);
            // The voltage is in millivolts as a ushort, so the largest value it can hold is 65535
            // mV.
            inputvoltage = (ushort)ConstantTable.GetInt(93884);
            // Reserved is still read from the table and exposed through a setter, so it carries
            // whatever value the table holds.
            reserved = (ushort)ConstantTable.GetInt(93888);
            // The identity strings start empty, not null, and the setters accept null.
            productid = "";
            firmwareversion = "";
            serialnumber = "";
            batchid = "";
        }

        /// <summary>
        /// Specifies the interface type
        /// </summary>
        public INTERFACE_TYPE DeviceType { get { return devicetype; } set { devicetype = value; } }

        /// <summary>
        /// Specifies the interface status
        /// </summary>
        public INTERFACE_STATUS StatusFlags { get { return statusflags; } set { statusflags = value; } }

        /// <summary>
        /// Specifies the interface input voltage in mV
        /// </summary>
        public ushort InputVoltage { get { return inputvoltage; } set { inputvoltage = value; } }

        /// <summary>
        /// Specifies the interface reserved
        /// </summary>
        public ushort Reserved { get { return reserved; } set { reserved = value; } }

        /// <summary>
        /// Specifies the product ID
        /// </summary>
        public string ProductID { get { return productid; } set { productid = value; } }

        /// <summary>
        /// Specifies the firmware version
        /// </summary>
        public string FirmwareVersion { get { return firmwareversion; } set { firmwareversion = value; } }

        /// <summary>
        /// Specifies the serial number
        /// </summary>
        public string SerialNumber { get { return serialnumber; } set { serialnumber = value; } }

        /// <summary>
        /// Specifies the Batch ID
        /// </summary>
        public string BatchID { get { return batchid; } set { batchid = value; } }
    }
}
