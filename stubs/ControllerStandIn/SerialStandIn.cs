// Stand-in for a lighting controller on the serial (infrared) line, for tests and trying the
// library without devices. socat makes a pseudo-terminal pair; the controller listens on end B
// and the library opens end A as its serial port.
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Threading;

namespace ControllerStandIn
{
    /// <summary>
    /// One <see cref="ControllerStandIn.Controller"/> at the far end of a socat pseudo-terminal pair.
    /// </summary>
    public sealed class SerialStandIn : IDisposable
    {
        private readonly string folder;
        private readonly Process socat;
        private readonly SerialPort port;
        private readonly Thread reader;
        private volatile bool isStopping;

        private SerialStandIn(string folder, Process socat, SerialPort port)
        {
            this.folder = folder;
            this.socat = socat;
            this.port = port;
            this.PortName = Path.Combine(folder, "A");
            this.Controller = new Controller();
            this.reader = new Thread(this.Serve) { IsBackground = true, Name = "SerialStandIn" };
            this.reader.Start();
        }

        /// <summary>Path of end A: the port name to give the library.</summary>
        public string PortName { get; }

        public Controller Controller { get; }

        /// <summary>Starts socat in a fresh temporary folder and serves one controller on end B.</summary>
        public static SerialStandIn Start()
        {
            string folder = Directory.CreateTempSubdirectory("controller-standin-").FullName;
            string endA = Path.Combine(folder, "A");
            string endB = Path.Combine(folder, "B");
            ProcessStartInfo info = new ProcessStartInfo("socat")
            {
                UseShellExecute = false,
                RedirectStandardError = true,
            };
            info.ArgumentList.Add("pty,raw,echo=0,link=" + endA);
            info.ArgumentList.Add("pty,raw,echo=0,link=" + endB);
            Process socat = Process.Start(info);
            socat.ErrorDataReceived += (sender, e) => { };
            socat.BeginErrorReadLine();
            try
            {
                Stopwatch watch = Stopwatch.StartNew();
                while (!(File.Exists(endA) && File.Exists(endB)))
                {
                    if (socat.HasExited || watch.ElapsedMilliseconds > 5000)
                    {
                        throw new IOException("socat did not make the pseudo-terminal pair in " + folder);
                    }
                    Thread.Sleep(20);
                }
                // 9600 8N1, the plainest line settings.
                SerialPort port = new SerialPort(endB, 9600, Parity.None, 8, StopBits.One) { ReadTimeout = 200 };
                port.Open();
                return new SerialStandIn(folder, socat, port);
            }
            catch
            {
                Stop(socat);
                Directory.Delete(folder, true);
                throw;
            }
        }

        public void Dispose()
        {
            this.isStopping = true;
            this.reader.Join(2000);
            this.port.Dispose();
            Stop(this.socat);
            try
            {
                Directory.Delete(this.folder, true);
            }
            catch (IOException)
            {
            }
        }

        /// <summary>
        /// Reads the byte stream, keeps it aligned on the frame header and answers each complete
        /// frame. A frame the controller does not answer is dropped.
        /// </summary>
        private void Serve()
        {
            byte[] buffer = new byte[256];
            int count = 0;
            while (!this.isStopping)
            {
                try
                {
                    count += this.port.Read(buffer, count, buffer.Length - count);
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch (Exception) when (this.isStopping)
                {
                    return;
                }
                while (count > 0)
                {
                    int start = Array.IndexOf(buffer, (byte)0x23, 0, count);
                    if (start < 0)
                    {
                        count = 0;
                        break;
                    }
                    if (start > 0)
                    {
                        Array.Copy(buffer, start, buffer, 0, count - start);
                        count -= start;
                    }
                    if (count < Frame.Length)
                    {
                        break;
                    }
                    byte[] frame = new byte[Frame.Length];
                    Array.Copy(buffer, frame, Frame.Length);
                    byte[] reply = this.Controller.Handle(frame);
                    // A wrong header drops one byte to find the next header; anything else a frame.
                    int used = reply == null && !HasHeader(frame) ? 1 : Frame.Length;
                    Array.Copy(buffer, used, buffer, 0, count - used);
                    count -= used;
                    if (reply != null)
                    {
                        this.port.Write(reply, 0, reply.Length);
                    }
                }
            }
        }

        private static bool HasHeader(byte[] frame)
        {
            return frame[0] == 0x23 && frame[1] == 0xCB && frame[2] == 0x14 && frame[3] == 0x52;
        }

        private static void Stop(Process process)
        {
            try
            {
                if (!process.HasExited)
                {
                    process.Kill();
                    process.WaitForExit(2000);
                }
            }
            catch (InvalidOperationException)
            {
            }
            process.Dispose();
        }
    }
}
