using System;
using System.Collections.Generic;
using System.IO;
using DraveFen.SDK.DraveFenIO;
using Xunit;

// The SDK's public calls (DraveFenIO.LT_*) as a program makes them, with no logger attached:
// the FTDI stand-in names no device.
public class DraveFenIOTests
{
    static DraveFenHandle AttachedToNoLogger()
    {
        DraveFenHandle handle = DraveFenIO.LT_OpenAccess();
        Assert.Equal(ERROR_CODES.ERROR_DEVICE, DraveFenIO.LT_AttachIO(handle, new PortInfo()));
        return handle;
    }

    [Fact]
    public void GetPortInfo_WithNoLogger_ListsNoPort()
    {
        var ports = new List<PortInfo>();
        int count = -1;
        DraveFenIO.LT_GetPortInfo(ports, ref count, COMMPORT_TYPE.ALL);
        Assert.Empty(ports);
        Assert.Equal(0, count);
    }

    [Fact]
    public void AttachIO_RefusesAnUnknownPortType_AndFindsNoLoggerOnUsb()
    {
        DraveFenHandle handle = DraveFenIO.LT_OpenAccess();
        Assert.Equal(ERROR_CODES.ERROR_NOT_SUPPORTED, DraveFenIO.LT_AttachIO(handle, new PortInfo { PortType = COMMPORT_TYPE.UNDEFINED }));
        Assert.Equal(ERROR_CODES.ERROR_NOT_SUPPORTED, DraveFenIO.LT_AttachIO(handle, new PortInfo { PortType = COMMPORT_TYPE.ALL })); // a search filter, no port
        Assert.Equal(ERROR_CODES.ERROR_DEVICE, DraveFenIO.LT_AttachIO(handle, new PortInfo()));
        Assert.False(DraveFenIO.LT_IsOpenIO(handle));
        DraveFenIO.LT_CloseIO(handle);
        DraveFenIO.LT_Close(handle);
        Assert.Equal(ERROR_CODES.NO_DRAVEFEN_ATTACHED, DraveFenIO.LT_AttachIO(null, new PortInfo()));
    }

    [Fact]
    public void GetErrorInfo_NamesThePortThatFailedToOpen()
    {
        string details = null;
        Assert.Equal(ERROR_CODES.ERROR_DEVICE, DraveFenIO.LT_GetErrorInfo(AttachedToNoLogger(), ref details));
        Assert.StartsWith("FAIL_OPEN_PORT", details);
    }

    [Fact]
    public void GetData_AndGetSDKMemory_WithNoLogger_ReportItMissing()
    {
        DraveFenHandle handle = AttachedToNoLogger();
        var info = new ProductInfo();
        var memory = new SDKMemory();
        Assert.Equal(ERROR_CODES.ERROR_UNKOWN_DEVICE, DraveFenIO.LT_GetData(handle, ref info));
        Assert.Equal(ERROR_CODES.NO_DRAVEFEN_ATTACHED, DraveFenIO.LT_GetSDKMemory(handle, 0, ref memory));
    }

    [Fact]
    public void GenerateStatistics_RunsOverAProductWithoutSensors_AndNeedsAHandle()
    {
        DraveFenHandle handle = DraveFenIO.LT_OpenAccess();
        var info = new ProductInfo();
        Assert.Equal(ERROR_CODES.SUCCESS, DraveFenIO.LT_GenerateStatistics(handle, ref info, false));
        Assert.Equal(ERROR_CODES.SUCCESS, DraveFenIO.LT_GenerateCustomStats(handle, ref info, false, 0, 0));
        Assert.Equal(ERROR_CODES.NO_DRAVEFEN_ATTACHED, DraveFenIO.LT_GenerateStatistics(null, ref info, false));
    }

    [Fact]
    public void Hibernate_WithNoLogger_IsNotSupported()
    {
        Assert.Equal(ERROR_CODES.FILE_NOT_SUPPORTED, DraveFenIO.LT_Hibernate(DraveFenIO.LT_OpenAccess()));
    }

    [Fact]
    public void WrongLicenceKey_GrantsNoCalibrationRights()
    {
        string message = "";
        Record.Exception(() => DraveFenIO.LT_ResetAuthorisation("ABCDEFGHIJKLMNOPQRST", ref message));
        DraveFenHandle handle = DraveFenIO.LT_OpenAccess();
        var calibration = new ProductCalibration();
        Assert.Equal(ERROR_CODES.USER_IS_NOT_SUPERUSER, handle.UploadCalibration(calibration));
        Assert.Equal(ERROR_CODES.ERROR_NOT_SUPERUSER, handle.ReadCalibration(ref calibration));
    }

    [Fact]
    public void SaveData_AndSaveConfigSettings_RefuseAProductTheyCannotWrite()
    {
        DraveFenHandle handle = DraveFenIO.LT_OpenAccess();
        string path = Path.Combine(Path.GetTempPath(), "h18-" + Guid.NewGuid() + ".ltd");
        Assert.Equal(ERROR_CODES.INVALID_OPERATION, DraveFenIO.LT_SaveData(handle, path, new ProductInfo()));
        Assert.Equal(ERROR_CODES.PRODUCTID_INVALID_OR_NOT_FOUND, DraveFenIO.LT_SaveConfigSettings(handle, path));
        Assert.Equal("unsupported device.", handle.ErrorDetails);
        Assert.False(File.Exists(path));
    }

    [Fact]
    public void AddSignature_NeedsEveryField_ThenAnOpenFile()
    {
        DraveFenHandle handle = DraveFenIO.LT_OpenAccess();
        var signature = new DigitalSignature { UserID = 1, UserName = "user", Issuer = "issuer", Signature = "signed" };
        Assert.Equal(ERROR_CODES.ERROR_INVALID_DATA, DraveFenIO.LT_AddSignature(handle, signature));
        signature.TimeStamp = DateTime.Now;
        Assert.Equal(ERROR_CODES.ERROR_PROTECTED, DraveFenIO.LT_AddSignature(handle, signature));
        var signatures = new List<DigitalSignature>();
        Assert.Equal(ERROR_CODES.SUCCESS, DraveFenIO.LT_GetSignatures(handle, ref signatures));
        Assert.Empty(signatures);
    }

    [Fact]
    public void LogOnUser_WithNoServerSet_FailsToConnect_AndLogsNobodyOn()
    {
        var user = new UserAccount();
        Assert.Equal(ERROR_CODES.ERROR_ESTABLISH_TCP, DraveFenIO.LT_LogOnUser(ref user, "user", "secret"));
        Assert.Equal(ERROR_CODES.ERROR_ESTABLISH_TCP, DraveFenIO.LT_ChangePassword(user, "secret2"));
        Assert.Equal(ERROR_CODES.ERROR_ESTABLISH_TCP, DraveFenIO.LT_LogOffUser("user"));
        Assert.False(Calibration.Session.Instance.LoggedOn);
    }

    [Fact]
    public void SplitByDelimiter_FindsEachTextOfASyncPacket()
    {
        var parts = Calibration.ByteUtilities.SplitByDelimiter(System.Text.Encoding.ASCII.GetBytes("A\0BC\0D\0"), 0);
        Assert.Equal(new[] { "A", "BC", "D" }, parts.ConvertAll(p => System.Text.Encoding.ASCII.GetString(p)));
    }

    [Fact]
    public void ProcessReading_DecodesAnOrdinarySensorCount()
    {
        var sensor = new Calibration.ThermistorCalibration { UpperLimit = 85, LowerLimit = -40 };
        var attributes = READING_ATTRIBUTES.NONE;
        int scaledRaw = 0;
        Calibration.ScaleConversion.ProcessReading(0x1000, ref attributes, SENSOR_SCALE.CELSIUS, sensor, ref scaledRaw);
        Assert.False(attributes.HasFlag(READING_ATTRIBUTES.RESERVED_NOT_READING));
        Assert.Equal((0x1000 - 13) << 2, scaledRaw);
    }

    [Fact]
    public void DecodeFiltered_InterpolatesInsideTheTable_InCelsius()
    {
        var sensor = new Calibration.ThermistorCalibration { ConversionSet = new ConversionSet { Step = 1, MaxValue = 25 } };
        sensor.ConversionSet.ConversionPoints.AddRange(new[] { new ConversionPoint(25, 100), new ConversionPoint(24, 200), new ConversionPoint(23, 300) });
        Assert.Equal(24.5, sensor.DecodeFiltered(150, SENSOR_SCALE.CELSIUS));
    }

    [Fact]
    public void WpaPskEmpty_OnAFreshNetworkInfo_SaysEmpty()
    {
        Assert.True(new ProductInfo().NetworkInfo.WpaPskEmpty());
    }

    [Fact]
    public void LdaProductInfo_ReportsMinLogIntervalSupport()
    {
        var info = new ProductInfo();
        new Calibration.LogProfile().RefreshProductInfo(ref info);
        Assert.Equal(900u, info.MinLogInterval);
        Assert.True(info.ExtraFlags.HasFlag(EXTRA_FLAGS.SUPPORTS_MIN_LOG_INTERVAL));
    }

    [Fact]
    public void PolynomialSensor_EncodeValue_InvertsDecodeValue()
    {
        var sensor = new Calibration.PolynomialSensorTable();
        Assert.Equal((ushort)256, sensor.EncodeValue(sensor.DecodeValue(256, SENSOR_SCALE.CELSIUS), SENSOR_SCALE.CELSIUS));
        Assert.Equal((ushort)200, sensor.EncodeValue(sensor.DecodeValue(200, SENSOR_SCALE.CELSIUS), SENSOR_SCALE.CELSIUS));
    }

    // The device links (serial port, HID/NFC handle), driven without a logger.
    [Fact]
    public void NfcTransfer_ReadsEveryReportOfAMultiReportReply()
    {
        // A file stands for the device: the 260-byte command goes over the first bytes, then each
        // 2048-byte read takes one report: 0xFF, two header bytes, the payload length 8.
        string path = Path.Combine(Path.GetTempPath(), "nfc-" + Guid.NewGuid() + ".bin");
        var device = new byte[260 + 2048 + 64];
        device[260] = device[260 + 2048] = 0xFF;
        device[263] = device[263 + 2048] = 8;
        File.WriteAllBytes(path, device);
        using (var file = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
        {
            var channel = new Calibration.SerialChannel(6);
            channel.Frame[2] = 135;
            channel.Frame[4] = 10; // 16 bytes expected: two reports of 8
            channel.Transfer(channel, 1, INTERFACE_TYPE.HID, 0, file.SafeFileHandle, new Calibration.CommandSequencer());
            Assert.Equal(22, channel.ReceiveBuffer.Count);
            channel.Dispose();
        }
        File.Delete(path);
    }

    [Fact]
    public void NfcTransfer_SendsACommand145FrameLongerThanFourBytes()
    {
        // A file stands for the device, as above: the report goes over its first bytes. The frame
        // goes from offset 2 (its command byte) into the report after the 3-byte report header.
        string path = Path.Combine(Path.GetTempPath(), "nfc-" + Guid.NewGuid() + ".bin");
        File.WriteAllBytes(path, new byte[260 + 2048]);
        using (var file = new FileStream(path, FileMode.Open, FileAccess.ReadWrite))
        {
            var channel = new Calibration.SerialChannel();
            channel.Frame = new byte[] { 36, 1, 145, 7, 8, 9 };
            channel.Transfer(channel, 1, INTERFACE_TYPE.HID, 0, file.SafeFileHandle, new Calibration.CommandSequencer());
            channel.Dispose();
        }
        byte[] report = File.ReadAllBytes(path);
        File.Delete(path);
        Assert.Equal(new byte[] { 4, 145, 7, 8, 9 }, new ArraySegment<byte>(report, 2, 5));
    }

    // A linear sensor's limits.
    [Fact]
    public void LinearSensor_NormalizedPair_PutsTheLowerTemperatureFirst()
    {
        var sensor = new Calibration.LinearSensorConversion();
        double lower = 0, upper = 0;
        Assert.True(sensor.IsCalibrated());
        Assert.True(sensor.TryNormalizePair(ref lower, ref upper));
        Assert.True(lower < upper);
    }

    // The ActiveX document GetConfigInfo builds for a logger, as Configure reads it back.
    [Fact]
    public void ActiveXConfigDocument_HoldsTheLoggersFlagsAndAlarmSettings()
    {
        var logger = new ProductInfo { NumSensorStructs = 1, DAControl = DACONTROL_FLAGS.DAC_CYCLIC, DeviceFlags = DEVICE_FLAGS.CONFIGURED };
        logger.Sensors.Add(new ProductSensor { SensorFlags = SENSOR_FLAGS.ExternalSensor });
        logger.AlertThreshold[2] = 25.5;
        var doc = new System.Xml.XmlDocument();
        Assert.True(new DraveFenAX().Serialize(ref doc, logger, 0, false, 1, true));
        var configured = new ProductInfo { MaxNumberSensors = 1 };
        configured.Sensors.Add(new ProductSensor());
        Assert.True(new DraveFenAX().Deserialize(doc, ref configured));
        Assert.Equal(DACONTROL_FLAGS.DAC_CYCLIC, configured.DAControl);
        Assert.Equal(DEVICE_FLAGS.CONFIGURED, configured.DeviceFlags);
        Assert.Equal(25.5, configured.AlertThreshold[2]);
        Assert.Equal(SENSOR_FLAGS.ExternalSensor, configured.Sensors[0].SensorFlags);
    }
}
