using DraveFen.SDK.DraveFenIO;

namespace Calibration
{
	internal abstract partial class AlertConfigurator : BranchInstruction
    {
        bool headerAMatched;
        bool headerBMatched;
        short minRecordLength;
        /// <summary>
        /// Holds the last record that passed ValidateResponse, so ParseFrame can reuse it without
        /// reading the device again.
        /// </summary>
        System.Collections.Generic.List<byte> pendingBytes;
    
		protected override sealed void InitializeDevice()
		{
			MinLogInterval = (uint)ConstantTable.Get(69376);
			MaxLogInterval = (uint)ConstantTable.Get(69380);
			MaxRecordDelay = (uint)ConstantTable.Get(69384);
			PasswordBytes = (ushort)ConstantTable.Get(69388);
			UserInfoBytes = (ushort)ConstantTable.Get(69392);
			ChannelInfoBytes = (ushort)ConstantTable.Get(69396);
			MaxBuffer = (uint)ConstantTable.Get(69400);
			// The record length for each block read, and the minimum length ValidateResponse
			// accepts.
			minRecordLength = RuntimeConfiguration.Offset;
			// Starts empty, so the first ParseFrame call always reads from the device.
			pendingBytes = new System.Collections.Generic.List<byte>();
		}

		protected override bool SupportsExtendedRead()
		{
			return ConstantTable.Get(69404) != 0;
		}
    
		protected override ERROR_CODES CheckConnection(TableInitializer deviceInfo, DraveFenHandle handle)
		{
            ErrorCode = (ERROR_CODES)ConstantTable.Get(69408);

            // Only the listed device IDs get past this point; any other ID returns the error code
            // set above.
            if ((int)DeviceID != ConstantTable.Get(69412) && (int)DeviceID != ConstantTable.Get(69416) &&
                (int)DeviceID != ConstantTable.Get(69420) && (int)DeviceID != ConstantTable.Get(69424))
			{
                return ErrorCode;
			}

            // The interface type taken from RawData must not be above the limit; otherwise nothing
            // is written.
            if (RawData[System.Convert.ToInt32(deviceInfo.InterfaceTypes[ConstantTable.Get(69428)])] > ConstantTable.Get(69432))
			{
                return ErrorCode;
			}

            // The status flags are refreshed before they are tested, so the test uses the current
            // interface state.
            handle.Channel.GetInterfaceInfo(handle.interfaceInfo, (ushort)ConstantTable.Get(69436));
            if (handle.interfaceInfo.StatusFlags.HasFlag((INTERFACE_STATUS)ConstantTable.Get(69440)))
			{
                return (ERROR_CODES)ConstantTable.Get(69444);
			}

			// The four slices are added in a fixed order, and that order sets where each field
			// lies in the written block.
			var buffer = new System.Collections.Generic.List<byte>();

			buffer.AddRange(SliceBuffer(deviceInfo.MinLogIntervals[ConstantTable.Get(69464)], 
				(uint)ConstantTable.Get(69468), RawData));
			buffer.AddRange(SliceBuffer(deviceInfo.MaxLogIntervals[ConstantTable.Get(69472)], 
				(uint)ConstantTable.Get(69476), RawData));
			buffer.AddRange(SliceBuffer(deviceInfo.RecordDelays[ConstantTable.Get(69480)], 
				(uint)ConstantTable.Get(69484), RawData));
			buffer.AddRange(SliceBuffer(deviceInfo.ButtonEvents[ConstantTable.Get(69488)], 
				(uint)ConstantTable.Get(69492), RawData));

			// The check bytes cover only the payload bytes, so they must be appended after all the
			// slices.
			byte[] checkBytes = ByteUtilities.ComputeCheckBytes(buffer.ToArray());
			buffer.AddRange(checkBytes);

			SDKMemory memory = new SDKMemory();
			memory.BlockCount = (uint)ConstantTable.Get(69496);
			memory.ByteData = buffer;

			ErrorCode = WriteLog(handle.Channel, deviceInfo,
				ref memory, ConstantTable.Get(69500) != 0);
            return ErrorCode;
		}
    
		protected bool ValidateResponse(System.Collections.Generic.List<byte> response)
		{
			// Short responses are rejected before any indexing, so the fixed indexes below stay in
			// range.
			if (response.Count < minRecordLength) { return ConstantTable.Get(69504) != 0; }
			if (response[ConstantTable.Get(69508)] == ConstantTable.Get(69512) || response[ConstantTable.Get(69516)] == 0 ||
				response[ConstantTable.Get(69520)] == ConstantTable.Get(69524) || response[ConstantTable.Get(69528)] == 0 ||
				response[ConstantTable.Get(69532)] > ConstantTable.Get(69536) || response[ConstantTable.Get(69540)] > ConstantTable.Get(69544) || 
				response[ConstantTable.Get(69548)] == ConstantTable.Get(69552)) { return ConstantTable.Get(69556) != 0; }
			System.Collections.Generic.List<byte> buffer = new System.Collections.Generic.List<byte>();
			// The check bytes are computed over part of the response and compared with its
			// trailing bytes.
			buffer.AddRange(response.GetRange(ConstantTable.Get(69560), response.Count - ConstantTable.Get(69564)));
			byte[] checkBytes = ByteUtilities.ComputeCheckBytes(buffer.ToArray());
			if (response[response.Count - ConstantTable.Get(69568)] != 
				checkBytes[ConstantTable.Get(69572)] || response[response.Count - ConstantTable.Get(69576)] != 
				checkBytes[ConstantTable.Get(69580)]) { return ConstantTable.Get(69584) != 0; }
			if ((response[ConstantTable.Get(69588)] & ConstantTable.Get(69592)) == 0 || (
				(response[ConstantTable.Get(69596)] & ConstantTable.Get(69600))
				== ConstantTable.Get(69604)) ||
				((response[ConstantTable.Get(69608)] & ConstantTable.Get(69612)) == ConstantTable.Get(69616)) 
				|| ((response[ConstantTable.Get(69620)] & ConstantTable.Get(69624)) == ConstantTable.Get(69628))) { return ConstantTable.Get(69632) != 0; }
			return ConstantTable.Get(69636) != 0;
		}

        protected override ERROR_CODES ParseFrame(TableInitializer deviceInfo, DraveFenHandle handle, ref System.Collections.Generic.List<byte> record, ref bool isComplete, ref bool usedFallback)
		{
            bool isValid = ConstantTable.Get(69640) != 0;
            uint blockAddress = (uint)ConstantTable.Get(69644);
            ushort blockLength = (ushort)minRecordLength;
            ErrorCode = (ERROR_CODES)ConstantTable.Get(69648);
			usedFallback = ConstantTable.Get(69652) != 0;
			record.Clear();
			// The cached record is reused only at full length; otherwise the device is read again.
			if (pendingBytes.Count == minRecordLength)
			{
				// This assigns the same list, not a copy, so record and pendingBytes share one
				// list.
				record = pendingBytes;
				isValid = ValidateResponse(record);
			}

			if (isValid == false)
			{
                short attempt = (short)ConstantTable.Get(69656);
                // Each failed pass increments attempt once, so the loop ends at the limit even if
                // every read fails.
                while (isValid == false && attempt < ConstantTable.Get(69700))
				{
					// The first address is read only on lower RevisionMinor values; the second
					// address is tried whenever the record is still not valid.
					if (RevisionMinor < ConstantTable.Get(69660))
					{
						record = handle.Channel.ReadData(blockAddress, 
							blockLength, (StepCode)ConstantTable.Get(69664), (byte)ConstantTable.Get(69668), (ushort)ConstantTable.Get(69672));
						if (ErrorCode == ERROR_CODES.SUCCESS)
						{
							isValid = ValidateResponse(record);
							if (isValid == true)
							{
								pendingBytes = record;
							}
						}
                    }
                    if (isValid == false)
					{
                        blockAddress = (uint)ConstantTable.Get(69676);
                        record = handle.Channel.ReadData(blockAddress,  
							blockLength, (StepCode)ConstantTable.Get(69680), (byte)ConstantTable.Get(69684), (ushort)ConstantTable.Get(69688));
                        if (ErrorCode == ERROR_CODES.SUCCESS)
						{
                            isValid = ValidateResponse(record);
                            if (isValid == true)
							{
                                pendingBytes = record;
                            }
							// Marks that the record came from the second address.
							usedFallback = ConstantTable.Get(69692) != 0;
						}
					}
					if (isValid == false)
					{
                        attempt = (short)(attempt + ConstantTable.Get(69696));
					}
				}
			}
			// isComplete only reports whether a valid record was found; the returned ErrorCode is
			// kept separate.
			isComplete = isValid;
			return ErrorCode;
		}
	}
}
