/*
 * Wraps an RP1210 driver DLL for a single client connection. The DLL path comes from the
 * CAN_DriverDll key in the CONFIG section of config.ini in the current directory. Each operation
 * loads that library, finds one exported RP1210 function by name, calls it through a StdCall
 * delegate and returns the native short result cast to RP1210ErrorCode. Connect must succeed
 * first: it stores the client ID and module name that Read, Write, Command and Disconnect reuse.
 * Filters and periodic messages are built on this channel and started at once, and null is
 * returned when the channel is not connected or starting fails.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.IO;

namespace RalleRo.RP1210
{
    /// <summary>
    /// kernel32 entry points used to load the driver at run time; LoadLibrary marshals the path as
    /// an ANSI string, and GetProcAddress resolves an export by its exact name.
    /// </summary>
    internal static class NativeMethods
    {
        [DllImport("kernel32.dll")]
        public static extern bool FreeLibrary(IntPtr hModule);

        [DllImport("kernel32.dll")]
        public static extern IntPtr LoadLibrary([MarshalAs(UnmanagedType.LPStr)]string dllToLoad);

        [DllImport("kernel32.dll")]
        public static extern IntPtr GetProcAddress(IntPtr hModule, string procedureName);
    }
    public class RP1210Channel
    {
        /// <summary>
        /// Each delegate's parameter types and StdCall convention must match the driver export it
        /// is bound to, because GetDelegateForFunctionPointer marshals arguments purely from this
        /// declaration.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate short RP1210_ClientConnect(uint hWnd, short nDeviceID, string fpchProtocol, 
                                                    int lTxBufferSize, int lRcvBufferSize, short nIsAppPacketizingIncomingMsgs);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate short RP1210_ClientDisconnect(short nClientID);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate short RP1210_ReadMessage(short nClientID, byte[] bClientMessage, short nBufferSize, short nBlockOnRead);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate short RP1210_SendCommand(short nCommandNumber, short nClientID, byte[] bClientCommand, short nMessageSize);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        private delegate short RP1210_SendMessage(short nClientID, byte[] bClientMessage, short nMessageSize, 
                                                    short nNotifyStatusOnTx, short nBlockOnSend);


        /// <summary>
        /// Reads one INI value into the StringBuilder, writing at most nSize characters, and writes
        /// lpDefault when the section or key is absent.
        /// </summary>
        [DllImport("kernel32.dll")]
        private static extern UInt32 GetPrivateProfileString(
           string lpAppName,
           string lpKeyName,
           string lpDefault,
           System.Text.StringBuilder lpReturnedString,
           UInt32 nSize,
           string lpFileName);

        /// <summary>
        /// Both buffer sizes stay 0 when the three-argument constructor is used, and are passed
        /// as-is to RP1210_ClientConnect.
        /// </summary>
        int prvRxBufferSize;
        int prvTxBufferSize;
        /// <summary>
        /// Kept as a short 0 or 1 because it is handed directly to the native connect call.
        /// </summary>
        short prvAppPacketizingIncomingMessages = 0;
        string prvProtocolString = "";
        bool prvIsConnected = false;
        RP1210Device prvDev = null;

        short prvDeviceID;
        /// <summary>
        /// Client ID returned by the driver; meaningful only while prvIsConnected is true, and
        /// reset to 0 by Disconnect.
        /// </summary>
        int prvID;

        /// <summary>
        /// Computed once at construction from the working directory at that moment; being public,
        /// it can be changed before Connect to read another INI file.
        /// </summary>
        public string m_sPath = Directory.GetCurrentDirectory() + "\\config.ini";

        /// <summary>
        /// Stores the protocol string as given, without the null-to-empty and trimming rules the
        /// ProtocolString setter applies.
        /// </summary>
        public RP1210Channel(RP1210Device pDev, short pDeviceID, string pProtocolString)
        {
            prvDev = pDev;
            prvProtocolString = pProtocolString;
            prvDeviceID = pDeviceID;
        }

        public RP1210Channel(RP1210Device pDev, short pDeviceID, string pProtocolString, int pTxBufferSize, int pRxBufferSize)
        {
            prvDev = pDev;
            prvDeviceID = pDeviceID;
            prvProtocolString = pProtocolString;
            this.prvTxBufferSize = pTxBufferSize;
            this.prvRxBufferSize = pRxBufferSize;
        }

        /// <summary>
        /// The bool is turned into the 0/1 short the driver expects.
        /// </summary>
        public RP1210Channel(RP1210Device pDev, short pDeviceID, string pProtocolString, int pTxBufferSize, int pRxBufferSize, bool pAppPacketizingIncomingMessages)
        {
            prvDev = pDev;
            prvDeviceID = pDeviceID;
            prvProtocolString = pProtocolString;
            this.prvTxBufferSize = pTxBufferSize;
            this.prvRxBufferSize = pRxBufferSize;

            if (pAppPacketizingIncomingMessages == true)
            {
                this.prvAppPacketizingIncomingMessages = 1;
            }
            else
            {
                this.prvAppPacketizingIncomingMessages = 0;
            }
        }

        /// <summary>
        /// Releases a still-connected client when the object is collected; Disconnect returns at
        /// once if nothing is connected.
        /// </summary>
        ~RP1210Channel()
        {
            Disconnect();
        }

        public short DeviceID
        {
            get { return prvDeviceID; }
            set { prvDeviceID = value; }
        }

        public string ProtocolString
        {
            get { return prvProtocolString; }
            set
            {
                // A null protocol becomes an empty string, and any other value is stored with
                // leading and trailing whitespace trimmed, for example " J1939 " becomes "J1939".
                if (value == null)
                {
                    prvProtocolString = "";
                }
                else
                {
                    prvProtocolString = value.Trim();
                }
            }
        }

        public int TxBufferSize
        {
            get { return prvTxBufferSize; }
            set
            {
                // Negative sizes are stored as 0, so the value passed to the driver is never
                // negative.
                if (value < 0)
                {
                    prvTxBufferSize = 0;
                }
                else
                {
                    prvTxBufferSize = value;
                }
            }
        }

        public int RxBufferSize
        {
            get { return prvRxBufferSize; }
            set
            {
                if (value < 0)
                {
                    prvRxBufferSize = 0;
                }
                else
                {
                    prvRxBufferSize = value;
                }
            }
        }

        public bool AppPacketizingIncomingMessages
        {
            get
            {
                // Any nonzero stored value reads as true.
                return (prvAppPacketizingIncomingMessages == 0) ? (false) : (true);
            }
            set
            {
                if (value == true)
                {
                    prvAppPacketizingIncomingMessages = 1;
                }
                else
                {
                    prvAppPacketizingIncomingMessages = 0;
                }
            }
        }

        public short ID
        {
            // The narrowing cast fits because Connect stores only results from 0 to 127.
            get { return (short)prvID; }
        }

        public bool IsConnected
        {
            get { return prvIsConnected; }
        }

        public RP1210ErrorCode Connect()
        {
            // The module name is re-read from the INI file on every call, even when already
            // connected, and later native calls load whatever name is stored here.
            m_sExistingModuleName = GetModuleDll();
            // This value is what gets returned, cast to the error enum, when the library cannot be
            // loaded or the export is missing.
            short result = 148;

            if (prvIsConnected == true)
            {
                return (RP1210ErrorCode.ERR_SUCCESS);
            }

            IntPtr datPtr = NativeMethods.LoadLibrary(m_sExistingModuleName);

            if (datPtr != IntPtr.Zero)
            {
                IntPtr ptr = NativeMethods.GetProcAddress(datPtr, "RP1210_ClientConnect");
                if (ptr != IntPtr.Zero)
                {
                    RP1210_ClientConnect FConnect = (RP1210_ClientConnect)Marshal.GetDelegateForFunctionPointer(ptr, typeof(RP1210_ClientConnect));

                    // hWnd is passed as 0. A result from 0 to 127 is taken as the client ID; for
                    // example 3 makes prvID 3 and marks the channel connected, while any other
                    // value falls through and is returned as an error code.
                    result = FConnect(0, prvDeviceID, prvProtocolString, prvTxBufferSize, prvRxBufferSize, prvAppPacketizingIncomingMessages);
                    if ((result >= 0) && (result < 128))
                    {
                        prvID = result;
                        prvIsConnected = true;
                        return RP1210ErrorCode.ERR_SUCCESS;
                    }
                }
            }

            return (RP1210ErrorCode)result;
        }

        public void Disconnect()
        {
            // Does nothing when not connected, so repeated calls and the finalizer do not call
            // into the driver.
            if (prvIsConnected == false)
            {
                return;
            }

            IntPtr datPtr = NativeMethods.LoadLibrary(m_sExistingModuleName);

            if (datPtr != IntPtr.Zero)
            {
                IntPtr ptr = NativeMethods.GetProcAddress(datPtr,  "RP1210_ClientDisconnect");
                if (ptr != IntPtr.Zero)
                {
                    RP1210_ClientDisconnect FDisconnect;
                    FDisconnect = (RP1210_ClientDisconnect)Marshal.GetDelegateForFunctionPointer(ptr, typeof(RP1210_ClientDisconnect));

                    FDisconnect((short)prvID);

                    // The library is freed only after the export was found and called.
                    NativeMethods.FreeLibrary(datPtr);
                }
            }

            // State is cleared even when the library or export could not be found, so the channel
            // reports disconnected afterwards in every case.
            prvID = 0;
            prvIsConnected = false;
        }

        /// <summary>
        /// The driver writes into the caller's array and is told its full length as capacity; the
        /// native return is cast to RP1210ErrorCode unchanged.
        /// </summary>
        public RP1210ErrorCode Read(ref byte[] pMessage, bool pBlockRead)
        {
            // Stays ERR_SUCCESS when the library or the export cannot be found, so such a failure
            // is not reported to the caller.
            RP1210ErrorCode result = RP1210ErrorCode.ERR_SUCCESS;

            if (prvIsConnected == false)
            {
                return RP1210ErrorCode.ERR_CLIENT_DISCONNECTED;
            }

            IntPtr datPtr = NativeMethods.LoadLibrary(m_sExistingModuleName);

            if (datPtr != IntPtr.Zero)
            {
                IntPtr ptr = NativeMethods.GetProcAddress(datPtr, "RP1210_ReadMessage");
                if (ptr != IntPtr.Zero)
                {
                    RP1210_ReadMessage FReadMessage;
                    FReadMessage = (RP1210_ReadMessage)Marshal.GetDelegateForFunctionPointer(ptr, typeof(RP1210_ReadMessage));

                    // The last native argument is the block flag: 1 waits for a message, 0 returns
                    // at once.
                    if (pBlockRead == true)
                    {
                        result = (RP1210ErrorCode)FReadMessage((short)prvID, pMessage, (short)pMessage.Length, 1);
                    }
                    else
                    {
                        result = (RP1210ErrorCode)FReadMessage((short)prvID, pMessage, (short)pMessage.Length, 0);
                    }

                    NativeMethods.FreeLibrary(datPtr);
                }
            }
            return (result);
        }

        /// <summary>
        /// Defaults to a blocking read.
        /// </summary>
        public RP1210ErrorCode Read(ref byte[] pMessage)
        {
            return (Read(ref pMessage, true));
        }

        public RP1210ErrorCode Write(byte[] pMessage, bool pBlockWrite)
        {
            // As in Read, a missing library or export leaves this at ERR_SUCCESS.
            RP1210ErrorCode result = RP1210ErrorCode.ERR_SUCCESS;

            if (prvIsConnected == false)
            {
                return RP1210ErrorCode.ERR_CLIENT_DISCONNECTED;
            }

            IntPtr datPtr = NativeMethods.LoadLibrary(m_sExistingModuleName);

            if (datPtr != IntPtr.Zero)
            {
                IntPtr ptr = NativeMethods.GetProcAddress(datPtr, "RP1210_SendMessage");
                if (ptr != IntPtr.Zero)
                {
                    RP1210_SendMessage FSend;
                    FSend = (RP1210_SendMessage)Marshal.GetDelegateForFunctionPointer(ptr, typeof(RP1210_SendMessage));

                    if (pBlockWrite == true)
                    {
                        // The status-notify argument is 0 in both branches; only the block-on-send
                        // flag follows pBlockWrite.
                        result = (RP1210ErrorCode)FSend((short)prvID, pMessage, (short)pMessage.Length, 0, 1);
                    }
                    else
                    {
                        result = (RP1210ErrorCode)FSend((short)prvID, pMessage, (short)pMessage.Length, 0, 0);
                    }

                    NativeMethods.FreeLibrary(datPtr);
                }
            }

            return result;
        }

        /// <summary>
        /// Defaults to a blocking send.
        /// </summary>
        public RP1210ErrorCode Write(byte[] pMessage)
        {
            return (Write(pMessage, true));
        }

        /// <summary>
        /// Sends a driver command on this client; the command enum is cast to the short command
        /// number the export takes.
        /// </summary>
        public RP1210ErrorCode Command(RP1210CommandCodes pCommand, byte[] pCommandData)
        {
            RP1210ErrorCode result = RP1210ErrorCode.ERR_SUCCESS;

            if (prvIsConnected == false)
            {
                return RP1210ErrorCode.ERR_CLIENT_DISCONNECTED;
            }

            IntPtr datPtr = NativeMethods.LoadLibrary(m_sExistingModuleName);

            if (datPtr != IntPtr.Zero)
            {
                IntPtr ptr = NativeMethods.GetProcAddress(datPtr, "RP1210_SendCommand");
                if (ptr != IntPtr.Zero)
                {
                    RP1210_SendCommand FSendCommand = (RP1210_SendCommand)Marshal.GetDelegateForFunctionPointer(ptr, typeof(RP1210_SendCommand));

                    // Null data is passed through as a null array with size 0; otherwise the array
                    // length is the size.
                    if (pCommandData == null)
                    {
                        result = (RP1210ErrorCode)FSendCommand((short)pCommand, (short)prvID, pCommandData, 0);
                    }
                    else
                    {
                        result = (RP1210ErrorCode)FSendCommand((short)pCommand, (short)prvID, pCommandData, (short)pCommandData.Length);
                    }

                    NativeMethods.FreeLibrary(datPtr);
                }
            }
            return result;
        }

        public string GetModuleDll()
        {
            // Capacity 512 matches the nSize passed below, so the API never writes past the
            // builder.
            System.Text.StringBuilder pDLL = new System.Text.StringBuilder(512);
            // Check to see if the filename has been supplied with CAN_DriverDll.
            GetPrivateProfileString("CONFIG", "CAN_DriverDll", "0",
                                    pDLL, 512, m_sPath);
            // When the key is missing this returns the default "0", which Connect then passes to
            // LoadLibrary as the module name.
            return pDLL.ToString();
        }

        /// <summary>
        /// Every CreateFilter overload follows one pattern: refuse when disconnected, build an
        /// RP1210Filter bound to this channel, call Start, and return null instead of the filter if
        /// Start does not report ERR_SUCCESS.
        /// </summary>
        public RP1210Filter CreateFilter()
        {
            if (IsConnected != true)
            {
                return null;
            }
            
            RP1210Filter result = new RP1210Filter(this);

            if (result.Start() != RP1210ErrorCode.ERR_SUCCESS)
            {
                return null;
            }

            return (result);
        }
        
        /// <summary>
        /// CAN variant: forwards filter type, address kind, mask and header to the matching filter
        /// constructor.
        /// </summary>
        public RP1210Filter CreateFilter(RP1210_FilterType pFilterType, RP1210_CANFilterAddress pCANType,
                                            byte[] pMask, byte[] pHeader)
        {
            if (IsConnected != true)
            {
                return null;
            }

            RP1210Filter result = new RP1210Filter(this, pFilterType, pCANType, pMask, pHeader);

            if (result.Start() != RP1210ErrorCode.ERR_SUCCESS)
            {
                return null;
            }

            return (result);
        }

        /// <summary>
        /// ISO 15765 variant: same as the CAN overload plus flow-control bytes.
        /// </summary>
        public RP1210Filter CreateFilter(RP1210_FilterType pFilterType, RP1210_ISO15765FilterAddress pCANType,
                                            byte[] pMask, byte[] pHeader, byte[] pFlowControl)
        {
            if (IsConnected != true)
            {
                return null;
            }

            RP1210Filter result = new RP1210Filter(this, pFilterType, pCANType, pMask, pHeader, pFlowControl);

            if (result.Start() != RP1210ErrorCode.ERR_SUCCESS)
            {
                return null;
            }

            return (result);
        }

        /// <summary>
        /// Variant that filters on a list of IDs given as raw bytes.
        /// </summary>
        public RP1210Filter CreateFilter(RP1210_FilterType pFilterType, byte[] pIDList)
        {
            if (IsConnected != true)
            {
                return null;
            }

            RP1210Filter result = new RP1210Filter(this, pFilterType, pIDList);

            if (result.Start() != RP1210ErrorCode.ERR_SUCCESS)
            {
                return null;
            }

            return (result);
        }

        /// <summary>
        /// J1939 variant: PGN bytes together with priority, source and destination addresses.
        /// </summary>
        public RP1210Filter CreateFilter(RP1210_FilterType pFilterType, RP1210_J1939FilterType pType, byte[] pPGN,
                                            byte pPriority, byte pSourceAddress, byte pDestinationAddress)
        {
            if (IsConnected != true)
            {
                return null;
            }
        
            RP1210Filter result = new RP1210Filter(this, pFilterType, pType, pPGN, pPriority, pSourceAddress, pDestinationAddress);

            if (result.Start() != RP1210ErrorCode.ERR_SUCCESS)
            {
                return null;
            }

            return (result);
        }

        /// <summary>
        /// Variant built from a source address and source header byte.
        /// </summary>
        public RP1210Filter CreateFilter(RP1210_FilterType pFilterType, byte pSourceAddress,
                                            byte pSourceHeader)
        {
            if (IsConnected != true)
            {
                return null;
            }

            RP1210Filter result = new RP1210Filter(this, pFilterType, pSourceAddress, pSourceHeader);

            if (result.Start() != RP1210ErrorCode.ERR_SUCCESS)
            {
                return null;
            }

            return (result);
        }
        
        /// <summary>
        /// Same create-then-Start pattern as the filters; a periodic message that fails to start is
        /// discarded and null is returned.
        /// </summary>
        public RP1210PeriodicMessage CreatePeriodicMessage(byte[] pMessage, int pInterval)
        {
            if (IsConnected != true)
            {
                return null;
            }
        
            RP1210PeriodicMessage result = new RP1210PeriodicMessage(this, pMessage, pInterval);

            if (result.Start() != RP1210ErrorCode.ERR_SUCCESS)
            {
                return null;
            }

            return (result);
        }

        /// <summary>
        /// Encodes the timeout as two bytes, a multiplier k and a divisor j whose product k*j comes
        /// as close as possible to the requested value, then sends them as the blocking-timeout
        /// command.
        /// </summary>
        public RP1210ErrorCode SetBlockingTimeout(int timeout)
        {
            int testTimeout = timeout;
            int k = 0;
            int j = 0;
            int best = int.MaxValue;
            byte[] pTimeOut = new byte[2];
            RP1210ErrorCode result = RP1210ErrorCode.ERR_SUCCESS;


            testTimeout = timeout;

            // Clamps the input to 1..32767, so 0 or a negative becomes 1 and 40000 becomes 32767.
            if (testTimeout < 1)
            {
                testTimeout = 1;
            }
            if (testTimeout > 32767)
            {
                testTimeout = 32767;
            }

            /* Start checking at 255 and work downwards, keeping the divisor
            * whose one-byte multiplier gives the product closest to the timeout.
            */
            for (j = 255; j > 0; j--)
            {
                // Try divisors from 255 down to 1 and keep the one whose quotient k lies in
                // 1..255 and leaves the smallest remainder, stopping early on an exact product.
                // Because the timeout is clamped to 1..32767, some divisor always fits, so
                // both bytes are always set. For 1000, j=250 gives {4, 250}, exactly 1000.
                k = testTimeout / j;
                // For a timeout of 7, every j from 255 to 8 gives k=0 and is rejected; j=7 gives
                // k=1 with remainder 0, so the bytes become {1, 7} and the loop stops.
                if ((k < 256) && (k > 0) && (testTimeout - k * j < best))
                {
                    best = testTimeout - k * j;
                    pTimeOut[0] = (byte)k;
                    pTimeOut[1] = (byte)j;
                    if (best == 0)
                    {
                        break;
                    }
                }
            }

            // Goes through Command, so it returns ERR_CLIENT_DISCONNECTED and sends nothing when
            // the channel is not connected.
            result = this.Command(RP1210CommandCodes.RP1210_CMD_SET_BLOCKING_TIMEOUT, pTimeOut);

            return result;
        }


        /// <summary>
        /// Set by Connect from GetModuleDll; Disconnect, Read, Write and Command load the library
        /// by this name, so those calls find nothing to load before a Connect.
        /// </summary>
        public string m_sExistingModuleName = "";
    }
}
