/*
 * Connects to a device, fetches its raw info packet and turns that packet into a channel object
 * for the handle. ReadDeviceInfo runs ConnectDevice, picks a packet size and stores the reply in
 * device.RawData. ParseRawData reads fields at table-given offsets of a FileData packet to rebuild
 * portInfo and Channel, replacing any earlier channel. Both methods report through ERROR_CODES and
 * share ErrorCode, portInfo and Channel.
 */
using System;
using Calibration;

namespace DraveFen.SDK.DraveFenIO
{
  public partial class DraveFenHandle : BaseObject, IDisposable
  {
    //---------------------------------------------------------------------------------
    //internal functions
    internal bool IsOpen()
    {
      // With no live channel the answer is a fixed table value; otherwise the channel reports its
      // own connection state.
      if (this.Channel == null || this.Channel.Disposed)
        return ConstantTable.GetValue(44444) != 0;
      else
        return this.Channel.IsConnected();
    }

    /// <summary>
    /// The packet read happens only when ConnectDevice returns zero; on any other code
    /// device.RawData is left untouched and that code is returned.
    /// </summary>
    private ERROR_CODES ReadDeviceInfo(bool separateLinks = true)
    {
      //init local vars
      ProductInfo tempInfo = new ProductInfo();

      //send the message and get the errorCode
      this.ErrorCode = this.ConnectDevice(ref tempInfo, ConstantTable.GetValue(44448) != 0, ConstantTable.GetValue(44452) != 0);


      //if the result is good, interpret the received data
      if (this.ErrorCode == 0)
      {
        uint maxPacketSize = (uint)ConstantTable.GetValue(44456);

        // With separate links the device derives the size from the session and the connect result;
        // otherwise firmware version chooses the session's primary or secondary size table.
        if (separateLinks)
          maxPacketSize = this.device.CalculateWriteAddress(this.Session, ref tempInfo);
        else if (this.device.FirmwareVersion > ConstantTable.GetValue(44460))
          maxPacketSize = this.Session.PrimaryPacketSizes[ConstantTable.GetValue(44464)];
        else
          maxPacketSize = this.Session.SecondaryPacketSizes[ConstantTable.GetValue(44468)];


        // Newer firmware builds the request through the device and sets CacheValid; older firmware
        // queries Channel directly, so Channel must already be set.
        if (this.device.FirmwareVersion > ConstantTable.GetValue(44472))
        {
          this.device.RawData = this.device.BuildRequestPacket(this.Channel, Convert.ToInt32(maxPacketSize), this.Session);
          this.CacheValid = ConstantTable.GetValue(44476) != 0;
        }
        else
        {
          this.device.RawData = this.Channel.QueryResponse((uint)ConstantTable.GetValue(44480), Convert.ToUInt16(maxPacketSize), this, (ushort)ConstantTable.GetValue(44484), (byte)ConstantTable.GetValue(44488), (INTERFACE_SPEED)ConstantTable.GetValue(44492),
              ConstantTable.GetValue(44496) != 0);
        }
      }

      return this.ErrorCode;
    }

    /// <summary>
    /// index selects the packet layout; a middle band of index values uses a short layout that
    /// builds a USB channel from a nibble-encoded serial and returns early.
    /// </summary>
    private ERROR_CODES ParseRawData(FileData sendData, DraveFenSerializer format, int index)
    {
      try
      {
        //parse the received packet
        int headerEndIndex = ConstantTable.GetValue(44500);


        // Both bounds must hold; any index outside this window falls through to the general
        // layout.
        if ((long)index <= ConstantTable.GetValue(44504))
          if ((long)index > ConstantTable.GetValue(44508))
          {
            //cache device info
            this.portInfo = new PortInfo();
            this.portInfo.SerialNumber = ByteUtilities.EncodeNibbles(sendData.RawData.Data.GetRange(headerEndIndex, ConstantTable.GetValue(44512)), ConstantTable.GetValue(44516) != 0);
            this.portInfo.PortType = (COMMPORT_TYPE)ConstantTable.GetValue(44520);

            //open the physical port
            this.Channel = new UsbInterface(this.portInfo, ConstantTable.GetValue(44524) != 0);

            headerEndIndex = ConstantTable.GetValue(44528);
            this.Channel.FirmwareVersion = (ushort)format.DecodeInt((sendData.RawData.Data.GetRange(headerEndIndex, ConstantTable.GetValue(44532))));

            headerEndIndex += ConstantTable.GetValue(44536);
            this.Channel.RevisionMajor = (ushort)format.DecodeInt((sendData.RawData.Data.GetRange(headerEndIndex, ConstantTable.GetValue(44540))));

            return (ERROR_CODES)ConstantTable.GetValue(44656);
          }

        // The serial length is read relative to this header start, while the type field sits at a
        // fixed offset.
        if ((long)index > ConstantTable.GetValue(44548))
          headerEndIndex = ConstantTable.GetValue(44552);
        else
          headerEndIndex = ConstantTable.GetValue(44556);


        ushort serialNumberSize = (ushort)format.DecodeInt((sendData.RawData.Data.GetRange(headerEndIndex + ConstantTable.GetValue(44560), ConstantTable.GetValue(44564))));
        int type = format.DecodeInt((sendData.RawData.Data.GetRange(ConstantTable.GetValue(44568), ConstantTable.GetValue(44572))));

        //cache device info
        this.portInfo = new PortInfo();

        if (type == ConstantTable.GetValue(44576))
          this.portInfo.PortType = (COMMPORT_TYPE)ConstantTable.GetValue(44580);
        else
          this.portInfo.PortType = (COMMPORT_TYPE)ConstantTable.GetValue(44584);

        // These two type codes carry a serial decoded from every other byte, spanning
        // serialNumberSize times a per-character width; any other type becomes a SerialLink named
        // from a string plus the size.
        if (type == ConstantTable.GetValue(44588) || type == ConstantTable.GetValue(44592))
        {
          this.portInfo = new PortInfo();
          this.portInfo.SerialNumber = format.ToAsciiFromEvenBytes(sendData.RawData.Data.GetRange(headerEndIndex + ConstantTable.GetValue(44596), serialNumberSize * ConstantTable.GetValue(44600)));

          if (type == ConstantTable.GetValue(44604))
          {
            this.Channel = new PortChannel(this.portInfo, (ushort)ConstantTable.GetValue(44608));
            this.portInfo.PortType = (COMMPORT_TYPE)ConstantTable.GetValue(44612);
          }
          else
          {
            this.Channel = new UsbInterface();
            this.portInfo.PortType = (COMMPORT_TYPE)ConstantTable.GetValue(44616);
            this.Channel.SerialNumber = portInfo.SerialNumber;
          }
        }
        else
        {
          this.Channel = new SerialLink(StringJoiner2.Join(StringTable.GetString(7268), serialNumberSize.ToString()), serialNumberSize);
        }

        // headerEndIndex advances past each field so the next read lines up.
        this.Channel.FirmwareVersion = (ushort)format.DecodeInt((sendData.RawData.Data.GetRange(headerEndIndex, ConstantTable.GetValue(44620))));
        headerEndIndex += ConstantTable.GetValue(44624);

        this.Channel.RevisionMajor = (ushort)format.DecodeInt((sendData.RawData.Data.GetRange(headerEndIndex, ConstantTable.GetValue(44628))));
        headerEndIndex += ConstantTable.GetValue(44632);

        // Only serial-bearing types place the serial between the revision and the response bytes.
        if (type == ConstantTable.GetValue(44636) || type == ConstantTable.GetValue(44640))
        {
          //jump over the serial number
          headerEndIndex += serialNumberSize * ConstantTable.GetValue(44644);
        }

        // The response is a fixed-length slice taken from wherever the index ended.
        this.Channel.responseBytes = sendData.RawData.Data.GetRange(headerEndIndex, ConstantTable.GetValue(44648));
      }
      catch (Exception e)
      {
        // Any exception while slicing or decoding is logged and stored in ErrorCode; the success
        // path returns a code without updating ErrorCode.
        ByteUtilities.AppendSessionLog(StringJoiner4.Join(ByteUtilities.GetDefaultString(), StringTable.GetString(7275), ByteUtilities.GetDefaultString(), e.ToString()));
        this.ErrorCode = (ERROR_CODES)ConstantTable.GetValue(44652);
        return this.ErrorCode;
      }
      return (ERROR_CODES)ConstantTable.GetValue(44656);
    }
  }
}
