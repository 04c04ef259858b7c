/*
 * A static constructor fills the default parameter tables of clsPartsInfo before the class is
 * first used. It allocates zero-filled byte buffers, builds the fixed system and COM1 tables, and
 * loops to build one block of rows per phone group and per alarm channel. Every row follows the
 * ten-column layout described below, so any code that reads these tables by column index depends
 * on that order. The 3-D tables are sized by iPhoneGroup_Max, iAlarmChannel_Max and Column_Number.
 */
namespace SMS_Utility
{
    public partial class clsPartsInfo
    {
        // The parameter tables, one row per parameter: 0 name, 1 value, 2 description,
        // 3 editable, 4 cell kind, 5 list, 6 max (length for txt), 7 min, 8 shown, 9 unused.
        static clsPartsInfo()
        {
            bSystem = new byte[766];
            bPhoneBook = new byte[8192];
            bAlarmMessage = new byte[32768];

            // Column 3 is "1" on editable rows. "num" rows range from column 7 up to column 6, so
            // Module Address spans 1 to 247, and "txt" rows cap their length with column 6 (PIN:
            // 4).
            strSystem = new string[,]
            {
                { "Protocol", "Modbus RTU", "Modbus RTU only", "0", "", "", "0", "0", "1", "" },
                { "Module Address", "1", "1 ~ 247", "1", "num", "", "247", "1", "1", "" },
                { "PIN Code", "Disable", "SIM card PIN", "1", "cob", "enb", "0", "0", "1", "" },
                { "Alarm Mode", "Level Trigger", "Level / Edge Trigger", "0", "cob", "amode", "0", "0", "1", "" },
                { "PIN", "0000", "4 digits", "1", "txt", "", "4", "0", "1", "" },
                { "Receive SMS Filter", "Enable", "Phone book numbers only", "0", "cob", "enb", "0", "0", "1", "" },
            };
            strCOM1 = new string[,]
            {
                { "Port", "COM1", "", "0", "", "", "0", "0", "1", "" },
                { "Data Bits", "8", "5 ~ 8", "1", "num", "", "8", "5", "1", "" },
                { "Stop Bits", "1", "1 ~ 2", "1", "num", "", "2", "1", "1", "" },
                { "Parity", "none", "none / odd / even", "1", "cob", "pty", "0", "0", "1", "" },
                { "Baud Rate", "115200", "bps", "1", "cob", "bdr", "0", "0", "1", "" },
            };

            // Each group has 17 rows: row 0 holds the group name, and rows 1 to 16 hold phones
            // labelled Phone 1 to Phone 16.
            strPhoneBook = new string[iPhoneGroup_Max, 17, Column_Number];
            for (int i = 0; i < iPhoneGroup_Max; i++)
            {
                SetRow(strPhoneBook, i, 0, "Group Name", "", "1 ~ 10 characters", "1", "txt", "", "10", "1", "1");
                for (int j = 1; j < 17; j++)
                {
                    SetRow(strPhoneBook, i, j, "Phone " + j, "", "Max 20 digits", "1", "txt", "", "20", "0", "1");
                }
            }

            // Each channel has 23 rows. Row 0 shows the channel as three digits (channel 7 gives
            // "007"), and rows 1 to 6 hold messages and settings. Rows 7 to 22 are 16 unnamed
            // check rows, hidden like row 6 by a "0" in column 8.
            strAlarmMessage = new string[iAlarmChannel_Max, 23, Column_Number];
            for (int i = 0; i < iAlarmChannel_Max; i++)
            {
                SetRow(strAlarmMessage, i, 0, "Channel", i.ToString("000"), "", "0", "", "", "0", "0", "1");
                SetRow(strAlarmMessage, i, 1, "ON Message", "", "Max 54 characters", "1", "txt", "", "54", "0", "1");
                SetRow(strAlarmMessage, i, 2, "OFF Message", "", "Max 54 characters", "1", "txt", "", "54", "0", "1");
                SetRow(strAlarmMessage, i, 3, "SMS Alarm", "Disable", "", "1", "cob", "enb", "0", "0", "1");
                SetRow(strAlarmMessage, i, 4, "Voice Alarm", "Disable", "", "1", "cob", "enb", "0", "0", "1");
                SetRow(strAlarmMessage, i, 5, "Channel Setting", "0", "0 ~ 65535", "0", "num", "", "65535", "0", "1");
                SetRow(strAlarmMessage, i, 6, "All Groups", "False", "", "1", "chk", "", "0", "0", "0");
                for (int j = 7; j < 23; j++)
                {
                    SetRow(strAlarmMessage, i, j, "", "False", "", "1", "chk", "", "0", "0", "0");
                }
            }
        }

        /// <summary>
        /// Copies the given cells into a row from column 0 onward, then blanks column 9. Callers
        /// pass nine cells, so column 9 always ends empty. Column_Number must be at least 10, or
        /// the last write throws IndexOutOfRangeException.
        /// </summary>
        private static void SetRow(string[,,] table, int i, int row, params string[] cells)
        {
            for (int k = 0; k < cells.Length; k++)
            {
                table[i, row, k] = cells[k];
            }
            table[i, row, 9] = "";
        }
    }
}
