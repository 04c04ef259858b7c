using System;

namespace SMS_Utility
{
    /// <summary>
    /// One Modbus RTU request and its answer: the caller sets the address, function code and
    /// registers; clsModbus.SendCmd fills bdata, bcount and errcode (0 = the device answered).
    /// </summary>
    public class clsMData
    {
        public byte maddr;
        public byte fcode;
        public UInt16 staddr;
        public UInt16 adrrlen;
        public UInt16 bcount;
        public UInt16 wdata;
        public byte[] bdata = new byte[256];
        public int errcode;
    }
}
