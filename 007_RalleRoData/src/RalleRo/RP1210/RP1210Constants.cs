/*
 * Collects RP1210 numeric codes as enums that have fixed underlying types and explicit values, so
 * each member casts directly to the int or byte it stands for. The command codes and generic
 * command codes are int-based. The address and filter selectors are byte-based, so each fits in a
 * single byte. No behaviour lives here.
 */
namespace RalleRo.RP1210
{
    /// <summary>
    /// Values are set explicitly and leave gaps (1, 2, 6 and 10 to 13 are absent), so adding or
    /// reordering members never shifts an existing code. Casting an unlisted int to this type still
    /// compiles but names no member.
    /// </summary>
    public enum RP1210CommandCodes : int
    {
        RP1210_CMD_RESET_DEVICE = 0,
        RP1210_CMD_SET_ALL_FILTER_STATES_TO_PASS = 3,                               // RP1210A-2004
        RP1210_CMD_SET_MESSAGE_FILTERING_FOR_J1939 = 4,
        RP1210_CMD_SET_MESSAGE_FILTERING_FOR_CAN = 5,
        RP1210_CMD_SET_MESSAGE_FILTERING_FOR_J1708 = 7,
        RP1210_CMD_SET_MESSAGE_FILTERING_FOR_J1850 = 8,
        RP1210_CMD_SET_MESSAGE_FILTERING_FOR_ISO15765 = 9,
        RP1210_CMD_GENERIC_DRIVER_COMMAND = 14,
        RP1210_CMD_SET_J1708_MODE = 15,
        RP1210_CMD_SET_ECHO_TRANSMITTED_MESSAGES = 16,
        RP1210_CMD_SET_ALL_FILTER_STATES_TO_DISCARD = 17,                               // RP1210A-2004
        RP1210_CMD_SET_MESSAGE_RECEIVE = 18,
        RP1210_CMD_PROTECT_J1939_ADDRESS = 19,
        RP1210_CMD_SET_BROADCAST_FOR_J1708 = 20,
        RP1210_CMD_SET_BROADCAST_FOR_CAN = 21,
        RP1210_CMD_SET_BROADCAST_FOR_J1939 = 22,
        RP1210_CMD_SET_BROADCAST_FOR_J1850 = 23,
        /// <summary>
        /// 215 and 305 lie far outside the small range of the other codes. They must be kept
        /// exactly as written, because only the number identifies a command, not its position.
        /// </summary>
        RP1210_CMD_SET_BLOCKING_TIMEOUT = 215,                                       // RP1210A-2004
        RP1210_CMD_SET_J1708_BAUD = 305,                                            // RP1210A-2004

        RP1210_CMD_SET_J1708_FILTER_TYPE = 24,                                      // RP1210B
        RP1210_CMD_SET_J1939_FILTER_TYPE = 25,                                      // RP1210B
        RP1210_CMD_SET_CAN_FILTER_TYPE = 26,                                        // RP1210B
        /// <summary>
        /// This member sits out of numeric order, between 26 and 27, which is harmless because
        /// every member carries its own value.
        /// </summary>
        RP1210_CMD_SET_J1850_FILTER_TYPE = 30,                                      // RP1210B
        RP1210_CMD_SET_J1939_INTERPACKET_TIME = 27,                                 // RP1210B
        RP1210_CMD_SET_MAX_ERROR_MSG_SIZE = 28,                                     // RP1210B
        RP1210_CMD_DISALLOW_FURTHER_CONNECTIONS = 29,                               // RP1210B
        RP1210_CMD_RELEASE_J1939_ADDRESS = 31,                                      // RP1210B
        RP1210_CMD_SET_ISO15765_FILTER_TYPE = 32,                                   // RP1210B
        RP1210_CMD_SET_BROADCAST_FOR_ISO15765 = 33,                                 // RP1210B
        RP1210_CMD_SET_ISO15765_FLOW_CONTROL = 34,                                  // RP1210B
        RP1210_CMD_CLEAR_ISO15765_FLOW_CONTROL = 35,                                // RP1210B
        RP1210_CMD_SET_ISO15765_LINK_TYPE = 36,                                     // RP1210B
        RP1210_CMD_SET_J1939_BAUD = 37,                                             // RP1210C 
    }


    /// <summary>
    /// This is a separate code space from RP1210CommandCodes, so equal numbers in the two enums are
    /// unrelated. The value 7 is skipped.
    /// </summary>
    public enum RP1210GenericCommandCodes : int
    {
        RP1210_GDC_SET_EOL_STATE = 1,
        RP1210_SET_MOVIMENTO_MODE = 2,
        RP1210_SET_ISO9141_FILTER_TYPE = 3,
        RP1210_SET_BROADCAST_FOR_ISO9141 = 4,
        RP1210_SET_ISO9141_BAUD = 5,
        RP1210_SET_MESSAGE_FILTERING_FOR_ISO9141 = 6,
        RP1210_GET_INITIALISED_VALUES_FOR_CH = 8,
        RP1210_SET_IO_CONVERSION_TIMER = 9,
        RP1210_SET_J1850_BAUD = 10,
        RP1210_ENTER_NIRA_BOOT = 11,
        RP1210_GET_DEBUG_BUFFER = 12,
        RP1210_SET_SINGLE_WIRE_CAN_MODE = 13,
        RP1210_SET_ISO15765_BS_OVERRIDE = 14,
        RP1210_SET_ISO15765_ST_MIN_OVERRIDE = 15,
        RP1210_SET_ISO15765_PADDING = 16,
        RP1210_CLEAR_ISO15765_FLOWCONTROL_FILTER = 17,
        RP1210_SET_ISO15765_SET_N_WFT_MAX = 18,
        RP1210_SET_ISO15765_TRANSFER_DATA_MODE = 19,
        RP1210_SET_ISO9141_TIMING_VALUES = 20,
        RP1210_SET_ISO9141_START_MODE = 21,
        RP1210_SET_ISO15765_TIMING_VALUES = 22
    }


    /// <summary>
    /// The first two values, 0 and 1, coincide with RP1210_CANFilterAddress, but the two are
    /// distinct types, so converting between them needs an explicit cast.
    /// </summary>
    public enum RP1210_ISO15765FilterAddress : byte
    {
        STANDARD_CAN = 0,
        EXTENDED_CAN = 1,
        STANDARD_CAN_ISO15765_EXTENDED = 2,
        EXTENDED_CAN_ISO15765_EXTENDED = 3,
        STANDARD_MIXED_CAN_ISO15765 = 4
    }


    /// <summary>
    /// default(RP1210_FilterType) is FILTER_INCLUSIVE because that member is 0.
    /// </summary>
    public enum RP1210_FilterType : byte
    {
        FILTER_INCLUSIVE = 0,
        FILTER_EXCLUSIVE = 1
    }


    public enum RP1210_CANFilterAddress : byte
    {
        STANDARD_CAN = 0,
        EXTENDED_CAN = 1
    }



    /// <summary>
    /// The values are distinct powers of two, so they can be OR-ed together. For example,
    /// FILTER_PGN | FILTER_SOURCE is 5, and (value &amp; FILTER_SOURCE) != 0 tests one part. There
    /// is no zero member, so the default value has no name.
    /// </summary>
    public enum RP1210_J1939FilterType : byte
    {
        FILTER_PGN = 1,
        FILTER_PRIORITY = 2,
        FILTER_SOURCE = 4,
        FILTER_DESTINATION = 8
    }
}
