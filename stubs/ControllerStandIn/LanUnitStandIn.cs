// Stand-in for the LAN unit and the lighting controllers behind it, for tests and trying the
// library without devices. TCP framing (described at the top of the library's TcpCommunication):
// request [command:1][length:4, big-endian][body], reply [status:1][length:4, big-endian][body].
// 0x01 relays [controllerNo][10-byte frame] to that controller, or to every controller for
// controllerNo 0 (status 0x01 when none answers), 0x02 answers the unit's version info, 0x03 the
// trend data; any other command gets 0xFF.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace ControllerStandIn
{
    /// <summary>
    /// A LAN unit on a local address (127.0.0.1 unless given) with the controllers given at start.
    /// It records each controller's power (rated power at the current dimmer) per ten-minute slot
    /// from its start on, and sends that as trend data.
    /// </summary>
    public sealed class LanUnitStandIn : IDisposable
    {
        private const byte RELAY = 0x01;
        private const byte VERSION = 0x02;
        private const byte TREND = 0x03;
        private const int SLOTS_PER_DAY = 144;
        private const int MAX_BODY = 1 << 16;

        private static readonly byte[] FirmwareVersion = Encoding.ASCII.GetBytes("1.00");
        private static readonly byte[] HardwareVersion = Encoding.ASCII.GetBytes("A");
        private static readonly byte[] SerialNumber = Encoding.ASCII.GetBytes("STANDIN0001");

        private readonly TcpListener listener;
        private readonly SortedDictionary<byte, Controller> controllers = new SortedDictionary<byte, Controller>();
        private readonly List<TcpClient> clients = new List<TcpClient>();
        private readonly object sync = new object();
        private readonly DateTime startSlot;
        private readonly Dictionary<(byte, int, DateTime), ushort> trend = new Dictionary<(byte, int, DateTime), ushort>();
        private DateTime lastSlot;

        private LanUnitStandIn(IPAddress address, int port, byte[] controllerNos)
        {
            foreach (byte no in controllerNos)
            {
                this.controllers[no] = new Controller(no);
            }
            this.startSlot = Slot(DateTime.Now);
            this.lastSlot = this.startSlot;
            this.Record();
            this.listener = new TcpListener(address, port);
            this.listener.Start();
            new Thread(this.Accept) { IsBackground = true, Name = "LanUnitStandIn" }.Start();
        }

        /// <summary>The controller with that number, or null when the unit has none.</summary>
        public Controller this[byte controllerNo]
        {
            get
            {
                Controller controller;
                return this.controllers.TryGetValue(controllerNo, out controller) ? controller : null;
            }
        }

        /// <summary>Listens on 127.0.0.1:port with the given controller numbers (1..10).</summary>
        public static LanUnitStandIn Start(int port, params byte[] controllerNos)
        {
            return Start(IPAddress.Loopback, port, controllerNos);
        }

        /// <summary>Listens on address:port, an address of this machine.</summary>
        public static LanUnitStandIn Start(IPAddress address, int port, params byte[] controllerNos)
        {
            return new LanUnitStandIn(address, port, controllerNos ?? new byte[0]);
        }

        public void Dispose()
        {
            this.listener.Stop();
            lock (this.clients)
            {
                foreach (TcpClient client in this.clients)
                {
                    client.Dispose();
                }
                this.clients.Clear();
            }
        }

        private void Accept()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = this.listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                lock (this.clients)
                {
                    this.clients.Add(client);
                }
                new Thread(() => this.Serve(client)) { IsBackground = true, Name = "LanUnitStandIn client" }.Start();
            }
        }

        /// <summary>Answers requests on one connection, one after another, until it closes.</summary>
        private void Serve(TcpClient client)
        {
            try
            {
                NetworkStream stream = client.GetStream();
                byte[] head = new byte[5];
                while (ReadFully(stream, head))
                {
                    int length = (head[1] << 24) | (head[2] << 16) | (head[3] << 8) | head[4];
                    if (length < 0 || length > MAX_BODY)
                    {
                        break;
                    }
                    byte[] body = new byte[length];
                    if (!ReadFully(stream, body))
                    {
                        break;
                    }
                    byte status;
                    byte[] reply = this.Answer(head[0], body, out status);
                    byte[] message = new byte[5 + reply.Length];
                    message[0] = status;
                    message[1] = (byte)(reply.Length >> 24);
                    message[2] = (byte)(reply.Length >> 16);
                    message[3] = (byte)(reply.Length >> 8);
                    message[4] = (byte)reply.Length;
                    reply.CopyTo(message, 5);
                    stream.Write(message, 0, message.Length);
                }
            }
            catch (Exception)
            {
                // A dropped connection or a stopped unit ends this connection only.
            }
            finally
            {
                lock (this.clients)
                {
                    this.clients.Remove(client);
                }
                client.Dispose();
            }
        }

        private byte[] Answer(byte command, byte[] body, out byte status)
        {
            status = 0x00;
            switch (command)
            {
                case RELAY:
                    byte[] reply = body.Length == 1 + Frame.Length ? this.Relay(body[0], body.Skip(1).ToArray()) : null;
                    if (reply == null)
                    {
                        status = 0x01;
                        return new byte[0];
                    }
                    return reply;
                case VERSION:
                    return new[] { (byte)FirmwareVersion.Length }.Concat(FirmwareVersion)
                        .Concat(new[] { (byte)HardwareVersion.Length }).Concat(HardwareVersion)
                        .Concat(new[] { (byte)SerialNumber.Length }).Concat(SerialNumber).ToArray();
                case TREND:
                    if (body.Length != 4)
                    {
                        status = 0xFF;
                        return new byte[0];
                    }
                    return this.TrendData(body[0], body[1], body[2], body[3]);
                default:
                    status = 0xFF;
                    return new byte[0];
            }
        }

        /// <summary>
        /// Hands the frame to the controller. Controller 0 means every controller of the unit, and
        /// a group-addressed set or order reaches every controller too (each acts on it only when
        /// in that group); the answer is the addressed controller's, or for controller 0 the first
        /// that answers.
        /// </summary>
        private byte[] Relay(byte controllerNo, byte[] frame)
        {
            lock (this.sync)
            {
                this.Record();
                Controller target = this[controllerNo];
                byte[] reply = target == null ? null : target.Handle(frame);
                if (controllerNo == 0 || (reply != null && Controller.IsGroupAddressed(Frame.Decode(frame))))
                {
                    foreach (Controller other in this.controllers.Values.Where(c => c != target))
                    {
                        byte[] otherReply = other.Handle(frame);
                        reply = reply ?? otherReply;
                    }
                }
                this.Record();
                return reply;
            }
        }

        /// <summary>
        /// Brings the power record up to now: the slots since the last record keep the power that
        /// held then, the current slot takes the power now.
        /// </summary>
        private void Record()
        {
            DateTime slot = Slot(DateTime.Now);
            foreach (KeyValuePair<byte, Controller> pair in this.controllers)
            {
                for (int circuit = 1; circuit <= 2; circuit++)
                {
                    ushort last;
                    if (this.trend.TryGetValue((pair.Key, circuit, this.lastSlot), out last))
                    {
                        for (DateTime t = this.lastSlot.AddMinutes(10); t < slot; t = t.AddMinutes(10))
                        {
                            this.trend[(pair.Key, circuit, t)] = last;
                        }
                    }
                    this.trend[(pair.Key, circuit, slot)] = pair.Value.PowerOf(circuit);
                }
            }
            this.lastSlot = slot;
        }

        /// <summary>
        /// Trend bytes as TrendData.CreateTrendDataList reads them: header [days][year-2000][month][day]
        /// of the first day; per day [circuit blocks][year-2000][month][day]; per controller and
        /// circuit [controller &lt;&lt; 4 | circuit][year-2000][month][day] and 144 big-endian
        /// ten-minute values, 0xFFFF where none was recorded. fromMonth 255 asks for every day held.
        /// </summary>
        private byte[] TrendData(byte fromMonth, byte fromDay, byte toMonth, byte toDay)
        {
            lock (this.sync)
            {
                this.Record();
                List<DateTime> days = new List<DateTime>();
                for (DateTime day = this.startSlot.Date; day <= this.lastSlot.Date; day = day.AddDays(1))
                {
                    int key = (day.Month * 100) + day.Day;
                    int from = (fromMonth * 100) + fromDay;
                    int to = (toMonth * 100) + toDay;
                    if (fromMonth == 255 || (from <= to ? key >= from && key <= to : key >= from || key <= to))
                    {
                        days.Add(day);
                    }
                }
                DateTime first = days.Count > 0 ? days[0] : this.lastSlot.Date;
                List<byte> bytes = new List<byte> { (byte)days.Count };
                bytes.AddRange(DateBytes(first));
                foreach (DateTime day in days)
                {
                    bytes.Add((byte)(this.controllers.Count * 2));
                    bytes.AddRange(DateBytes(day));
                    foreach (byte no in this.controllers.Keys)
                    {
                        for (int circuit = 1; circuit <= 2; circuit++)
                        {
                            bytes.Add((byte)((no << 4) | circuit));
                            bytes.AddRange(DateBytes(day));
                            for (int i = 0; i < SLOTS_PER_DAY; i++)
                            {
                                ushort value;
                                if (!this.trend.TryGetValue((no, circuit, day.AddMinutes(i * 10)), out value))
                                {
                                    value = ushort.MaxValue;
                                }
                                bytes.Add((byte)(value >> 8));
                                bytes.Add((byte)value);
                            }
                        }
                    }
                }
                return bytes.ToArray();
            }
        }

        private static byte[] DateBytes(DateTime day)
        {
            return new[] { (byte)(day.Year - 2000), (byte)day.Month, (byte)day.Day };
        }

        private static DateTime Slot(DateTime time)
        {
            return new DateTime(time.Year, time.Month, time.Day, time.Hour, time.Minute / 10 * 10, 0);
        }

        private static bool ReadFully(Stream stream, byte[] buffer)
        {
            int read = 0;
            while (read < buffer.Length)
            {
                int n = stream.Read(buffer, read, buffer.Length - read);
                if (n == 0)
                {
                    return false;
                }
                read += n;
            }
            return true;
        }
    }
}
