/*
 * Holds one device's settings in two forms: static byte arrays laid out as device memory (bSystem,
 * bPhoneBook, bAlarmMessage) and static string tables of ten columns per row, which a grid reads
 * and writes by tree node name. MAddr_To_PartsInfo decodes the byte arrays into the tables, and
 * PartsInfo_To_MAddr encodes the tables back using the same offsets. A change to one direction's
 * layout must be mirrored in the other. All state is static, so every instance shares it, and the
 * constructor's derived row counts bound the loops of the copy, clear, default and conversion
 * methods.
 */
using System;
using System.Text;

namespace SMS_Utility
{
    public partial class clsPartsInfo
    {
             // start of MADDR
        public static byte[] bSystem;
        public static byte[] bPhoneBook;
        /// <summary>
        /// Each 4096-byte block here holds the on and off texts of 16 channels, at 216 bytes per
        /// channel.
        /// </summary>
        public static byte[] bAlarmMessage;
        //===========

        // Device Spec
        public static int iRS232_Max = 1;
        /// <summary>
        /// Sixteen groups fill exactly two bytes of bits per alarm channel in bSystem, one bit per
        /// group.
        /// </summary>
        public static int iPhoneGroup_Max = 16;
        /// <summary>
        /// At 16 channels per 4096-byte block, 128 channels span eight blocks of bAlarmMessage.
        /// </summary>
        public static int iAlarmChannel_Max = 128;
        //======

        // length
        public static int iSystemLen = 0;
        public static int iRS232Len = 0;
        public static int iCOM1Len = 0;
        /// <summary>
        /// Rows per phone group, not the total cell count, because the constructor divides out both
        /// the group count and the column count.
        /// </summary>
        public static int iPhoneBookLen = 0;
        public static int iAlarmMsgLen = 0;
        //====

        // Tree View
        public static string TreeName_SYSTEM = "SYSTEM";
        public static string TreeName_COM1 = "COM1";
        public static string TreeName_PBOOK = "PHONE BOOK";
        public static string TreeName_ALARMMSG = "ALARM MESSAGE";
        //=========
        public static int pGroupInAlarmMsg_row = 6;
        /// <summary>
        /// Every string table is divided by this width to get its row count, so it must match the
        /// last dimension of each table.
        /// </summary>
        private static int Column_Number = 10;
        private static string[,] strSystem;
        private static string[,] strCOM1;
        private static string[,,] strPhoneBook;
        public static string[,,] strAlarmMessage;
        /// <summary>
        /// Derives row counts from the table sizes. For example, a [16, 17, 10] phone book gives
        /// 2720 / 16 / 10 = 17. The tables must already be allocated, or .Length throws
        /// NullReferenceException.
        /// </summary>
        public clsPartsInfo()
        {
            iSystemLen = strSystem.Length / Column_Number;
            iCOM1Len = strCOM1.Length / Column_Number;
            iPhoneBookLen = strPhoneBook.Length / iPhoneGroup_Max / Column_Number;
            iAlarmMsgLen = strAlarmMessage.Length / iAlarmChannel_Max / Column_Number;
        }
        /// <summary>
        /// Chooses a table by exact match of strType against the tree names and returns "" for any
        /// other type. Row and column follow the table's [row, column] order, even though the
        /// parameters come as column, row.
        /// </summary>
        public string GetGridData(string strType, int cIndex, int column, int row)
        {
            if (strType == TreeName_SYSTEM)
            {
                return strSystem[row, column];
            }
            else if (strType == TreeName_COM1)
            {
                return strCOM1[row, column];
            }
            else if (strType == TreeName_PBOOK && cIndex <= iPhoneGroup_Max)
            {
                // The check lets cIndex equal the maximum, but the array bounds still reject it
                // with IndexOutOfRangeException.
                return strPhoneBook[cIndex, row, column];
            }
            else if (strType == TreeName_ALARMMSG && cIndex <= iAlarmChannel_Max)
            {
                return strAlarmMessage[cIndex, row, column];
            }
            return "";
        }
        /// <summary>
        /// Mirrors GetGridData without its cIndex checks, so an out-of-range channel or group
        /// throws. An unknown type writes nothing.
        /// </summary>
        public void SetGridData(string strType, int cIndex, int column, int row, string strData)
        {
            if (strType == TreeName_SYSTEM)
            {
                strSystem[row, column] = strData;
            }
            else if (strType == TreeName_COM1)
            {
                strCOM1[row, column] = strData;
            }
            else if (strType == TreeName_PBOOK)
            {
                strPhoneBook[cIndex, row, column] = strData;
            }
            else if(strType == TreeName_ALARMMSG)
            {
                strAlarmMessage[cIndex, row, column] = strData;
            }
        }
        /// <summary>
        /// Recomputes each channel's summary cell: it stays "True" unless some group row with
        /// column 8 set to "1" has column 1 set to "False". Rows whose column 8 is not "1" are
        /// ignored.
        /// </summary>
        public void IfEnbAllGroupInAlarmMsg() 
        {
            int i,j;
            int iStartRow = pGroupInAlarmMsg_row + 1;
            for (i = 0; i < iAlarmChannel_Max; i++)
            {
                strAlarmMessage[i, pGroupInAlarmMsg_row, 1] = "True";
                // Only the rows after the summary row are scanned, up to the table's row count.
                for (j = iStartRow; j < iAlarmMsgLen; j++)
                {
                    if (strAlarmMessage[i, j, 8] == "1" &&
                        strAlarmMessage[i, j, 1] == "False") 
                    {
                        strAlarmMessage[i, pGroupInAlarmMsg_row, 1] = "False";
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Writes the new group's name into the same row of every channel and marks that row with
        /// "1" in column 8. For example, iIndex 2 gives row 2 + 6 + 1 = 9.
        /// </summary>
        public void Add_GroupInAlarmMsg( string strName , int iIndex) 
        {
            int i=0;
            int newRow = iIndex + pGroupInAlarmMsg_row + 1;
            for (i = 0; i < iAlarmChannel_Max; i++) 
            {
                strAlarmMessage[i, pGroupInAlarmMsg_row, 8] = "1";
                strAlarmMessage[i, newRow, 0] = strName;
                strAlarmMessage[i, newRow, 8] = "1";
                // The new row inherits "True" only when the summary is already "True"; otherwise
                // its column 1 keeps whatever it held.
                if (strAlarmMessage[i, pGroupInAlarmMsg_row, 1] == "True")
                {
                    strAlarmMessage[i, newRow, 1] = "True";
                }
            }
        }
        /// <summary>
        /// Removes group row iIndex + 7 from every channel, either by clearing it or by shifting
        /// the later rows up.
        /// </summary>
        public void Del_GroupInAlarmMsg(int iIndex , int iCount) 
        {
            int i =0;
            int j = 0;
            int k = 0;
            int delRow = iIndex + pGroupInAlarmMsg_row + 1;
            for (i = 0; i < iAlarmChannel_Max; i++)
            {
                // When iIndex equals iCount, or iCount is 0, the removed row is the last one in
                // use, so clearing it is enough. When iCount is 0, the summary row is cleared as
                // well.
                if (iIndex == iCount || iCount == 0)
                {// move last row
                    strAlarmMessage[i, delRow, 8] = "0";
                    strAlarmMessage[i, delRow, 1] = "False";
                    if (iCount == 0)
                    {
                        strAlarmMessage[i, pGroupInAlarmMsg_row, 8] = "0";
                        strAlarmMessage[i, pGroupInAlarmMsg_row, 1] = "False";
                    }
                }
                else 
                {
                    // Copies rows up by one across all ten columns. For example, with iIndex 1 and
                    // iCount 3, delRow is 8, rows 9 and 10 move to 8 and 9, and the loop ends with
                    // j at 10.
                    for (j = delRow; j < pGroupInAlarmMsg_row + iCount + 1; j++)
                    {
                        for (k = 0; k < Column_Number; k++) 
                        {
                            strAlarmMessage[i, j, k] = strAlarmMessage[i, j + 1, k];
                        }
                    }
                    // After the loop, j is the first row past the shifted block, which now holds a
                    // duplicate and is cleared here.
                    strAlarmMessage[i, j, 8] = "0";
                    strAlarmMessage[i, j, 1] = "False";
                }
            }
        }
        /// <summary>
        /// Copies every row and column of group iSource over group iTarget. The source group is
        /// left unchanged.
        /// </summary>
        public void MovePhoneBookData(int iTarget, int iSource) 
        {
            int i = 0;
            int j = 0;
            for (i = 0; i < iPhoneBookLen; i++) 
            {
                for (j = 0; j < Column_Number; j++) 
                {
                    strPhoneBook[iTarget, i, j] = strPhoneBook[iSource, i, j];
                }
            }
        }
        /// <summary>
        /// Blanks only column 1 of each row in the group; the other columns, including column 8,
        /// keep their values.
        /// </summary>
        public void ClearPhoneBookData(int iTarget) 
        {
            int i = 0;
            for (i = 0; i < iPhoneBookLen; i++)
            {
                strPhoneBook[iTarget, i, 1] = "";
            }
        }
        /// <summary>
        /// Writes "0" to column 3 of rows 0 to 22 for channels 14 and up. This needs at least 23
        /// rows per channel, or the inner loop throws.
        /// </summary>
        public void DisableAlarmData() 
        {
            int i = 0;
            for(i = 14;i<iAlarmChannel_Max;i++)
            {
                for (int j = 0; j <= 22; j++)
                {
                    strAlarmMessage[i,j,3] = "0";
                }
            }
        }
        /// <summary>
        /// Writes "0" to column 3 of row 4 in every channel; row 4's column 1 maps to the second
        /// bit bank that the converters read and write.
        /// </summary>
        public void DisbaleVoice() 
        {
            int i = 0;
            for (i = 0; i < iAlarmChannel_Max; i++)
            {
                strAlarmMessage[i, 4, 3] = "0";
            }
        }

        /// <summary>
        /// Resets the value column of the system, COM1 and phone book tables, and clears the group
        /// rows of every channel. COM1 row 0 is not touched.
        /// </summary>
        public void DefaultData() 
        {
            //*********** SYSTEM******************
            strSystem[0, 1] = "Modbus RTU";
            strSystem[1, 1] = "1";
            strSystem[2, 1] = "Disable";
            strSystem[3, 1] = "Level Trigger";
            strSystem[4, 1] = "0000";
            strSystem[5, 1] = "Enable";
            //----------------- COM 1 -------------
            strCOM1[1, 1] = "8";
            strCOM1[2, 1] = "1";
            strCOM1[3, 1] = "none";
            // These COM1 values are among the ones DatabitToByte and BaudrateToByte recognise, so
            // they survive a round trip unchanged.
            strCOM1[4, 1] = "115200";
            //------------------- PhoneBook--------
            int i = 0 ;
            int j;
            for (i = 0; i < iPhoneGroup_Max; i++) 
            {
                strPhoneBook[i, 0, 1] = "";
                for (j = 1; j < iPhoneBookLen; j++) 
                {
                    strPhoneBook[i, j, 1] = "";
                }
            }
            //-------------------Alarm ----------------
            for (i = 0; i < iAlarmChannel_Max; i++) 
            {
                // The summary row's column 0 is kept while its flags are reset; the group rows
                // below it also lose their names.
                for (j = pGroupInAlarmMsg_row; j < iAlarmMsgLen; j++)
                {
                    if (j != pGroupInAlarmMsg_row)
                    {
                        strAlarmMessage[i, j, 0] = "";
                    }
                    strAlarmMessage[i, j, 1] = "False";
                    strAlarmMessage[i, j, 8] = "0";
                }
            }
        }

        /// <summary>
        /// Fills the string tables from the three byte arrays, the reverse of PartsInfo_To_MAddr.
        /// The byte arrays must be loaded first, with bSystem at least 514 bytes long for the
        /// highest offset read here.
        /// </summary>
        public void MAddr_To_PartsInfo()
        {
            strSystem[0, 1] = "Modbus RTU";
            strSystem[1, 1] = bSystem[399].ToString();
            strSystem[2, 1] = (bSystem[407] == 1) ? "Enable" : "Disable";
            strSystem[3, 1] = (bSystem[417] == 0) ? "Level Trigger" : "Edge Trigger";
            // Reads exactly four bytes as ASCII, so any bytes there, zeros included, end up in the
            // string.
            strSystem[4, 1] = System.Text.Encoding.ASCII.GetString(bSystem, 360, 4);
            strSystem[5, 1] = (bSystem[509] == 1) ? "Enable" : "Disable";

            strCOM1[4, 1] = ByteToBaudrate(bSystem[400]);
            string[] strConvert = ByteToDatabit(bSystem[401]);
            strCOM1[1, 1] = strConvert[0];
            strCOM1[2, 1] = strConvert[1];
            strCOM1[3, 1] = strConvert[2];
            //*********PhoneBook**********
            int iPhoneGroup = 0;
            int iGroupOffset = 0;
            int iPhoneOffset = 0;
            int i = 0;
            int j = 0;
            for (i = 0; i < iPhoneGroup_Max; i++)
            {
                for (j = 0; j < iPhoneBookLen; j++)
                {
                    // Eight groups share one 4096-byte block, and each group takes 17 slots of 20
                    // bytes. For example, group 10, row 3 starts at 1 * 4096 + (2 * 17 + 3) * 20 =
                    // 4836.
                    iPhoneGroup = i / 8; // 每8組一單位
                    iGroupOffset = i % 8;
                    // Row 0 holds the group name as UTF-16 little-endian text; the other rows hold
                    // ASCII.
                    if (j == 0)
                    {// Phone Group Name   20 byte
                        // Scans two-byte units until a 00 00 or FF FF pair. iPhoneOffset ends as
                        // the byte count to decode, which is 20 (ten characters) when no end mark
                        // is found.
                        for (iPhoneOffset = 0; iPhoneOffset < 20; iPhoneOffset += 2)
                        {
                            if ((bPhoneBook[iPhoneGroup * 4096 + (iGroupOffset * 17 + j) * 20 + iPhoneOffset] == 0 && bPhoneBook[iPhoneGroup * 4096 + (iGroupOffset * 17 + j) * 20 + iPhoneOffset + 1] == 0) ||
                                (bPhoneBook[iPhoneGroup * 4096 + (iGroupOffset * 17 + j) * 20 + iPhoneOffset] == 0XFF && bPhoneBook[iPhoneGroup * 4096 + (iGroupOffset * 17 + j) * 20 + iPhoneOffset + 1] == 0XFF))
                                break;
                        }
                        strPhoneBook[i, j, 1] = System.Text.Encoding.Unicode.GetString(bPhoneBook, iPhoneGroup * 4096 + (iGroupOffset * 17 + j) * 20, iPhoneOffset);
                    }
                    else
                    {
                        // ASCII rows end at the first 00 or FF byte, so a number takes at most 20
                        // characters.
                        for (iPhoneOffset = 0; iPhoneOffset < 20; iPhoneOffset++)
                        {   // Phone Name
                            if (bPhoneBook[iPhoneGroup * 4096 + (iGroupOffset * 17 + j) * 20 + iPhoneOffset] == 0 || bPhoneBook[iPhoneGroup * 4096 + (iGroupOffset * 17 + j) * 20 + iPhoneOffset] == 0XFF)
                                break;
                        }
                        strPhoneBook[i, j, 1] = System.Text.Encoding.ASCII.GetString(bPhoneBook, iPhoneGroup * 4096 + (iGroupOffset * 17 + j) * 20, iPhoneOffset);
                    }
                }
            }

            //*********Alarm Msg***********
            int iChannelGroup_no = 0;
            int iGroupOffset_msg = 0;
            int iOffsets = 0;
            int bit_shift = 0;
            int iAlarmMsgLength = 108;
            for (i = 0; i < iAlarmChannel_Max; i++)
            {
                // Channel 20 falls in block 1 at position 4. Its on text starts at 4096 + 4 * 2 *
                // 108 = 4960, and its off text at 4096 + 9 * 108 = 5068.
                iChannelGroup_no = i / 16;
                iGroupOffset_msg = i % 16;

                //----------- On Mesasge ----------
                for (j = 0; j < iAlarmMsgLength; j += 2)
                {
                    if (
                        (
                            bAlarmMessage[iChannelGroup_no * 4096 + iGroupOffset_msg * 2 * iAlarmMsgLength + j] == 0 &&
                            bAlarmMessage[iChannelGroup_no * 4096 + iGroupOffset_msg * 2 * iAlarmMsgLength + j + 1] == 0
                        )
                        ||
                        (
                            bAlarmMessage[iChannelGroup_no * 4096 + iGroupOffset_msg * 2 * iAlarmMsgLength + j] == 0XFF &&
                            bAlarmMessage[iChannelGroup_no * 4096 + iGroupOffset_msg * 2 * iAlarmMsgLength + j + 1] == 0XFF
                        )
                    ) break;
                }
                // j is the byte count where the scan stopped, so at most 108 bytes, or 54 UTF-16
                // characters, are decoded.
                strAlarmMessage[i, 1, 1] = System.Text.Encoding.Unicode.GetString(bAlarmMessage, iChannelGroup_no * 4096 + iGroupOffset_msg * 2 * iAlarmMsgLength, j);
                //----------- Off Mesasge ----------
                for (j = 0; j < iAlarmMsgLength; j += 2)
                {
                    if (
                        (
                            bAlarmMessage[iChannelGroup_no * 4096 + (iGroupOffset_msg * 2 + 1) * iAlarmMsgLength + j] == 0 &&
                            bAlarmMessage[iChannelGroup_no * 4096 + (iGroupOffset_msg * 2 + 1) * iAlarmMsgLength + j + 1] == 0
                        )
                        ||
                        (
                            bAlarmMessage[iChannelGroup_no * 4096 + (iGroupOffset_msg * 2 + 1) * iAlarmMsgLength + j] == 0XFF &&
                            bAlarmMessage[iChannelGroup_no * 4096 + (iGroupOffset_msg * 2 + 1) * iAlarmMsgLength + j + 1] == 0XFF
                        )
                    ) break;
                }
                strAlarmMessage[i, 2, 1] = System.Text.Encoding.Unicode.GetString(bAlarmMessage, iChannelGroup_no * 4096 + (iGroupOffset_msg * 2 + 1) * iAlarmMsgLength, j);

                // ----------- Message Setting --------
                //********** Bit Setting ***********
                iGroupOffset_msg = i / 16;
                bit_shift = 1 - ((i & 15) >> 3);
                iOffsets = i % 8;
                byte btempgroup;
                btempgroup = (byte)((bSystem[(128 + iGroupOffset_msg) * 2 + bit_shift] >> iOffsets) & 1);
                strAlarmMessage[i, 3, 1] = (btempgroup == 1) ? "Enable" : "Disable";

                btempgroup = (byte)((bSystem[(136 + iGroupOffset_msg) * 2 + bit_shift] >> iOffsets) & 1);
                strAlarmMessage[i, 4, 1] = (btempgroup == 1) ? "Enable" : "Disable";



                //------------ SMS Alarm Group -------------------


                if (i == (iAlarmChannel_Max - 1))
                {
                    uint temp = (uint)((bSystem[419]) + (bSystem[418] << 8));
                    strAlarmMessage[i, 5, 1] = temp.ToString();
                }
                else
                {
                    // Big-endian: the even byte is the high byte. Channel 5 reads bytes 522 and
                    // 523, so 0x01 and 0x2C give 300.
                    uint temp = (uint)((bSystem[(256 + i) * 2 + 1]) + (bSystem[(256 + i) * 2] << 8));
                    strAlarmMessage[i, 5, 1] = temp.ToString();
                }
                int iStart = pGroupInAlarmMsg_row + 1;
                bool ifAllGroupEnable = true;
                // Each channel's group bits sit in bytes i * 2 and i * 2 + 1. Groups 0 to 7 use
                // the odd byte and groups 8 to 15 the even byte. For example, group 10 of channel
                // 3 is byte 6, bit 2.
                for (j = 0; j < iPhoneGroup_Max; j++)
                {
                    iGroupOffset_msg = 1 - j / 8;
                    iOffsets = j % 8;
                    btempgroup = (byte)((bSystem[i * 2 + iGroupOffset_msg] >> iOffsets) & 1);
                    strAlarmMessage[i, j + iStart, 1] = (btempgroup == 1) ? "True" : "False";
                    // && binds tighter than ?:, so this is true only while every bit read so far
                    // is 1.
                    ifAllGroupEnable = ifAllGroupEnable && (btempgroup == 1) ? true : false;
                }
                if (ifAllGroupEnable)
                {
                    strAlarmMessage[i, pGroupInAlarmMsg_row, 1] = "True";
                }
                else 
                {
                    strAlarmMessage[i, pGroupInAlarmMsg_row, 1] = "False";
                }
            }



           
        }
        /// <summary>
        /// Zeroes the byte arrays, and PartsInfo_To_MAddr relies on it before encoding: bits are
        /// OR-ed in and strings are written without an end mark, so leftover bytes would survive.
        /// </summary>
        public static void Clear_ModbusArray() 
        {
            Array.Clear(bSystem, 0, bSystem.Length);
            Array.Clear(bPhoneBook, 0, bPhoneBook.Length);
            Array.Clear(bAlarmMessage, 0, bAlarmMessage.Length);
        }
        /// <summary>
        /// Fills every phone group with a numbered name and a fixed number, and sets column 8 of
        /// every row to "1".
        /// </summary>
        public static void  Full_PhoneBook() 
        {
            for (int i = 0; i < iPhoneGroup_Max; i++)
            {
                for (int j = 0; j < iPhoneBookLen; j++)
                {
                    strPhoneBook[i, j, 8] = "1";
                    if (j == 0)
                    {
                        strPhoneBook[i, j, 1] = "電話群組" + i;
                    }
                    else
                    {
                        strPhoneBook[i, j, 1] = "0900000000";
                    }
                }
            }
        }

        /// <summary>
        /// Each text is exactly 54 characters, which fills the 108-byte UTF-16 slot, so reading it
        /// back stops at the slot end instead of at an end mark.
        /// </summary>
        public static void Full_AlarmMessage() 
        {
            for (int i = 0; i < iAlarmChannel_Max; i++)
            {
                strAlarmMessage[i, 1, 1] = "Channel" + i.ToString("000") + " on;這是一封簡訊的測試;這是一封簡訊的測試;這是一封簡訊的測試;這是一封簡訊的測試;";
                strAlarmMessage[i, 2, 1] = "Channel" + i.ToString("000") + " off;這是一封簡訊的測試;這是一封簡訊的測試;這是一封簡訊的測試;這是一封簡訊的測試";
            }
        }

        

        /// <summary>
        /// Encodes the string tables into the byte arrays at the same offsets MAddr_To_PartsInfo
        /// reads. byte.Parse throws FormatException or OverflowException unless the module address
        /// text is a number from 0 to 255.
        /// </summary>
        public void PartsInfo_To_MAddr()
        {
            Console.WriteLine("---- Clear_ModbusArray----");
            // Must run first, because every later bit write uses |= and a shorter string leaves
            // the zero bytes after it as its end mark.
            Clear_ModbusArray();
            bSystem[399] = byte.Parse(strSystem[1,1]);
            Console.WriteLine("----Module Address----");
            Console.WriteLine(bSystem[399]);
            string strValue = strSystem[2,1];
            bSystem[407] = (byte)((strValue == "Enable")? (1) : (0));
            strValue = strSystem[3, 1];
            bSystem[417] = (byte)((strValue == "Level Trigger") ? (0) : (1));
            strValue = strSystem[4, 1];
            // Every character of the string is written from offset 360, so four ASCII characters
            // fill exactly what MAddr_To_PartsInfo reads back.
            System.Text.Encoding.ASCII.GetBytes(strValue, 0, strValue.Length, bSystem, 360);
            strValue = strSystem[5, 1];
            bSystem[509] = (byte)((strValue == "Enable") ? (1) : (0));

            strValue = strCOM1[4, 1];
            bSystem[400] = BaudrateToByte(strValue);
            // Built as parity, data bits, stop bits, the order DatabitToByte splits on, with at
            // least three parts needed. The rows read are 3, 1 and 2.
            strValue = strCOM1[3, 1] + "," + strCOM1[1, 1] + "," +strCOM1[2,1];
            bSystem[401] = DatabitToByte(strValue);
            int iPhoneGroup = 0;
            int iGroupOffset = 0;
            int i = 0;
            int j = 0;
            for (i = 0; i < iPhoneGroup_Max; i++)
            {
                for (j = 0; j < iPhoneBookLen; j++)
                {
                    strValue = strPhoneBook[i, j, 1];
                    iPhoneGroup = i/8;
                    iGroupOffset = i%8;
                    if (j == 0) // PhoneGroup name
                    {
                        // Uses the same 8-groups-per-4096-byte block and 20-byte slots as the
                        // decoder, with the name in UTF-16 and numbers in ASCII.
                        System.Text.Encoding.Unicode.GetBytes(strValue, 0, strValue.Length, bPhoneBook, iPhoneGroup * 4096 + (iGroupOffset * 17 + j) * 20);
                    }
                    else
                    {
                        System.Text.Encoding.ASCII.GetBytes(strValue, 0, strValue.Length, bPhoneBook, iPhoneGroup * 4096 + (iGroupOffset * 17 + j) * 20);
                    }
                }
            }
            //*********Alarm Msg***********
            int iChannelGroup_no = 0;
            int iGroupOffset_msg = 0;
            int iOffsets = 0;
            int bit_shift = 0;
            int iAlarmMsgLength = 108;
            for (i = 0; i < iAlarmChannel_Max; i++)
            {
                strValue = strAlarmMessage[i, 1, 1];
                iChannelGroup_no = i/16;
                iGroupOffset_msg = i%16;
                // The on and off texts take adjacent 108-byte slots per channel, as in
                // MAddr_To_PartsInfo.
                System.Text.Encoding.Unicode.GetBytes(strValue, 0, strValue.Length, bAlarmMessage, iChannelGroup_no * 4096 + iGroupOffset_msg * 2 * iAlarmMsgLength);
                strValue = strAlarmMessage[i, 2, 1];
                iChannelGroup_no = i/16;
                System.Text.Encoding.Unicode.GetBytes(strValue, 0, strValue.Length, bAlarmMessage, iChannelGroup_no * 4096 + (iGroupOffset_msg * 2 + 1) * iAlarmMsgLength);
                //********** Bit Setting ***********
                iGroupOffset_msg = i / 16; 
                bit_shift = 1 - ((i & 15) >> 3);
                iOffsets = i % 8 ;
                strValue = strAlarmMessage[i, 3, 1];
                // Any value other than exactly "Enable" leaves the bit at 0 from the earlier
                // clear.
                bSystem[(128 + iGroupOffset_msg) * 2 + bit_shift] |= (byte)((strValue == "Enable") ? (1<<iOffsets) : (0));


                strValue = strAlarmMessage[i, 4, 1];
                bSystem[(136 + iGroupOffset_msg) * 2 + bit_shift] |= (byte)((strValue == "Enable") ? (1 << iOffsets) : (0));

                //------------ SMS Alarm Group -------------------
                if (i == (iAlarmChannel_Max - 1))
                {
                    // uint.Parse throws on empty or non-numeric text. Only the low 16 bits are
                    // stored, split high byte first.
                    bSystem[418] = (byte)((uint.Parse(strAlarmMessage[i, 5, 1]) >> 8) & 0XFF);
                    bSystem[419] = (byte)((uint.Parse(strAlarmMessage[i, 5, 1])) & 0XFF);
                }
                else {
                    bSystem[(256 + i) * 2] = (byte)((uint.Parse(strAlarmMessage[i, 5, 1]) >> 8) & 0XFF);
                    bSystem[(256 + i) * 2 + 1] = (byte)((uint.Parse(strAlarmMessage[i, 5, 1])) & 0XFF);
                }


                int iStart = pGroupInAlarmMsg_row + 1;
                    for (j = 0; j < iPhoneGroup_Max; j++)
                    {
                        strValue = strAlarmMessage[i, j + iStart, 1];
                        iGroupOffset_msg = 1 - j/ 8;
                        iOffsets = j % 8;
                        // Only cells equal to "True" set a bit; the summary row is not written and
                        // is recomputed on decode.
                        bSystem[i * 2 + iGroupOffset_msg] |= (byte)((strValue == "True") ? (1 << iOffsets) : (0));
                    }
                }

            
        }
        /// <summary>
        /// Maps a baud rate text to its device code; any unrecognised text gives the 9600 code.
        /// </summary>
        private byte BaudrateToByte(string strBaud)
        {
            switch (strBaud)
            {
                case "2400":
                    return 0X4;
                case "4800":
                    return 0X5;
                case "9600":
                    return 0X6;
                case "19200":
                    return 0X7;
                case "38400":
                    return 0X8;
                case "57600":
                    return 0X9;
                case "115200":
                    return 0XA;
                default:
                    return 0X6;
            }
        }
        /// <summary>
        /// Inverse of BaudrateToByte; unknown codes read back as "9600".
        /// </summary>
        private string ByteToBaudrate(byte bBaud)
        {
            switch (bBaud)
            {
                case 0X4:
                    return "2400";
                case 0X5:
                    return "4800";
                case 0X6:
                    return "9600";
                case 0X7:
                    return "19200";
                case 0X8:
                    return "38400";
                case 0X9:
                    return "57600";
                case 0XA:
                    return "115200";
                default:
                    return "9600";
            }
        }
        /// <summary>
        /// Packs parity, data bits and stop bits into one byte. For example, "even,7,2" gives 0x2 |
        /// 0x8 | 0x40 = 0x4A. Unknown values default to 8 data bits, 2 stop bits and no parity, and
        /// fewer than three parts throws IndexOutOfRangeException.
        /// </summary>
        private byte DatabitToByte(string strData)
        {
            byte bData;
            string[] strSplit = strData.Split(',');
            //  bit 1,0   Data Bits
            if (strSplit[1] == "5")
            {
                bData = 0;
            }
            else if (strSplit[1] == "6")
            {
                bData = 0X1;
            }
            else if (strSplit[1] == "7")
            {
                bData = 0X2;
            }
            else if (strSplit[1] == "8")
            {
                bData = 0X3;
            }
            else
            {
                bData = 0x3;
            }

            //  bit 4,3  Stop Bits
            if (strSplit[2] == "1")
            {
                bData |= 0;
            }
            else if (strSplit[2] == "2")
            {
                bData |= 0X8;
            }
            else
            {
                bData |= 0x8;
            }

            //  bit 6,5  Parity

            if (strSplit[0] == "none")
            {
                bData |= 0x0;
            }
            else if (strSplit[0] == "odd")
            {
                bData |= 0X20;
            }
            else if (strSplit[0] == "even")
            {
                bData |= 0X40;
            }
            else
            {
                bData |= 0x0;
            }
            return bData;
        }
        /// <summary>
        /// Unpacks the byte into data bits, stop bits and parity, in that order. For example, 0x4A
        /// gives "7", "2", "even".
        /// </summary>
        private string[] ByteToDatabit(byte bData)
        {
            string[] strSplit = new string[3];
            byte b1 = (byte)(bData & 0X03);
            //  bit 1,0   Data Bits
            if (b1 == 0)
            {
                strSplit[0] = "5";
            }
            else if (b1 == 0X1)
            {
                strSplit[0] = "6";
            }
            else if (b1 == 0X2)
            {
                strSplit[0] = "7";
            }
            else if (b1 == 0X3)
            {
                strSplit[0] = "8";
            }
            else
            {
                strSplit[0] = "8";
            }

            //  bit 4,3  Stop Bits
            b1 = (byte)((bData >> 3) & 0X3);
            if (b1 == 0)
            {
                strSplit[1] = "1";
            }
            else if (b1 == 0X1)
            {
                strSplit[1] = "2";
            }
            else
            {
                strSplit[1] = "1";
            }

            //  bit 6,5  Parity
            b1 = (byte)((bData >> 5) & 0X3);
            if (b1 == 0)
            {
                strSplit[2] = "none";
            }
            else if (b1 == 0X1)
            {
                strSplit[2] = "odd";
            }
            else if (b1 == 0X2)
            {
                strSplit[2] = "even";
            }
            else
            {
                strSplit[2] = "none";
            }
            return strSplit;
        }
        /// <summary>
        /// Sets column 3 of system row 3, and of the row just above each channel's summary row, to
        /// "1".
        /// </summary>
        public void EnableAlarmMode() 
        {
            strSystem[3,3] = "1";
            for (int i = 0; i < iAlarmChannel_Max; i++ ) 
            {
                strAlarmMessage[i, pGroupInAlarmMsg_row - 1, 3] = "1";
            }
        }

        /// <summary>
        /// Reverses EnableAlarmMode on the same cells, writing "0".
        /// </summary>
        public void DisableAlarmMode()
        {
            strSystem[3, 3] = "0";
            for (int i = 0; i < iAlarmChannel_Max; i++)
            {
                strAlarmMessage[i, pGroupInAlarmMsg_row - 1, 3] = "0";
            }
        }

        /// <summary>
        /// Sets column 3 of system row 5 to "1"; no method here resets it.
        /// </summary>
        public void EnableRecieveSMSFilter() 
        {
            strSystem[5, 3] = "1";
        }
    }
}
