/*
 * Builds Modbus RTU request frames from a clsMData and writes them to the shared port
 * frmMain.COMPort. It then reads the reply back into that same clsMData, setting the data and an
 * error code. SendCmd is the only path to the wire: the Mdev_ helpers and WriteCoil only fill in a
 * function code, start address and count or value, then test errcode. Helpers that take no address
 * argument use the stored MAddr, which Update_MAddr replaces. SendCmd blocks while it reads, so a
 * silent device holds the caller until the port's read timeout, if one is set, ends the wait.
 */
using System;

namespace SMS_Utility
{
    /// <summary>
    /// Modbus RTU master over frmMain.COMPort: function codes 2, 3, 4 (read), 5 (write coil) and
    /// 16 (write registers), framed with CRC-16/Modbus.
    /// </summary>
    public class clsModbus
    {
        /// <summary>
        /// These negative errcode values are set by SendCmd. Zero means the reply passed the CRC
        /// check and matched both the address and the function code.
        /// </summary>
        public const int ERR_PORT = -1;
        public const int ERR_TIMEOUT = -2;
        public const int ERR_CRC = -3;
        public const int ERR_EXCEPTION = -4;

        private byte MAddr;

        public clsModbus(byte bAddr)
        {
            MAddr = bAddr;
        }

        public void Update_MAddr(byte bAddr)
        {
            MAddr = bAddr;
        }

        /// <summary>
        /// This is CRC-16/Modbus: it starts at 0xFFFF, uses the reflected polynomial 0xA001 and
        /// processes each byte low bit first. Over the ASCII bytes "123456789" it gives 0x4B37. The
        /// result goes on the wire low byte first.
        /// </summary>
        public static UInt16 CRC16(byte[] buf, int len)
        {
            UInt16 crc = 0xFFFF;
            for (int i = 0; i < len; i++)
            {
                crc ^= buf[i];
                for (int j = 0; j < 8; j++)
                {
                    crc = (UInt16)(((crc & 1) != 0) ? ((crc >> 1) ^ 0xA001) : (crc >> 1));
                }
            }
            return crc;
        }

        public void SendCmd(ref clsMData MData)
        {
            byte[] frame = new byte[262];
            int len = 0;
            frame[len++] = MData.maddr;
            frame[len++] = MData.fcode;
            frame[len++] = (byte)(MData.staddr >> 8);
            frame[len++] = (byte)MData.staddr;
            // Function 5 carries the coil value (0xFF00 on, 0x0000 off) where the other functions
            // carry a register or bit count.
            if (MData.fcode == 5)
            {
                frame[len++] = (byte)(MData.wdata >> 8);
                frame[len++] = (byte)MData.wdata;
            }
            else
            {
                frame[len++] = (byte)(MData.adrrlen >> 8);
                frame[len++] = (byte)MData.adrrlen;
            }
            // For function 16, the byte count (only bcount's low byte) and bcount bytes of bdata
            // follow. The caller must already have placed the register values in bdata, high byte
            // first.
            if (MData.fcode == 16)
            {
                frame[len++] = (byte)MData.bcount;
                Array.Copy(MData.bdata, 0, frame, len, MData.bcount);
                len += MData.bcount;
            }
            UInt16 crc = CRC16(frame, len);
            frame[len++] = (byte)crc;
            frame[len++] = (byte)(crc >> 8);

            try
            {
                if (!frmMain.COMPort.IsOpen)
                {
                    MData.errcode = ERR_PORT;
                    return;
                }
                // Without this, bytes left over from an earlier timed-out reply would be read as
                // the start of this one.
                frmMain.COMPort.DiscardInBuffer();
                frmMain.COMPort.Write(frame, 0, len);

                byte[] reply = new byte[262];
                // The first two bytes fix the reply length. An exception reply (high bit set, such
                // as 0x83) is 5 bytes and a write echo for function 5 or 16 is 8. A read reply is
                // its byte count plus 5, so a count of 2 gives 7.
                int got = 2;
                int rlen;
                ReadBytes(reply, 0, got);
                if ((reply[1] & 0x80) != 0)
                {
                    rlen = 5;
                }
                else if (reply[1] == 5 || reply[1] == 16)
                {
                    rlen = 8;
                }
                else
                {
                    // got becomes 3 after this read, so the rest of the reply is read from offset
                    // 3.
                    ReadBytes(reply, got++, 1);
                    rlen = reply[2] + 5;
                }
                ReadBytes(reply, got, rlen - got);
                // The CRC covers every byte except the last two, and its low byte comes first.
                crc = CRC16(reply, rlen - 2);
                if (reply[rlen - 2] != (byte)crc || reply[rlen - 1] != (byte)(crc >> 8))
                {
                    MData.errcode = ERR_CRC;
                }
                else if (reply[0] != MData.maddr || reply[1] != MData.fcode)
                {
                    MData.errcode = ERR_EXCEPTION;
                }
                else
                {
                    // Only read replies carry data. A read of 3 registers sets bcount to 6 and
                    // fills bdata[0..5].
                    if (MData.fcode != 5 && MData.fcode != 16)
                    {
                        MData.bcount = reply[2];
                        Array.Copy(reply, 3, MData.bdata, 0, MData.bcount);
                    }
                    MData.errcode = 0;
                }
            }
            catch (TimeoutException)
            {
                MData.errcode = ERR_TIMEOUT;
            }
            catch (Exception)
            {
                MData.errcode = ERR_PORT;
            }
        }

        /// <summary>
        /// SerialPort.Read may return fewer bytes than asked for, so this loops until count bytes
        /// have arrived or Read throws.
        /// </summary>
        private void ReadBytes(byte[] buf, int offset, int count)
        {
            while (count > 0)
            {
                int n = frmMain.COMPort.Read(buf, offset, count);
                offset += n;
                count -= n;
            }
        }

        /// <summary>
        /// Function 4 reads input registers. The caller gets MData even on failure, and its bdata
        /// is then still all zero.
        /// </summary>
        public bool Mdev_ReadAI(byte bAddr, UInt16 start, UInt16 count, out clsMData MData)
        {
            MData = new clsMData();
            MData.maddr = bAddr;
            MData.fcode = 4;
            MData.staddr = start;
            MData.adrrlen = count;
            SendCmd(ref MData);
            return MData.errcode == 0;
        }

        /// <summary>
        /// Reads holding register 199 from the stored address. bAddr is its low byte, which is 0
        /// when the read fails.
        /// </summary>
        public bool Mdev_FindMAddr(out byte bAddr)
        {
            clsMData MData = new clsMData();
            MData.maddr = MAddr;
            MData.fcode = 3;
            MData.staddr = 199;
            MData.adrrlen = 1;
            SendCmd(ref MData);
            bAddr = MData.bdata[1];
            return MData.errcode == 0;
        }

        /// <summary>
        /// Sets one coil on (0xFF00) with function 5 at the stored address. Success means the
        /// device echoed the request back.
        /// </summary>
        private bool WriteCoil(UInt16 coil)
        {
            clsMData MData = new clsMData();
            MData.maddr = MAddr;
            MData.fcode = 5;
            MData.staddr = coil;
            MData.wdata = 0xFF00;
            SendCmd(ref MData);
            return MData.errcode == 0;
        }

        public bool Mdev_ResetDevice()
        {
            return WriteCoil(210);
        }

        public bool Mdev_RecoverDefault()
        {
            return WriteCoil(211);
        }

        public bool Mdev_GetPINStatus(out int iCode, out int iPINLeft, out int iPUKLeft)
        {
            clsMData MData;
            // Reads three big-endian input registers from 25. When the read fails, iCode is -1 and
            // both counts read as 0 from the zeroed bdata.
            bool flag = Mdev_ReadAI(MAddr, 25, 3, out MData);
            iCode = flag ? (MData.bdata[0] << 8) + MData.bdata[1] : -1;
            iPINLeft = (MData.bdata[2] << 8) + MData.bdata[3];
            iPUKLeft = (MData.bdata[4] << 8) + MData.bdata[5];
            return flag;
        }

        public bool Mdev_GetFirmwareVer(out string strVer)
        {
            clsMData MData;
            // Registers 19 and 20 give four bytes, and the version uses the first three, so bytes
            // 1, 2, 0 give "1.2.0".
            bool flag = Mdev_ReadAI(MAddr, 19, 2, out MData);
            strVer = flag ? MData.bdata[0] + "." + MData.bdata[1] + "." + MData.bdata[2] : "";
            return flag;
        }
    }
}
