using System.IO;
using RenreTor;
using Xunit;

public class RenreTorTests
{
    [Fact]
    public void LoadFirmwareFile_TakesTheFileLines_RefusesAnEmptyOrMissingFile()
    {
        string path = Path.GetTempFileName();
        File.WriteAllLines(path, new[] { ":100000000C9434000C943E000C943E000C943E0082", "", ":00000001FF" });
        NorriLiaUSB device = new NorriLiaUSB();
        Assert.Equal(RESULT.OK, Methods.LoadFirmwareFile(path, ref device));
        Assert.Equal(2, device.FileStrings.Count);
        Assert.Equal(RESULT.FW_FILE_NOT_FOUND, Methods.LoadFirmwareFile(path + ".missing", ref device));
        File.WriteAllText(path, "\r\n  \r\n");
        Assert.Equal(RESULT.NO_FIRMWARE_FILE, Methods.LoadFirmwareFile(path, ref device));
        File.Delete(path);
    }

    [Fact]
    public void WithNoLoggerAttached_GetDevicesFindsNone_AndUpdateDevicesReturnsItsResults()
    {
        NorriLiaUSB[] devices = null;
        Assert.Equal(RESULT.OK, Methods.GetDevices(ref devices));
        Assert.Empty(devices);
        Assert.Empty(Methods.UpdateDevices(ref devices));
        Assert.Equal(new[] { PROGRESS.NOUPDATE }, Methods.GetProgress());

        NorriLiaUSB[] one = { new NorriLiaUSB { FilePath = "NOT-ATTACHED" } };
        Assert.Equal(new[] { RESULT.DEVICE_NOT_FOUND }, Methods.UpdateDevices(ref one));
        Assert.Equal(new[] { RESULT.DEVICE_NOT_FOUND }, Methods.RecoverDevices(ref one));
    }

    [Fact]
    public void ADeviceOutOfItsBootLoader_IsNotUpdated_NorSetToApplicationMode()
    {
        NorriLiaUSB device = new NorriLiaUSB { FilePath = "NOT-ATTACHED" };
        Assert.Equal(RESULT.NOT_IN_BOOTLOADER, Methods.UpdateDevice(device));
        Assert.Equal(RESULT.NOT_IN_BOOTLOADER, Methods.SetApplicationMode(device));
        Assert.Equal(RESULT.DEVICE_NOT_FOUND, Methods.SetBootloaderMode(device));
        Assert.False(device.InBootMode);
    }

    [Fact]
    public void UpdateAndRecoverDevices_PassOverAnEmptySlot()
    {
        NorriLiaUSB[] devices = { null, new NorriLiaUSB { FilePath = "NOT-ATTACHED" } };
        Assert.Equal(RESULT.DEVICE_NOT_FOUND, Methods.UpdateDevices(ref devices)[1]);
        Assert.Equal(RESULT.DEVICE_NOT_FOUND, Methods.RecoverDevices(ref devices)[1]);
    }
}
