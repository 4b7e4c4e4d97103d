/*
 * Reads and writes ECU identifiers and parameter blocks over a J1939 CAN channel opened through
 * the RP1210 wrapper. Most public operations follow one path: EstablishConnection stores a channel
 * in m_tmpConn, SendMessage writes one or more frames, ReadRTSData or ReadACK_OR_CTSDataViaCan
 * polls for a reply, BigReadData collects a multi-frame answer and records its length in
 * m_iDataLength_CAN, and DecodeMessage or DecodeMessageBytes consumes that length and resets it.
 * Disconnect ends each exchange, and the helpers that read and write through m_tmpConn throw
 * NullReferenceException when it is null. Set_ECU_Part_Number and Set_ECU_Serial_Number instead
 * open their own local channel. Connection settings come from config.ini through the Win32 INI
 * reader, and WriteLog appends timestamped lines under the folder chosen by UpdateLogpath.
 */
using System;
using RalleRo.RP1210;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace RalleRo
{
	public static class Data
	{
        /// <summary>
        /// Win32 INI reader: copies the value of lpKeyName under section lpAppName of lpFileName
        /// into lpReturnedString, or lpDefault when the key or file is missing; the config helpers
        /// below ignore its returned character count and read only the builder.
        /// </summary>
        [DllImport("kernel32")]
        private static extern uint GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, uint nSize, string lpFileName);

        public enum CAN_DEVICES
        {
            DEVICE_PUMA = 0,
            DEVICE_CAN,
            DEVICE_FUTURE_1,
            DEVICE_FUTURE_2,
            MAX_ITEM
        };

		/// <summary>
		/// Selectors sent as the second PGN byte by getBytes: 6 asks for the 29-byte
		/// (ciViopByteSize) block and 7 for the 16-byte (ciCustByteSize) block, the same values
		/// Get_VIOP_PARAMS and Get_VIOP_CUSTOMER_PARAMS pass.
		/// </summary>
		private const int PROPA_IDENT_PARAMS = 6;
		private const int PROPA_IDENT_CUST_PARAMS = 7;
		/// <summary>
		/// Besides the 16-byte block and serial length, this value is also passed as the device id
		/// in both Set_ECU methods and as the first PGN byte of the first message in both Set_VIOP
		/// methods, so changing it changes those calls too.
		/// </summary>
		private const int ciCustByteSize = 16;
		private const int ciViopByteSize = 29;
		/// <summary>
		/// Besides sizing the first reply buffers, this value is the 100 ms pause at the end of
		/// getBytes.
		/// </summary>
		private const int ciBufferSize = 100;
		/// <summary>
		/// Every polling loop below treats a read whose numeric error code exceeds this value as a
		/// failure; codes up to 127 let the loop inspect the buffer and keep polling.
		/// </summary>
		private const int ciReadMessageErr = 127;
		private const int ciIndex4 = 4;
		private const int ciIndex5 = 5;
		private const int ciPgnByte1 = 239;
		private const int ciPgnByte2 = 0;
        
        /// <summary>
        /// gPriority is the priority byte in the Set_ECU frames and in getBytes and getNumber (the
        /// Set_VIOP methods pass 1), gFlags fills byte 1 of the Set_ECU frames and getBytes'
        /// closing message, and gECU (232, the same value as the literal 0xE8 in
        /// Set_VIOP_CUST_PARAMS) is the destination; the source is 0xF9 in every frame this class
        /// writes.
        /// </summary>
        private static byte gPriority = 6;
        private static byte gFlags = 239;
        private static byte gECU = 232;
        /// <summary>
        /// Checked on every pass of Read_BootComplete; setting it to true makes that wait return at
        /// its next iteration.
        /// </summary>
        public static bool m_bResetTimeout = false;

        /// <summary>
        /// Channel shared by the message helpers: set by EstablishConnectionViaCan, cleared by
        /// Disconnect, and used by SendMessageViaCan, SendCommand and the polling readers without a
        /// null check.
        /// </summary>
        public static RP1210Channel m_tmpConn = null;
        /// <summary>
        /// Payload length announced by the last first frame BigReadDataViaCan matched; 0 means
        /// nothing arrived, and both decoders throw on 0 and reset it to 0 after use, so each read
        /// can be decoded once.
        /// </summary>
        public static int m_iDataLength_CAN = 0;
        /// <summary>
        /// Computed once when the class is first used, from the current directory at that moment; a
        /// later directory change does not move it.
        /// </summary>
        public static string m_sPath = Directory.GetCurrentDirectory() + "\\config.ini";
        /// <summary>
        /// Stays empty until UpdateLogpath runs, in which case WriteLog uses a bare file name
        /// relative to the current directory.
        /// </summary>
        private static string m_sLogPath = "";

        /// <summary>
        /// Writes the 29-byte parameter block: after protecting the address it sends a 6-byte
        /// announcement, waits for a reply whose bytes 16 and 17 are 0xEF and 0x00, sends the block
        /// as data frames, and waits for the same reply again. Each failure disconnects before
        /// throwing.
        /// </summary>
        public static void Set_VIOP_PARAMS(byte [] PARAMS)
        {
			// A null PARAMS throws NullReferenceException here; any length other than 29 is
			// rejected before a channel is opened.
			if ( PARAMS.Length != ciViopByteSize)
			{
				throw new System.Exception("Invalid Parameter Length");
			}

			byte[] pCommandData = null;

		    if (EstablishConnection() == true)
			{
                // Protect Address
				pCommandData = new byte[10];
				// Same 10-byte address-protection payload as every other protect command in this
				// class; SendCommand disconnects and throws if the adapter rejects it.
				pCommandData[0] = 0xF9;
				pCommandData[1] = 0x0A;
				pCommandData[2] = 0xC8;
				pCommandData[3] = 0x0A;
				pCommandData[4] = 0xC8;
				pCommandData[5] = 0x0A;
				pCommandData[6] = 0xC8;
				pCommandData[7] = 0x0A;
				pCommandData[8] = 0xC8;
				pCommandData[9] = 0x00;
                SendCommand(RP1210CommandCodes.RP1210_CMD_PROTECT_J1939_ADDRESS, pCommandData);

                {
                    byte[] pConstDATA = null;
                    // Only the first 29 of these 37 bytes are filled, and only those 29 are sent
                    // because SendMessage is given a count of 29; the rest stay zero.
                    pConstDATA = new byte[37];
                    for (int indx = 0; indx < ciViopByteSize; indx++)
                    {
                        pConstDATA[indx] = PARAMS[indx];
                    }
                   
				  // Send Para to SW 1. 
                  byte[] pCTSData = new byte[6];
                  pCTSData [ 0 ] = 0x00;
                  // Bytes 1 and 2 are 5, the number of frames SendMessageViaCan produces for 29
                  // bytes: one frame with 5 data bytes, then the remaining 24 in frames of 7,
                  // which needs 4 more.
                  pCTSData [ 1 ] = (byte)(5);
                  pCTSData[ 2 ] = 5;
                  pCTSData [ 3 ] = 0x00;
                  pCTSData[ 4 ] = 0xEF;
                  pCTSData [ 5 ] = 0x00;
                  // The pause comes before the announcement is written; because the announcement
                  // is 6 bytes, SendMessageViaCan takes its single-frame path and drains two
                  // pending reads before writing.
                  System.Threading.Thread.Sleep(300);  
                  // Priority 1 and PGN bytes 16 and 0x1F; 0x1F is 31, which equals the 29 data
                  // bytes plus the two PGN bytes the first data frame also carries.
                  SendMessage(0xEC, 1, 0xF9, gECU, ciCustByteSize, 0x1F, pCTSData, 6);
				
   				  // Polls for up to 750 ms; the reader leaves the channel open on false, so the
   				  // explicit Disconnect here is what closes it.
   				  if (ReadACK_OR_CTSDataViaCan(0xef, 0x00) == false)
				  {
					  Disconnect();
					  throw new System.Exception("Unable to read CTS");
				  }
				  // With 29 bytes this takes the multipacket path: frame 1 holds index 1, PGN
				  // bytes 46 and 29 and data 0 to 4, frames 2 to 5 carry data 5 to 28 seven at a
				  // time, and the last one is padded with four 0xFF.
				  SendMessage(0xEB, 1, 0xF9, gECU, 46, ciViopByteSize, pConstDATA, ciViopByteSize);

				  if (ReadACK_OR_CTSDataViaCan(0xef, 0x00) == false)
				  {
					  Disconnect();
					  throw new System.Exception("Unable to read ACK");
				  }
				}
				// Only reached on success; each throw above disconnects m_tmpConn before leaving.
				Disconnect();
			}
		}

        /// <summary>
        /// Same exchange as Set_VIOP_PARAMS for the 16-byte block, with its own announcement values
        /// and PGN bytes 53 and 16 on the data frames.
        /// </summary>
        public static void Set_VIOP_CUST_PARAMS(byte[] PARAMS)
        {
           if (PARAMS.Length != ciCustByteSize)
            {
                throw new Exception("Invalid Parameter Length");
            }

            byte[] pCommandData = null;

            // Protect Address
            if (EstablishConnection() == true)
            {      
                pCommandData = new byte[10];
                pCommandData[0] = 0xF9;
                pCommandData[1] = 0x0A;
                pCommandData[2] = 0xC8;
                pCommandData[3] = 0x0A;
                pCommandData[4] = 0xC8;
                pCommandData[5] = 0x0A;
                pCommandData[6] = 0xC8;
                pCommandData[7] = 0x0A;
                pCommandData[8] = 0xC8;
                pCommandData[9] = 0x00;
                SendCommand(RP1210CommandCodes.RP1210_CMD_PROTECT_J1939_ADDRESS, pCommandData);

                byte[] pConstDATA = null;  
                // 32 bytes are allocated, 16 filled and 16 sent; the rest stay zero.
                pConstDATA = new byte[32];
                for (int indx = 0; indx < ciCustByteSize; indx++)
                {
                    pConstDATA[indx] = PARAMS[indx];
                }                
          
                //  Send Para to SW 1. 
                byte[] pCTSData = new byte[6];
                pCTSData[0] = 0x00;
                // 3 is the frame count for 16 bytes: 5 in the first frame, 7 in the second, and
                // the last 4 plus three 0xFF pad bytes in the third.
                pCTSData[1] = 3;
                pCTSData[2] = 3;
                pCTSData[3] = 0x00;
                pCTSData[4] = 0xEF;
                pCTSData[5] = 0x00;
                System.Threading.Thread.Sleep(300);
                // 18 is the 16 data bytes plus the two PGN bytes, as 0x1F is for the 29-byte block
                // in Set_VIOP_PARAMS.
                SendMessage(0xEC, 1, 0xF9, gECU, ciCustByteSize, 18, pCTSData, 6);
                if (ReadACK_OR_CTSDataViaCan(0xef, 0x00) == false)
                {
                    Disconnect();
                    throw new System.Exception("Unable to read CTS");
                }
                // 0xE8 has the same value as gECU (232), so both messages go to the same
                // destination.
                SendMessage(0xEB, 1, 0xF9, 0xE8, 53, ciCustByteSize, pConstDATA, ciCustByteSize);
                if (ReadACK_OR_CTSDataViaCan(0xef, 0x00) == false)
                {
                    Disconnect();
                    throw new System.Exception("Unable to read ACK");
                }  
                Disconnect();
            }
        }

        /// <summary>
        /// Writes a 10-character part number as one 18-byte frame through a channel it opens and
        /// closes itself, not through m_tmpConn, and reads no reply. A shorter string is padded on
        /// the right with '0' ("123" becomes "1230000000"); a longer one is cut to its first 10
        /// characters by the CopyTo below.
        /// </summary>
        public static void Set_ECU_Part_Number(string NewPartNumber)
        {
            char[] partNumber = new char[10];

            if (NewPartNumber.Length < 10)
            {
                NewPartNumber = NewPartNumber.PadRight(10, '0');
            }

            NewPartNumber.CopyTo(0, partNumber, 0, 10);

			RP1210Device device = null;
            RP1210Channel connection = null;
			RP1210ErrorCode errorCode;
            
            byte[] sData = null;
            byte[] pCommandData = null;

            try
            {
				device = new RP1210Device();		
            }
            catch
            {
                throw new System.Exception("Could not setup device");
            }

            // Device id is ciCustByteSize (16) and the protocol string carries no baud setting,
            // unlike EstablishConnectionViaCan, which takes both from config.ini.
            connection = device.CreateChannel((short)ciCustByteSize, "J1939");
            if (connection == null)
            {
                throw new System.Exception("Could not setup channel");
            }

            errorCode = connection.Connect();
            // A failed Connect throws without calling Disconnect; each later failure disconnects
            // first.
            if (errorCode != 0)
            {
                throw new System.Exception("Could not connect");
            }

            pCommandData = new byte[1];
            // Passes a one-byte zero array, where EstablishConnectionViaCan passes null for the
            // same command.
            errorCode = connection.Command(RP1210CommandCodes.RP1210_CMD_SET_ALL_FILTER_STATES_TO_PASS, pCommandData);
            if (errorCode != 0)
            {
                connection.Disconnect();
                throw new System.Exception("Could not set filter states to pass");
            }

            pCommandData = new byte[2];
            pCommandData[0] = 0xC8;
            pCommandData[1] = 0x0A;
            errorCode = connection.Command(RP1210CommandCodes.RP1210_CMD_SET_BLOCKING_TIMEOUT, pCommandData);
            if (errorCode != 0)
            {
                connection.Disconnect();
                throw new System.Exception("Could not set blocking timeout");
            }

            pCommandData = new byte[10];
            pCommandData[0] = 0xF9;
            pCommandData[1] = 0x0A;
            pCommandData[2] = 0xC8;
            pCommandData[3] = 0x0A;
            pCommandData[4] = 0xC8;
            pCommandData[5] = 0x0A;
            pCommandData[6] = 0xC8;
            pCommandData[7] = 0x0A;
            pCommandData[8] = 0xC8;
            pCommandData[9] = 0x00;
            errorCode = connection.Command(RP1210CommandCodes.RP1210_CMD_PROTECT_J1939_ADDRESS, pCommandData);
            if (errorCode != 0)
            {
                connection.Disconnect();
                throw new System.Exception("Cannot secure address");
            }

            sData = new byte[18];
            sData[0] = 0x00;
            // Bytes 0 to 5 follow the header layout of SendMessageViaCan; 0x2D and the length 10
            // go in bytes 6 and 7, and the characters start at byte 8.
            sData[1] = (byte)gFlags;
            sData[2] = 0x00;
            sData[3] = (byte)gPriority;
            sData[4] = 0xF9;
            sData[5] = (byte)gECU;
            sData[6] = 0x2D;
            sData[7] = 0x0A;
            // Each char is cast to byte, keeping only its low 8 bits, so a character above 255 is
            // sent with a different value.
            sData[8] = (byte)partNumber[0];
            sData[9] = (byte)partNumber[1];
            sData[10] = (byte)partNumber[2];
            sData[11] = (byte)partNumber[3];
            sData[12] = (byte)partNumber[4];
            sData[13] = (byte)partNumber[5];
            sData[14] = (byte)partNumber[6];
            sData[15] = (byte)partNumber[7];
            sData[16] = (byte)partNumber[8];
            sData[17] = (byte)partNumber[9];
            byte[] recvSend = new byte[18];
            // At most two pending frames are discarded; their contents and error codes are
            // ignored.
            for (int i = 0; i < 2; i++)
            {
                // Clear out the receive buffer first of all
                connection.Read(ref recvSend);
            }

            errorCode = connection.Write(sData);
            if (errorCode != 0)
            {
                connection.Disconnect();
                throw new System.Exception("Cannot send part");
            }

            connection.Disconnect();
        }

        /// <summary>
        /// Serial-number counterpart of Set_ECU_Part_Number: 16 characters, '0'-padded on the right
        /// or cut to 16, sent as a single 24-byte frame with 0x2C and length 16 in bytes 6 and 7 on
        /// its own local channel.
        /// </summary>
        public static void Set_ECU_Serial_Number(string NewSerialNumber)
        {
            char[] serialNumber = new char[ciCustByteSize];

            if (NewSerialNumber.Length < ciCustByteSize)
            {
                NewSerialNumber = NewSerialNumber.PadRight(ciCustByteSize, '0');
            }

            // The literal 16 has to stay equal to ciCustByteSize, which sized serialNumber and the
            // padding; a smaller ciCustByteSize would make this CopyTo throw.
            NewSerialNumber.CopyTo(0, serialNumber, 0, 16);

			RP1210Device device = null;
			RP1210Channel connection = null;
			RP1210ErrorCode errorCode;
			
			byte[] sData = null;
			byte[] pCommandData = null;

			try
			{
				device = new RP1210Device();
			}
			catch
			{
				throw new System.Exception("Could not setup device");
			}

            connection = device.CreateChannel((short)ciCustByteSize, "J1939");
			if (connection == null)
			{
				throw new System.Exception("Could not setup channel");
			}
			
			errorCode = connection.Connect();
			if (errorCode != 0)
			{
				throw new System.Exception("Could not connect");
			}

			pCommandData = new byte[1];
			errorCode = connection.Command(RP1210CommandCodes.RP1210_CMD_SET_ALL_FILTER_STATES_TO_PASS, pCommandData);
			if ( errorCode != 0)
			{
				connection.Disconnect();
				throw new System.Exception("Could not set filter states to pass");
			}

			pCommandData = new byte[2];
			pCommandData[0] = 0xC8;
			pCommandData[1] = 0x0A;
			errorCode = connection.Command(RP1210CommandCodes.RP1210_CMD_SET_BLOCKING_TIMEOUT, pCommandData);
			if ( errorCode != 0)
			{
				connection.Disconnect();
				throw new System.Exception("Could not set blocking timeout");
			}	

			pCommandData = new byte[10];
			pCommandData[0] = 0xF9;
			pCommandData[1] = 0x0A;
			pCommandData[2] = 0xC8;
			pCommandData[3] = 0x0A;
			pCommandData[4] = 0xC8;
			pCommandData[5] = 0x0A;
			pCommandData[6] = 0xC8;
			pCommandData[7] = 0x0A;
			pCommandData[8] = 0xC8;
			pCommandData[9] = 0x00;
			errorCode =  connection.Command(RP1210CommandCodes.RP1210_CMD_PROTECT_J1939_ADDRESS, pCommandData);
			if ( errorCode != 0 )
			{
				connection.Disconnect();
				throw new System.Exception("Cannot secure address");
			}
			
			// 24 bytes: the 8 header bytes plus 16 characters, ten more than the 14-byte frames
			// SendMessageViaCan writes.
			sData = new byte[24]; 
			sData[0] = 0x00;
			sData[1] = (byte)gFlags;
			sData[2] = 0x00;
			sData[3] = (byte)gPriority;
			sData[4] = 0xF9;
			sData[5] = (byte)gECU;
			sData[6] = 0x2C;
            sData[7] = ciCustByteSize;
			sData[8] = (byte)serialNumber[0];
			sData[9] = (byte)serialNumber[1];
			sData[10] = (byte)serialNumber[2];
			sData[11] = (byte)serialNumber[3];
			sData[12] = (byte)serialNumber[4];
			sData[13] = (byte)serialNumber[5];
			sData[14] = (byte)serialNumber[6];
			sData[15] = (byte)serialNumber[7];
            sData[16] = (byte)serialNumber[8];
            sData[17] = (byte)serialNumber[9];
            sData[18] = (byte)serialNumber[10];
            sData[19] = (byte)serialNumber[11];
            sData[20] = (byte)serialNumber[12];
            sData[21] = (byte)serialNumber[13];
            sData[22] = (byte)serialNumber[14];
            sData[23] = (byte)serialNumber[15];
            byte[] recvSend = new byte[18];
			for (int i = 0; i < 2; i++)
			{
				// Clear out the receive buffer first of all
				connection.Read(ref recvSend);
			}

			errorCode = connection.Write(sData);
			if ( errorCode != 0 )
			{
				connection.Disconnect();
				throw new System.Exception("Cannot send serial");
			}
			
			connection.Disconnect();
        }

        /// <summary>
        /// Reads a binary block chosen by iGetNumber (6 or 7) in one attempt with no retry:
        /// request, wait for a reply, send the message the code labels CTS with the expected frame
        /// count, collect frames with BigReadData, send a closing message with the expected length,
        /// disconnect, then copy out m_iDataLength_CAN bytes.
        /// </summary>
        private static byte[] getBytes(int iGetNumber)
        {
			byte[] pReadDataCommandData = new byte[6];
			byte[] recvSend = null;
			int iLength = 0;
			int iTmp = 0;
            // Updated because we are passing 7 bytes of the 8 byte CAN Data
			// in each DATA Packet (1 byte is used by the calibration for
			// the packet ID.
			int iNUMBER_DATA_BYTES_IN_DATAPACKET = 7;

			byte[] byTmpRecvSend = new byte[30];

			if (EstablishConnection() == true)
			{
				for (int i = 0; i < 6; i++)
				{
					pReadDataCommandData[i] = 0xFF;
				}

				// For 7: iLength 19 and iTmp 16 / 7 = 2, rounded up to 3 frames.
				if (iGetNumber == PROPA_IDENT_CUST_PARAMS)// For Serial
				{
					iLength = 0x13;
					iTmp = ciCustByteSize / iNUMBER_DATA_BYTES_IN_DATAPACKET;

                    // Add 1 to the number of packets to send for example - if we set
                    // up a request to have 16 bytes back we really need to get 19 bytes 
                    // back because the calibration will store the Transport Destination
                    // in the CTS response.
					if ((ciCustByteSize % iNUMBER_DATA_BYTES_IN_DATAPACKET) != 0)
					{
						iTmp += 1;
					}
				}

				// For 6: iLength 32 and iTmp 29 / 7 = 4, rounded up to 5. Any other selector
				// leaves both at 0, so the CTS asks for 0 frames and the closing message carries
				// length 0.
				if (iGetNumber == PROPA_IDENT_PARAMS)// For Para
				{
                    iLength = 32;// 0x20;
					iTmp = ciViopByteSize / iNUMBER_DATA_BYTES_IN_DATAPACKET;

                    // Add 1 to the number of packets to send for example - if we set
                    // up a request to have 29 bytes back we really need to get 32 bytes 
                    // back because the calibration will store the Transport Destination
                    // in the CTS response.
					if ((ciViopByteSize % iNUMBER_DATA_BYTES_IN_DATAPACKET) != 0)
					{
						iTmp += 1;
					}
				}

				// Send RTS
				SendMessage(ciPgnByte1, gPriority, 0xF9, gECU, 0x2B, iGetNumber, pReadDataCommandData, 6);

				// Waits up to 750 ms for a frame whose bytes 16 and 17 are 239 and 0; the reader
				// does not close the channel on timeout, so this branch does.
				if (ReadRTSData(ciPgnByte1, 0x00) == false)
				{
					Disconnect();
					throw new System.Exception("Unable to read RTS");
				}
				
				pReadDataCommandData[0] = 0x01;
				pReadDataCommandData[1] = 0xFF;
				pReadDataCommandData[2] = 0xFF;
				pReadDataCommandData[3] = 0x00;
				pReadDataCommandData[4] = 0xEF;
				pReadDataCommandData[5] = 0x00;
				// Send CTS
				SendMessage(0xEC, gPriority, 0xF9, gECU, 0x11, iTmp, pReadDataCommandData, 6);

				System.Threading.Thread.Sleep(300);

				// Collects frames for up to 2 s; on a timeout it returns whatever it gathered,
				// with m_iDataLength_CAN still set from the first frame, and on a read error it
				// returns null.
				byTmpRecvSend = BigReadData(0x2B, iGetNumber);

                // The closing message reuses the request buffer: byte 1 repeats the frame count
                // and the second PGN byte is iLength. It is sent with gFlags as its flag, where
                // getNumber uses 0xEC.
                pReadDataCommandData[0] = 0x00;
                pReadDataCommandData[1] = (byte)iTmp;
                pReadDataCommandData[2] = 0xFF;
                pReadDataCommandData[3] = 0x00;
                pReadDataCommandData[4] = 0xEF;
                pReadDataCommandData[5] = 0x00;
                // Send ACK meaning that we got all
                // the data
                SendMessage(gFlags, gPriority, 0xF9, gECU, 0x13, iLength, pReadDataCommandData, 6);

				// Disconnects before decoding, so a decode failure leaves no open channel behind.
				Disconnect();

				// Throws "Empty content" when no first frame arrived; otherwise copies the
				// announced number of bytes into a new array.
				DecodeMessageBytes(byTmpRecvSend, ref recvSend);

				// An extra 100 ms pause after the channel is already closed, before returning.
				System.Threading.Thread.Sleep(ciBufferSize);
			}

			return recvSend;
        }

		/// <summary>
		/// Copies the first m_iDataLength_CAN bytes of tmpRecv into a newly allocated RecvSend and
		/// resets the length to 0, so a second call without a new BigReadData throws "Empty
		/// content". tmpRecv must hold at least that many bytes or Array.Copy throws.
		/// </summary>
		public static void DecodeMessageBytes(byte[] tmpRecv, ref byte[] RecvSend)
        {
            if (m_iDataLength_CAN <= 0 )
            {
                throw new System.Exception("Empty content");
            }
 
            RecvSend = new byte[m_iDataLength_CAN];
            string recvStr = "Data: ";
            for (int j = 0; j < m_iDataLength_CAN; ++j)
            {
                recvStr += string.Format("{0} ", tmpRecv[j]);

                // print line breaks after "eight byte chunk"
                if (j % 8 == 0)
                {
                    recvStr += "\n";
                }
            }
            Array.Copy(tmpRecv, 0, RecvSend, 0, m_iDataLength_CAN); 

            recvStr = "Data: ";
            for (int j = 0; j < m_iDataLength_CAN; ++j)
            {
                recvStr += string.Format("{0} ", RecvSend[j]);

                // print line breaks after "eight byte chunk"
                if (j % 8 == 0)
                {
                    recvStr += "\n";
                }
            }

 
            m_iDataLength_CAN = 0;
        }
  
        /// <summary>
        /// Reads an ASCII identifier: selector 2 means serial, every other selector is treated as a
        /// 10-character part number. It tries up to three times for a read that decodes, then
        /// throws the last failure, so a silent ECU ends in an exception. It returns an empty
        /// string only when the connection step reports false.
        /// </summary>
        private static string getNumber(int iGetNumber)
        {
			int iLength = 0;
            int iTmp = 0;
			// Updated because we are passing 7 bytes of the 8 byte CAN Data
			// in each DATA Packet (1 byte is used by the calibration for
			// the packet ID.
			int iNUMBER_DATA_BYTES_IN_DATAPACKET = 7;

			byte[] pCommandData = new byte[6];
			byte[] recvSend = new byte[30];
			
            string Number = "";
            int iTriesLeft = 3;

            while (true)
            {
                // Every attempt opens a fresh channel, since each path out of the try below
                // disconnects.
                if (EstablishConnection() == false)
                {
                    break;
                }

                try
                {
                    for (int i = 0; i < 6; i++)
                    {
                        pCommandData[i] = 0xFF;
                    }

                    // Serial: iLength 19 and 3 frames (16 / 7 = 2, plus 1 for the remainder).
                    if (iGetNumber == 2)
                    {
                        iLength = 0x13;
						iTmp = ciCustByteSize/iNUMBER_DATA_BYTES_IN_DATAPACKET;

                        // Add 1 to the number of packets to send for example - if we set
                        // up a request to have 16 bytes back we really need to get 19 bytes 
                        // back because the calibration will store the Transport Destination
                        // in the CTS response.
						if ((ciCustByteSize % iNUMBER_DATA_BYTES_IN_DATAPACKET) != 0 )
						{
							iTmp++;
						}
                    }
                    else  // should be part number
                    {
                        // Part number: iLength 13 and 2 frames (10 / 7 = 1, plus 1 for the
                        // remainder).
                        iLength = 0x0D;
						iTmp = 10/iNUMBER_DATA_BYTES_IN_DATAPACKET;

                        // Add 1 to the number of packets to send for example - if we set
                        // up a request to have 10 bytes back we really need to get 13 bytes 
                        // back because the calibration will store the Transport Destination
                        // in the CTS response.
						if ((10 % iNUMBER_DATA_BYTES_IN_DATAPACKET) != 0)
						{
							iTmp++;
						}
                    }
				
                    SendMessage(ciPgnByte1, gPriority, 0xF9, gECU, 0x2B, iGetNumber, pCommandData, 6);
                    if (ReadRTSData(ciPgnByte1, 0x00) == false)
                    {
                        Disconnect();
                        throw new System.Exception("Unable to read RTS");
                    }
				
                    pCommandData[0] = 0x01;
                    pCommandData[1] = 0xFF;
                    pCommandData[2] = 0xFF;
                    pCommandData[3] = 0x00;
                    pCommandData[4] = 0xEF;
                    pCommandData[5] = 0x00;
                    // Send CTS
                    SendMessage(0xEC, gPriority, 0xF9, gECU, 0x11, iTmp, pCommandData, 6);

                    // A null result or an unset length surfaces in DecodeMessage below as an
                    // exception, where it is retried like a transport failure.
                    recvSend = BigReadData(0x2B, iGetNumber);

                    // Closing message: byte 1 repeats the frame count and the second PGN byte is
                    // iLength.
                    pCommandData[0] = 0x00;
                    pCommandData[1] = (byte)iTmp;
                    pCommandData[2] = 0xFF;
                    pCommandData[3] = 0x00;
                    pCommandData[4] = 0xEF;
                    pCommandData[5] = 0x00;
                    // Send ACK meaning that we got all
                    // the data
                    SendMessage(0xEC, gPriority, 0xF9, gECU, 0x13, iLength, pCommandData, 6);

					Disconnect();
                }
                catch
                {
                    // Any failure in the exchange, including an exception from EstablishConnection
                    // inside SendMessage, leads to a retry until the tries run out. Exceptions
                    // thrown by EstablishConnection itself, at the top of the loop, are not caught
                    // and leave the method.
                    Disconnect();
                    if (--iTriesLeft == 0) throw;
                    continue;
                }

                try
                {
                    // Decoding runs after the channel is closed, so DecodeMessage's own Disconnect
                    // call finds nothing to close, and this catch costs a try without
                    // disconnecting again.
                    Number = DecodeMessage(recvSend);
                }
                catch
                {
                    if (--iTriesLeft == 0) throw;
                    continue;
                }                

                break;
            }

            return Number;
        }

		/// <summary>
		/// Turns the first m_iDataLength_CAN bytes into a string with the ASCII encoding, where
		/// bytes above 127 become '?', then resets the length to 0. With length 0 it closes
		/// m_tmpConn and throws instead.
		/// </summary>
		public static string DecodeMessage(byte[] byTmpData)
        {
            string msg = "";
            if (m_iDataLength_CAN <= 0)
            {
                Disconnect();
                throw new System.Exception("Empty content");
            }
                            
            msg = System.Text.Encoding.ASCII.GetString(byTmpData, 0, m_iDataLength_CAN);

            m_iDataLength_CAN = 0;
            
            return msg;
        }

        /// <summary>
        /// Single entry point for opening m_tmpConn; it only forwards to the CAN version.
        /// </summary>
        public static bool EstablishConnection()
		{
			bool retVal = false;
            retVal = EstablishConnectionViaCan();
            return retVal;
		}

        /// <summary>
        /// Opens a channel with the device id and baud string from config.ini, sets all filters to
        /// pass and stores it in m_tmpConn, replacing whatever was there. Each failure it checks
        /// throws, so when it returns, the value is true.
        /// </summary>
        public static bool EstablishConnectionViaCan()
        {
            bool bResult = false;
            RP1210Device device = null;
            RP1210Channel connection = null;
            RP1210ErrorCode errorCode;
            byte[] pCommandData = null;

            try
            {
                device = new RP1210Device();
            }
            catch
            {
                throw new Exception("Could not setup device");
            }

            // GetDeviceId and GetBaudRate throw for an empty INI value before any channel exists;
            // GetDeviceId also throws for a non-numeric value through Convert.ToInt32.
            connection = device.CreateChannel((short)GetDeviceId(), GetBaudRate(), 1024, 1024, true);
            if (connection == null)
            {
                throw new System.Exception("Could not setup channel");
            }

            errorCode = connection.Connect();
            if (errorCode != 0)
            {
                // A failed Connect is not followed by Disconnect; only the local reference is
                // dropped before throwing.
                connection = null;
                throw new System.Exception("Could not connect");
            }

            pCommandData = null;
            errorCode = connection.Command(RP1210CommandCodes.RP1210_CMD_SET_ALL_FILTER_STATES_TO_PASS, pCommandData);
            if (errorCode != 0)
            {
                connection.Disconnect();
                connection = null;
                throw new System.Exception("Could not set filter states to pass");
            }

            if (connection != null)
            {
                // From here on the channel is reachable only through m_tmpConn and is closed by
                // Disconnect.
                m_tmpConn = connection;
                connection = null;
                bResult = true;
            }
            else
            {
                throw new System.Exception("Unable to connect");
            }

            return bResult;
        }

        /// <summary>
        /// Returns true only when SendMessageViaCan reports ERR_SUCCESS; write failures there
        /// disconnect and throw rather than return.
        /// </summary>
        public static bool SendMessage(int iFlag, int iPriority, int iSource, int iDestination,
		                        int iPgnByte1, int iPgnByte2, byte[] byDatabytes, int iByteCount)
		{
			bool bRetVal = false;

			RP1210ErrorCode errCode = SendMessageViaCan(iFlag, iPriority, iSource, iDestination,
			                                            iPgnByte1, iPgnByte2, byDatabytes, iByteCount);
			if (errCode == RP1210ErrorCode.ERR_SUCCESS)
			{
				bRetVal = true;
			}
			return bRetVal;
		}

		/// <summary>
		/// Builds 14-byte frames on m_tmpConn whose bytes 0 to 5 are 0, flag, 0, priority, source
		/// and destination. Up to 6 data bytes go in one frame after the two PGN bytes; longer data
		/// goes in numbered frames, the first holding the PGN bytes and 5 data bytes and each later
		/// one 7 data bytes padded with 0xFF.
		/// </summary>
		public static RP1210ErrorCode SendMessageViaCan(int iFlag, int iPriority, int iSource,
		                                                int iDestination, int iPgnByte1, int iPgnByte2,
		                                                byte[] byDatabytes, int iByteCount)
		{
			RP1210ErrorCode errorCode = RP1210ErrorCode.ERR_SUCCESS;

			// Simple Message - One packet
			byte[] sData = new byte[14]; 
			sData[0] = 0x00;
			sData[1] = (byte)iFlag;
			sData[2] = 0x00;
			sData[3] = (byte)iPriority;
			sData[4] = (byte)iSource;
			sData[5] = (byte)iDestination;
			
			// Frame bytes past 8 + iByteCount stay 0, so a 6-byte payload fills the frame exactly
			// and a shorter one is zero-padded.
			if (iByteCount <= 6)
			{
				sData[6] = (byte)iPgnByte1;
				sData[7] = (byte)iPgnByte2;

				for (int i = 0; i < iByteCount; ++i)
				{
					sData[8+i] = byDatabytes[i];
				}
			
                // Only the single-frame path drains two pending reads before writing; the
                // multipacket path writes immediately.
                byte[] recvSend = new byte[18];
			    for (int i = 0; i < 2; i++)
			    {
				    // Clear out the receive buffer first of all
				    m_tmpConn.Read(ref recvSend, false);
			    }

				errorCode = m_tmpConn.Write(sData, false);
				if(errorCode != 0)
				{
					Disconnect();
					throw new System.Exception("Did not send command to get serial number");
				}
				return errorCode;
			}

			// Command is larger than a single packet - send a multipacket command
			int packetIndex = 1;
			// This path reads byDatabytes[0] to [4] unconditionally, so the array must hold at
			// least 5 bytes; it only runs for counts above 6, so an array as long as its count
			// meets that.
			sData[6] = (byte) packetIndex++;
			sData[7] = (byte)iPgnByte1;
			sData[8] = (byte)iPgnByte2;
			sData[9] = byDatabytes[0];
			sData[10] = byDatabytes[1];
			sData[11] = byDatabytes[2];
			sData[12] = byDatabytes[3];
			sData[13] = byDatabytes[4];

			errorCode = m_tmpConn.Write(sData, false);
			if( errorCode != 0 )
			{
				Disconnect();
				throw new System.Exception("Did not send command to get serial number");
			}

			// Skip over the bytes that were already set
			int index = 5;
			// For 16 bytes, frame 2 takes indexes 5 to 11 and frame 3 takes 12 to 15 plus three
			// 0xFF, ending with index 16 after 3 frames in all. Bytes 6 to 13 of sData are
			// rewritten on every pass, so nothing from the previous frame carries over.
			while (index < iByteCount)
			{
				sData[6] = (byte) packetIndex++;
				sData[7] = index < iByteCount ? byDatabytes[index++] : (byte)0xFF;
				sData[8] = index < iByteCount ? byDatabytes[index++] : (byte)0xFF;
				sData[9] = index < iByteCount ? byDatabytes[index++] : (byte)0xFF;
				sData[10] = index < iByteCount ? byDatabytes[index++] : (byte)0xFF;
				sData[11] = index < iByteCount ? byDatabytes[index++] : (byte)0xFF;
				sData[12] = index < iByteCount ? byDatabytes[index++] : (byte)0xFF;
				sData[13] = index < iByteCount ? byDatabytes[index++] : (byte)0xFF;

				errorCode = m_tmpConn.Write(sData, false);
				if( errorCode != 0 )
				{
					Disconnect();
					throw new System.Exception("Did not send command to get serial number");
				}
			}

			return errorCode;
		}

        /// <summary>
        /// Only forwards to the CAN reader; getBytes and getNumber use it for the reply to their
        /// request.
        /// </summary>
        private static bool ReadRTSData(int iPgnByte1, int iPgnByte2)
        {
        	bool retVal = false;
			retVal = ReadRTSDataViaCan(iPgnByte1, iPgnByte2);
			return retVal;
        }
		
		/// <summary>
		/// Polls m_tmpConn until a frame has iPgnByte1 and iPgnByte2 at bytes 16 and 17, a read
		/// returns an error code above 127, or more than 750 ms have passed since entry.
		/// Non-matching frames are discarded, and the channel stays open whatever the outcome.
		/// </summary>
		private static bool ReadRTSDataViaCan(int iPgnByte1, int iPgnByte2)
		{
			byte[] recvSend = new byte[ciBufferSize];
			RP1210ErrorCode errCode = RP1210ErrorCode.ERR_SUCCESS;

			DateTime dt = DateTime.Now;
			do
			{
				recvSend = new byte[50];
				errCode = m_tmpConn.Read(ref recvSend, false);
				if ((int)errCode > ciReadMessageErr)
				{
					return false;
				}

				// See if we got the data that we expected
				if ((recvSend[16] == iPgnByte1) &&
					(recvSend[17] == iPgnByte2))
				{
					return true;
				}

                DateTime dtNow = DateTime.Now;

                TimeSpan span = dtNow.Subtract(dt);

                // There is no sleep between reads; the loop polls continuously, and the limit is
                // checked only after a read that did not match.
                if (span.TotalMilliseconds > 750)
                {
                    return false;
                }
			} while (true);
		}

		/// <summary>
		/// Same polling, matching rule and 750 ms limit as ReadRTSDataViaCan; the Set_VIOP methods
		/// call it with 0xEF and 0x00 after both of their messages.
		/// </summary>
		private static bool ReadACK_OR_CTSDataViaCan(int iPgnByte1, int iPgnByte2)
		{
			byte[] recvSend = new byte[ciBufferSize];
			RP1210ErrorCode errCode = RP1210ErrorCode.ERR_SUCCESS;

			DateTime dt = DateTime.Now;
			do
			{
				recvSend = new byte[50];
				errCode = m_tmpConn.Read(ref recvSend, false);
				if ((int)errCode > ciReadMessageErr)
				{
					return false;
				}

				// See if we got the data that we expected
				if ((recvSend[16] == iPgnByte1) && (recvSend[17] == iPgnByte2))
				{
					return true;
				}

                DateTime dtNow = DateTime.Now;

                TimeSpan span = dtNow.Subtract(dt);

                if (span.TotalMilliseconds > 750)
                {
                    return false;
                }
			} while (true);
		}
        
        /// <summary>
        /// Only forwards to the CAN collector.
        /// </summary>
        private static byte[] BigReadData(int iPgnByte1, int iPgnByte2)
        {
        	return BigReadDataViaCan(iPgnByte1, iPgnByte2);
        }
		        
		/// <summary>
		/// Reassembles a multi-frame answer into a 50-byte buffer. A first frame with packet index
		/// 1 and the two PGN bytes at bytes 10 to 12 gives the length in byte 13 and 4 data bytes;
		/// each following frame with the next index and 0xEB at byte 5 adds 7 bytes, and positions
		/// at or past the length are written as 0. It stops at the length, after 2 s with a partial
		/// buffer, or on a read error with null.
		/// </summary>
		private static byte[] BigReadDataViaCan(int iPgnByte1, int iPgnByte2)
		{
			byte[] tmpData = new byte[50];
			byte[] byTmpData = new byte[50];

			RP1210ErrorCode errCode = RP1210ErrorCode.ERR_SUCCESS;

			DateTime dt = DateTime.Now;

			bool bFlag = false;

			// Starting packet index.  This index is in byte[10] of the CAN packet
			int iIndex = 1;

            // Used to index into the byTmpData Buffer
			int iIndex_TmpData = 0;

			int iTmp = 0;
			
			// Reset before reading so a timeout with no first frame leaves 0, which both decoders
			// reject.
			m_iDataLength_CAN = 0;

			do
			{
				tmpData = new byte[50];
				errCode = m_tmpConn.Read(ref tmpData, false);

				if ((int)errCode > ciReadMessageErr)
				{
					return null;
				}

                // We can look for transmissions on our PGN... The first thing that
                // the calibration transmits is the RTS
                // byte[10] is the packet index
                // byte[11] is first byte of the pgn
                // byte[12] is second byte of the pgn
				if ((tmpData[10] == iIndex) && (tmpData[11] == iPgnByte1) && (tmpData[12] == iPgnByte2))
				{
					bFlag = true;

					// Byte 13 is used by the calibration to define the number of bytes
					// that it will pass in the data packet.
					iTmp = tmpData[13];
					// With length 16 the first frame fills 0 to 3, frame 2 fills 4 to 10, and
					// frame 3 fills 11 to 15 and writes 0 at 16 and 17, ending at 18 after the 3
					// frames getNumber's CTS requested. A length of 10 ends after 2 frames and 29
					// after 5.
					m_iDataLength_CAN = iTmp; 
					
                    // Start walking through the read buffer
                    // from the beginning.
					iIndex_TmpData = 0;

                    // Get the data out of the CAN packet and
                    // add it to the buffer
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp)	? (byte)0 : tmpData[14];

                    // Increase index and set the read buffer up again
					iIndex_TmpData++;
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp)	? (byte)0 : tmpData[15];

                    // Increase index and set the read buffer up again
					iIndex_TmpData++;
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp)	? (byte)0 : tmpData[16];

                    // Increase index and set the read buffer up again
					iIndex_TmpData++;
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp)	? (byte)0 : tmpData[17];

                    // Increase index and update the packet index for the
                    // next packet.
					iIndex_TmpData++;
					iIndex++;

					if (iIndex_TmpData >= iTmp)
					{
                        // Ok we have all the data that we
                        // are looking for.
						break;
					}
				}

				// Continuation frames count only after the first frame and only in order; a frame
				// with a skipped or repeated index is ignored, so a lost frame ends in the 2 s
				// timeout.
				if (bFlag && (tmpData[10] == iIndex) && (tmpData[5] == 0xEB))
				{
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp) ? (byte)0 : tmpData[11];
					iIndex_TmpData++;
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp) ? (byte)0 : tmpData[12];
					iIndex_TmpData++;
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp) ? (byte)0 : tmpData[13];
					iIndex_TmpData++;
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp) ? (byte)0 : tmpData[14];
					iIndex_TmpData++;
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp) ? (byte)0 : tmpData[15];
					iIndex_TmpData++;
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp) ? (byte)0 : tmpData[16];
					iIndex_TmpData++;
					byTmpData[iIndex_TmpData] = (iIndex_TmpData >= iTmp) ? (byte)0 : tmpData[17];
					iIndex_TmpData++;

					iIndex++;

					if (iIndex_TmpData >= iTmp)
					{
						break;
					}
				}

				// Exit the loop if it has been more than 2 seconds
				DateTime dtNow = DateTime.Now;
                TimeSpan span = dtNow.Subtract(dt);

                // The limit is measured from method entry, not from the last frame received.
                if (span.TotalMilliseconds > 2000)
                {
					break;
				}
			} while (true);
            
            return byTmpData;
		}


       	////////////////////////////////////////////////////////////////////
		////  Low-level RP1210
		////////////////////////////////////////////////////////////////////
        public static void Disconnect()
        {
            // Repeated calls do nothing once m_tmpConn is null, which is why error paths can call
            // it even after a helper already has.
            if (m_tmpConn != null)
            {
                m_tmpConn.Disconnect();
                m_tmpConn = null;


            }
        }
        
		/// <summary>
		/// Runs one adapter command on m_tmpConn; on any nonzero result it disconnects and throws
		/// with the address-protection message whatever the command, matching its two calls in this
		/// class, both address protection.
		/// </summary>
		public static void SendCommand(RP1210CommandCodes pCommand, byte[] pCommandData)
		{
			RP1210ErrorCode errorCode = m_tmpConn.Command(pCommand,pCommandData);
			if (errorCode != 0)
			{
				Disconnect();
				throw new System.Exception("Cannot secure address");
			}
		}

        public static string Get_ECU_Serial_Number()
        {
        	// Selector 2 is the only one getNumber treats as a 16-character serial.
        	return getNumber(2);
        }

        public static string Get_ECU_Part_Number()
        {
        	// Selectors 1, 3, 4 and 5 in these getters all take getNumber's 10-character branch
        	// and differ only in the second PGN byte of the request.
        	return getNumber(1);
        }

        public static string Get_VIOP_Part_Number()
        {
        	return getNumber(3);
        }

        public static string Get_CAL_Part_Number()
        {
        	return getNumber(5);
        }

        public static string Get_DSP_Part_Number()
        {
        	return getNumber(4);
        }
       
        public static byte[] Get_VIOP_PARAMS()
        {
        	// Selector 6 gives the 29-byte block and 7 the 16-byte block, the values of
        	// PROPA_IDENT_PARAMS and PROPA_IDENT_CUST_PARAMS.
        	return getBytes(6);
        }

        public static byte[] Get_VIOP_CUSTOMER_PARAMS()
        {
        	return getBytes(7);
        }

        /// <summary>
        /// Opens m_tmpConn, waits up to 15 s for a frame with 0x3A and 0x01 at bytes 10 and 11, and
        /// closes it; the caller is not told whether the frame came, the wait timed out,
        /// m_bResetTimeout stopped it, or a read failed.
        /// </summary>
        public static void CheckBootComplete()
        {
            if (EstablishConnection() == true)
            {
                Read_BootComplete(0x3A, 0x01);
                Disconnect();
            }
        }
 		
		/// <summary>
		/// Polls with a 1 ms sleep between reads into a 29-byte buffer, returning on
		/// m_bResetTimeout, an error code above 127, a match, or 15000 ms since entry. Bytes 10 and
		/// 11 are the positions BigReadDataViaCan uses for the packet index and first PGN byte.
		/// </summary>
		private static void Read_BootComplete( int iFirstByte, int iSecondByte )
        {
            byte[] recvSend = null;
            DateTime dt = DateTime.Now;
        	RP1210ErrorCode errCode;

			do
			{
				if (m_bResetTimeout == true)
				{
					return;
				}
				
				recvSend = new byte[ciViopByteSize];
				errCode = RP1210ErrorCode.ERR_SUCCESS;
				errCode = m_tmpConn.Read(ref recvSend, false);
				if ((int)errCode > ciReadMessageErr)
				{
					return;
				}

				// See if we got the data that we expected
				if ((recvSend[10] == iFirstByte) && (recvSend[11] == iSecondByte))
				{
					return;
				}

				System.Threading.Thread.Sleep(1);

				DateTime dtNow = DateTime.Now;
                TimeSpan span = dtNow.Subtract(dt);

                if (span.TotalMilliseconds > 15000)
                {
					return;
				}
			} while (true);
        }

        /// <summary>
        /// Points the log at a folder in the root of the drive that holds the Windows directory,
        /// creating it if absent; m_sLogPath ends with a backslash so WriteLog can append the file
        /// name directly.
        /// </summary>
        public static void UpdateLogpath()
        {
            string strWindir = Environment.GetEnvironmentVariable ("windir");             // C:\Windows
            string strDrive = Path.GetPathRoot(strWindir);                                // C:\
            strWindir = strWindir + "\\";                                                 // C:\Windows\
            string strFilePathDrive = strDrive + "Safetool_Log";                             // C:\Safetool_Log
            if (!Directory.Exists(strFilePathDrive))
            {
		        Directory.CreateDirectory (strFilePathDrive);                            // C:\Safetool_Log
            }
            m_sLogPath = strFilePathDrive + "\\";
        }
	
         /// <summary>
         /// Appends one line per call to VIOP_Write_Log.txt, creating it if absent. The stamp is
         /// day/month/year hour:minute:second:millisecond with no zero padding, followed by "=&gt;"
         /// and the text.
         /// </summary>
         public static void WriteLog( string sLogInfo )
         {

            string sLogPath = null;
            sLogPath = m_sLogPath + "VIOP_Write_Log.txt";
            StreamWriter sw = new StreamWriter(sLogPath, true);
            DateTime dt = DateTime.Now;

            // Update time stamp
            string sTime;
            string strFormat = "{0}/{1}/{2} {3}:{4}:{5}:{6} =>";
            sTime = string.Format(strFormat, dt.Day, dt.Month, dt.Year,
			                dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
            
            sw.WriteLine(sTime + sLogInfo);
            sw.Close();
        }

         /////////////////////////////////////////////////////////////////////////////////////////////
         ////////// Get Device Type (Device id, Baud rate)
         public static int GetDeviceType()
         {
             StringBuilder stringBuilder = new StringBuilder();
             // A missing key or file yields the default "0" and so 0; a value that is not a
             // base-10 integer makes Convert.ToInt32 throw.
             uint nRet = GetPrivateProfileString("CONFIG", "CAN_DeviceType", "0", stringBuilder, 32, m_sPath );

             int iDeviceType = Convert.ToInt32(stringBuilder.ToString(), 10);            
             return iDeviceType;
         }

         public static int GetDeviceId()
         {
             string key = "CONFIG";
             string value = "CAN_DeviceId";
             //Search deviceId in Config.ini
             StringBuilder stringBuilder = new StringBuilder();
             // The default "0" means a missing key gives device id 0; the empty-string check below
             // catches only a key that is present with no value.
             uint nRet = GetPrivateProfileString(key, value, "0", stringBuilder, 32, m_sPath);
             if (stringBuilder.ToString() == "") 
             {
                 throw new Exception("Invalid Device Id from configuration file");
             }
             int iDeviceId = Convert.ToInt32(stringBuilder.ToString(), 10);
             
             return iDeviceId;
         }

         public static string GetBaudRate()
         {                                 
             string key = "CONFIG";
             string value = "CAN_BaudRate";
             StringBuilder stringBuilder = new StringBuilder();
             // The default is empty, so a missing key also throws below. A value such as 250
             // becomes "J1939:Baud=250", the protocol string EstablishConnectionViaCan passes to
             // CreateChannel.
             uint nRet = GetPrivateProfileString(key, value, "", stringBuilder, 32, m_sPath);
             if (stringBuilder.ToString() == "") 
             {
                 throw new Exception("Invalid Baud Rate from configuration file");
             }

             string baudRte = "J1939:Baud=" + stringBuilder.ToString();
             return baudRte;
         }

         public static bool CheckLimitedVersion()
         {
             string key = "CONFIG";
             string value = "LimitedVersion";
             const int BUF_SIZE = 100;
             StringBuilder stringBuilder = new StringBuilder(BUF_SIZE);
             // The default "0" never equals the marker, so a missing key returns false; the
             // comparison below is exact and case-sensitive.
             GetPrivateProfileString(key, value, "0", stringBuilder, BUF_SIZE, m_sPath);
             if (stringBuilder.ToString() == "") 
             {
                 throw new Exception("Invalid Device Id from configuration file");
             }
             if (stringBuilder.ToString() == "ONLANE_VIDEO_VERSION") 
             {
                 return true;
             }
             else
             {
                return false;
             }
         }
 
	}
}
