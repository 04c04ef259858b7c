// Stand-in for the SMS-alarm device (not the real device): a Modbus RTU slave on unit 1 at the far
// end of a pseudo-terminal. It keeps holding registers, input registers and coils in memory,
// returns what it holds and keeps what is written; it sends no SMS, dials nothing, plays no voice.
// Events (store 209, reboot 210, recover 211, voice 212, channel coils 0-127) go to the log
// registers (input register 30 = count, holding registers 35000 + 32 * r) and to stdout.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Text;
using System.Threading;

class DeviceStandIn
{
    static ushort[] holding = new ushort[65536];
    static ushort[] input = new ushort[65536];
    static bool[] coils = new bool[65536];
    static bool[] discrete = new bool[65536];
    const int LogMax = 156;

    static int Main(string[] args)
    {
        string port = null;
        int type = 5, csq = 20, pin = 0, pinLeft = 3, pukLeft = 10;
        bool sd = false;
        string[] version = { "1", "2", "0" };
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--port": port = args[++i]; break;
                case "--type": type = int.Parse(args[++i]); break;
                case "--version": version = args[++i].Split('.'); break;
                case "--sd": sd = true; break;
                case "--pin": pin = int.Parse(args[++i]); break;
                case "--pin-left": pinLeft = int.Parse(args[++i]); break;
                case "--puk-left": pukLeft = int.Parse(args[++i]); break;
                case "--csq": csq = int.Parse(args[++i]); break;
                default: Console.Error.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        if (port == null)
        {
            Console.Error.WriteLine("usage: DeviceStandIn.exe --port PATH [--type 4|5] [--version a.b.c] [--sd] [--pin CODE] [--pin-left N] [--puk-left N] [--csq N]");
            return 2;
        }
        discrete[3] = true;
        input[19] = (ushort)((int.Parse(version[0]) << 8) | int.Parse(version[1]));
        input[20] = (ushort)(int.Parse(version[2]) << 8);
        input[24] = (ushort)(type == 4 ? 0x18 : 0x19);
        input[25] = (ushort)pin;
        input[26] = (ushort)pinLeft;
        input[27] = (ushort)pukLeft;
        input[28] = (ushort)csq;
        input[29] = (ushort)(sd ? 1 : 0);
        RestoreDefaults();

        FileStream line = new FileStream(port, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
        BlockingCollection<byte> received = new BlockingCollection<byte>();
        Thread reader = new Thread(() =>
        {
            byte[] buf = new byte[512];
            int n;
            while ((n = line.Read(buf, 0, buf.Length)) > 0)
            {
                for (int i = 0; i < n; i++) received.Add(buf[i]);
            }
            received.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();
        Console.WriteLine("device stand-in on " + port + ", type " + type + ", firmware " + string.Join(".", version));

        MemoryStream frame = new MemoryStream();
        while (!received.IsCompleted)
        {
            byte b;
            // A silence of 20 ms ends a frame, as the RTU gap does on a real line.
            if (received.TryTake(out b, frame.Length == 0 ? 1000 : 20))
            {
                frame.WriteByte(b);
                continue;
            }
            if (frame.Length == 0) continue;
            byte[] reply = Answer(frame.ToArray());
            frame.SetLength(0);
            if (reply != null)
            {
                line.Write(reply, 0, reply.Length);
                line.Flush();
            }
        }
        return 0;
    }

    static void RestoreDefaults()
    {
        Array.Clear(holding, 0, 35000);
        holding[199] = 1;                   // module address
        holding[200] = 0x0A03;              // 115200, 8N1
        holding[180] = holding[181] = 0x3030; // PIN "0000"
        holding[254] = 1;                   // receive SMS filter on
    }

    static ushort Crc(byte[] buf, int len)
    {
        ushort crc = 0xFFFF;
        for (int i = 0; i < len; i++)
        {
            crc ^= buf[i];
            for (int j = 0; j < 8; j++) crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
        }
        return crc;
    }

    static byte[] Answer(byte[] req)
    {
        // Requests to unit 0 are dropped here. A Modbus slave that follows the standard carries
        // out a broadcast write to unit 0 without replying; this stub neither replies nor acts.
        if (req.Length < 4 || req[0] != 1) return null;
        ushort crc = Crc(req, req.Length - 2);
        if (req[req.Length - 2] != (byte)crc || req[req.Length - 1] != (byte)(crc >> 8)) return null;
        byte fc = req[1];
        int start = (req[2] << 8) | req[3];
        int count = (req[4] << 8) | req[5];
        MemoryStream reply = new MemoryStream();
        reply.WriteByte(1);
        reply.WriteByte(fc);
        if ((fc == 1 || fc == 2) && count >= 1 && count <= 2000 && start + count <= 65536)
        {
            bool[] bits = fc == 1 ? coils : discrete;
            byte[] data = new byte[(count + 7) / 8];
            for (int i = 0; i < count; i++) if (bits[start + i]) data[i / 8] |= (byte)(1 << (i % 8));
            reply.WriteByte((byte)data.Length);
            reply.Write(data, 0, data.Length);
        }
        else if ((fc == 3 || fc == 4) && count >= 1 && count <= 125 && start + count <= 65536)
        {
            ushort[] regs = fc == 3 ? holding : input;
            reply.WriteByte((byte)(count * 2));
            for (int i = 0; i < count; i++)
            {
                reply.WriteByte((byte)(regs[start + i] >> 8));
                reply.WriteByte((byte)regs[start + i]);
            }
        }
        else if (fc == 5 && (count == 0xFF00 || count == 0))
        {
            coils[start] = count == 0xFF00;
            CoilEvent(start, coils[start]);
            reply.Write(req, 2, 4);
        }
        else if (fc == 16 && count >= 1 && count <= 123 && start + count <= 65536 && req.Length == 9 + count * 2)
        {
            for (int i = 0; i < count; i++) holding[start + i] = (ushort)((req[7 + i * 2] << 8) | req[8 + i * 2]);
            reply.Write(req, 2, 4);
        }
        else
        {
            reply.SetLength(1);
            reply.WriteByte((byte)(fc | 0x80));
            // Every refused request of a supported function gets exception code 3. The Modbus
            // standard reports a range past 65535 as code 2, illegal data address, instead.
            reply.WriteByte((byte)(fc == 1 || fc == 2 || fc == 3 || fc == 4 || fc == 5 || fc == 16 ? 3 : 1));
        }
        byte[] answer = reply.ToArray();
        crc = Crc(answer, answer.Length);
        Array.Resize(ref answer, answer.Length + 2);
        answer[answer.Length - 2] = (byte)crc;
        answer[answer.Length - 1] = (byte)(crc >> 8);
        return answer;
    }

    static void CoilEvent(int coil, bool on)
    {
        if (coil < 128)
        {
            Log("Channel" + coil.ToString("000") + (on ? " ON" : " OFF"));
        }
        else if (!on)
        {
            return;
        }
        else if (coil == 209)
        {
            Log("Parameters stored");
        }
        else if (coil == 210)
        {
            Log("Reboot");
        }
        else if (coil == 211)
        {
            RestoreDefaults();
            Log("Recover default");
        }
        else if (coil == 212)
        {
            int length = holding[39999];
            byte[] voice = new byte[length];
            for (int i = 0; i < length; i++) voice[i] = (byte)(holding[40000 + i / 2] >> (i % 2 == 0 ? 8 : 0));
            Log("Voice file stored: channel " + holding[39998] + ", " + length + " bytes, sum " + Sum(voice));
        }
    }

    static int Sum(byte[] data)
    {
        int sum = 0;
        foreach (byte b in data) sum += b;
        return sum;
    }

    static void Log(string text)
    {
        Console.WriteLine(text);
        Console.Out.Flush();
        if (input[30] == LogMax)
        {
            Array.Copy(holding, 35032, holding, 35000, 32 * (LogMax - 1));
            input[30]--;
        }
        byte[] record = new byte[64];
        Encoding.ASCII.GetBytes(text, 0, Math.Min(text.Length, 64), record, 0);
        for (int i = 0; i < 32; i++) holding[35000 + 32 * input[30] + i] = (ushort)((record[i * 2] << 8) | record[i * 2 + 1]);
        input[30]++;
    }
}
