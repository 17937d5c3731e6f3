/*
 * Finds a device on the serial ports and talks to it with a text command protocol: each command
 * goes out as "$", the command and a carriage return, and a reply runs from a '*' or '?' marker to
 * the next carriage return. The search walks every port name and, on each, a fixed list of baud
 * rates, probing with HP, VE 1 and then HI or II through SendCommandComPort. Each probe stores its
 * own SerialPort in CurrentComPort, and every command method acts on whichever port is stored
 * there. SearchAndStartConnection then reopens the found port at the found rate through
 * ComPortEnable and opens the log writer, and CloseCurrentComPort closes both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.IO;
using System.Text;

namespace HeliosControlApplication
{
    public class ComPortClassFunctions
    {
        /// <summary>
        /// Used by every send method. OpenComPortAndConnections replaces this object with each
        /// probe port, so after probing at least one port it refers to the last probe port, which
        /// has been closed.
        /// </summary>
        public SerialPort CurrentComPort = new SerialPort();
        /// <summary>
        /// Filled by SearchAndStartConnection through General.CreateFilesAndBackup;
        /// CloseCurrentComPort closes it when it is not null.
        /// </summary>
        public StreamWriter ComunicationLogFile = null;

        /// <summary>
        /// An empty array here makes the device search return an empty list.
        /// </summary>
        public static string[] PresentComPortNames()
        {
            return System.IO.Ports.SerialPort.GetPortNames();
        }

        public bool IsOpen()
        {
            return CurrentComPort.IsOpen;
        }

        public void CloseCurrentComPort()
        {
            if (IsOpen())
            {
                CurrentComPort.Close();
            }
            if (ComunicationLogFile != null)
            {
                ComunicationLogFile.Close();
            }
        }

        /// <summary>
        /// Any open port is closed first, so the port is reopened with the new name and rate even
        /// if it was already open; with EnableOpen false it only closes. Any exception from setting
        /// a property or from Open, such as a port held elsewhere, returns false, and a message is
        /// shown only when EnableErrorMessage is true.
        /// </summary>
        public bool ComPortEnable(string name, int baud, bool EnableOpen, bool EnableErrorMessage)
        {
            try
            {
                if (IsOpen())
                {
                    CurrentComPort.Close();
                }
                if (EnableOpen)
                {
                    CurrentComPort.PortName = name;
                    CurrentComPort.BaudRate = baud;
                    // The 8N1 framing matches the probe ports, but the 3 s timeouts set below are
                    // longer than the probe's 1 s.
                    CurrentComPort.DataBits = 8;
                    CurrentComPort.Parity = Parity.None;
                    CurrentComPort.StopBits = StopBits.One;
                    // таймайут чтения - 3 секунды
                    CurrentComPort.ReadTimeout = 3000;
                    // таймайут записи - 3 секунды
                    CurrentComPort.WriteTimeout = 3000;
                    // The wait cursor is shown before Open, which can block.
                    System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                    CurrentComPort.Open();
                }
                else
                {
                    CurrentComPort.Close();
                }
            }
            catch
            {
                if (EnableErrorMessage)
                {
                    General.WindowMessFomAppl(name + " port busy!", name);
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// One found device: the port and baud rate that answered, plus the identity values parsed
        /// from the VE 1 and identity replies.
        /// </summary>
        public struct DeviceDef
        {
            public string PortName;
            public int BaudRate;
            public string DevName;
            public UInt32 SerialN;
            public double FirmwareVer;
        }

        /// <summary>
        /// Ports are probed in the order GetPortNames returns them, and the loop stops at the first
        /// port that answers, so the list holds at most one device.
        /// </summary>
        public List<DeviceDef> SearchDevicesInComPortsProcedure()
        {
            string[] ComNames = PresentComPortNames();
            List<DeviceDef> devices = new List<DeviceDef>();
            for (int i = 0; i < ComNames.Length; i++)
            {
                DeviceDef device = new DeviceDef();
                int baudRate;
                // The out arguments write straight into the struct's fields; a baud rate of 0 is
                // the only failure signal.
                OpenComPortAndConnections(ComNames[i], out baudRate, out device.DevName, out device.SerialN, out device.FirmwareVer);
                if (baudRate != 0)
                {
                    device.BaudRate = baudRate;
                    device.PortName = ComNames[i];
                    devices.Add(device);
                    break;
                }
            }
            return devices;
        }

        /// <summary>
        /// DP is filled from the first found device, and its port is opened at the probed rate with
        /// no error popup; the log file is created only when that open succeeds.
        /// </summary>
        public bool SearchAndStartConnection(out General.DeviceProperties DP)
        {
            // DP is an out struct, so every field is set before any return; FirstRangeIndex and
            // SupporProMode keep these defaults here.
            DP.Name = "";
            DP.SerialNumber = 0;
            DP.FWver = 0;
            DP.FirstRangeIndex = 0;
            DP.SupporProMode = false;
            // The search and the reopen go through LocalDefines.ComPortClass, while the log writer
            // is stored in this instance's field.
            List<DeviceDef> devices = LocalDefines.ComPortClass.SearchDevicesInComPortsProcedure();
            if (devices.Count == 0)
            {
                General.WindowMessFomAppl("Cannot find device", "Search");
                return false;
            }
            DP.Name = devices[0].DevName;
            DP.SerialNumber = devices[0].SerialN;
            DP.FWver = devices[0].FirmwareVer;
            if (LocalDefines.ComPortClass.ComPortEnable(devices[0].PortName, devices[0].BaudRate, true, false))
            {
                // The log name comes from "RS232-" plus the port name, so COM3 gives RS232-COM3;
                // the serial number is read from LocalDefines.DeviceProp, not from DP.
                General.CreateFilesAndBackup("RS232-" + Path.GetFileName(devices[0].PortName), LocalDefines.DeviceProp.SerialNumber.ToString(), "log", General.FileStoreFolder.Special, out ComunicationLogFile, 10);
                return true;
            }
            return false;
        }

        /// <summary>
        /// The rates in nBaudRates are tried from fastest to slowest, and the first rate at which
        /// HP, VE 1 and the identity command all succeed fills the outputs and returns. An HP
        /// failure, a failed identity command or any exception moves on to the next rate. A VE 1
        /// failure or an unsupported mode ends this port's search with BaudR still 0.
        /// </summary>
        public void OpenComPortAndConnections(string ComPortName, out int BaudR, out string name, out UInt32 SerialN ,out double FWver)
        {
            SerialN = 0;
            FWver = 0;
            SerialPort port;
            General.DeviceMode DM = General.DeviceMode.UNKNOWN;
            BaudR = 0;
            name = "";
            int[] nBaudRates = { 115200, 38400, 19200, 9600, 4800 };
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            // The probe ports replace CurrentComPort below, so an open one is closed first.
            if (IsOpen()) CurrentComPort.Close();
            for (int i = 0; i < nBaudRates.Length; i++)
            {
                // Each probe uses a fresh 8N1 port with 1 s timeouts, so a silent device fails
                // after about a second per read.
                port = new SerialPort(ComPortName, nBaudRates[i], Parity.None, 8, StopBits.One);
                port.ReadTimeout = 1000;
                port.WriteTimeout = 1000;
                try
                {
                    // An open failure is ignored: the write in SendCommandComPort then fails on
                    // the closed port, HP returns false, and the next rate is tried.
                    port.Open();
                }
                catch
                {

                }
                // The command methods use CurrentComPort, so the probe port must be stored here
                // before any command is sent.
                CurrentComPort = port;
                string Respond = "";
                try
                {
                    if (SendCommandComPort("HP", "*", out Respond))
                    {
                        Respond = "";
                        if (SendCommandComPort("VE 1", "*", out Respond))
                        {
                            // ANS starts at the '*' marker, so a reply "*XY2.5" gives mode code
                            // "XY" and firmware text "2.5", parsed with the current culture; text
                            // that is not a number leaves FWver 0. A reply shorter than three
                            // characters throws into the outer catch.
                            DM = General.CheckIfSupportDevice(Respond.Substring(1, 2));
                            try
                            {
                                FWver = Convert.ToDouble(Respond.Substring(3));
                            }
                            catch
                            {
                                FWver = 0;
                            }
                            string identityCommand;
                            if (DM == General.DeviceMode.APPLICATION)
                            {
                                identityCommand = "HI";
                            }
                            else if (DM == General.DeviceMode.BOOT)
                            {
                                identityCommand = "II";
                            }
                            else
                            {
                                // Any other mode closes the port and ends the search on this port,
                                // without trying the lower rates.
                                port.Close();
                                break;
                            }
                            if (SendCommandComPort(identityCommand, "*", out Respond))
                            {
                                // The first two reply characters are dropped, the rest is split on
                                // spaces, and empty entries are removed one at a time so that
                                // repeated spaces don't shift the fields. For example "*00 42
                                // TYPE" gives ["0","42","TYPE"]: serial "42", type "TYPE". Fewer
                                // than three fields throws into the outer catch.
                                List<string> fields = Respond.Substring(2).Split(' ').ToList();
                                do
                                {
                                } while (fields.Remove(""));
                                string devicetype = fields[2];
                                string sn = fields[1];
                                try
                                {
                                    // A serial number that is not a valid UInt32 gives SerialN 0,
                                    // but the name keeps the raw text.
                                    SerialN = Convert.ToUInt32(sn);
                                }
                                catch
                                {
                                    SerialN = 0;
                                }
                                name = ((DM == General.DeviceMode.APPLICATION) ? "Sensor :" : "Device (BOOT mode) ") + devicetype + ", S/N " + sn + " (" + ComPortName + ")";
                                // The port is closed before returning, so the caller must reopen
                                // it; BaudRate can still be read from the closed object.
                                port.Close();
                                BaudR = port.BaudRate;
                                return;
                            }
                        }
                        else
                        {
                            port.Close();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the exchange shows its message; the port is then closed
                    // below and the next rate is tried.
                    General.WindowMessFomAppl(ex.Message, "Search");
                }
                port.Close();
            }
        }

        /// <summary>
        /// Reports only whether the exchange ended AllOk; the framed command and the log text are
        /// dropped.
        /// </summary>
        public bool SendCommandComPort(string comm, string ReplyExpected, out string ANS)
        {
            string MessageOut = "";
            return SendCommandComPort(ref comm, ReplyExpected, out ANS, out MessageOut) == General.CommandError.AllOk;
        }

        /// <summary>
        /// Same as above, for callers that don't need the answer text.
        /// </summary>
        public bool SendCommandComPort(string comm, string ReplyExpected)
        {
            string MessageOut = "";
            string ANS = "";
            return SendCommandComPort(ref comm, ReplyExpected, out ANS, out MessageOut) == General.CommandError.AllOk;
        }

        /// <summary>
        /// The command is framed as "$" + comm + CR. comm is passed by ref, so the caller sees the
        /// framed text. Each char is cut to its low byte, and the General.ReplayMaxLength (200) byte
        /// buffer means a longer frame throws and returns Sending.
        /// </summary>
        public General.CommandError SendCommandComPort(ref string comm, string ReplyExpected, out string ANS, out string MessageOut)
        {
            General.CommandError Error = General.CommandError.AllOk;
            ANS = "";
            MessageOut = "";
            comm = "$" + comm + "\r";
            {
                char[] arr;
                byte[] buf;
                try
                {
                    arr = comm.ToCharArray();
                    buf = new byte[General.ReplayMaxLength];
                    int i = 0;
                    while (i < arr.Length)
                    {
                        buf[i] = (byte)arr[i];
                        i += 1;
                    }
                    // MessageOut is built before the write, so a write failure replaces it with
                    // the error line instead of appending to it.
                    MessageOut = General.DateTimeString(true,true,".") + "(TX)" + General.CangeBinaryCodesToString(comm);
                    // Only the framed bytes are written, not the rest of the buffer.
                    CurrentComPort.Write(buf, 0, arr.Length);
                }
                catch
                {
                    MessageOut = General.DateTimeString(true, true, ".") + "Send Command Error!\r";
                    Error = General.CommandError.Sending;
                    return Error;
                }
            }
            string rxbuf = "";
            int cnt = 0;
            if (Error == General.CommandError.AllOk)
            {
                try
                {
                    char c;
                    // This loop discards everything before a '*' or '?' marker, such as echoed
                    // text. Each ReadChar waits up to ReadTimeout, so a device that keeps sending
                    // other characters keeps the loop running.
                    do
                    {
                        c = (char)CurrentComPort.ReadChar();
                        if (c.Equals('*') || c.Equals('?'))
                        {
                            rxbuf += c;
                            break;
                        }
                    } while (true);
                    // This loop collects the reply through the closing CR: incoming "$HP\r*OK\r"
                    // leaves rxbuf "*OK\r".
                    do
                    {
                        c = (char)CurrentComPort.ReadChar();
                        if (c.Equals('\r'))
                        {
                            rxbuf += c;
                            break;
                        }
                        rxbuf += c;
                    } while (true);
                }
                catch
                {
                    // A timeout returns the partial text, for example "*OK" if the CR never
                    // arrived.
                    MessageOut += General.DateTimeString(true, true, ".") + "No reply\r";
                    ANS = rxbuf;
                    Error = General.CommandError.ReceivingTimeout;
                    return Error;
                }
            }
            if (Error == General.CommandError.AllOk)
            {
                if (cnt > 10)
                {
                    MessageOut += General.DateTimeString(true, true, ".") + "Timed Out\r";
                    ANS = rxbuf;
                    Error = General.CommandError.ReceivingTimeout;
                    return Error;
                }
            }
            ANS = rxbuf;
            if (Error == General.CommandError.AllOk)
            {
                try
                {
                    // After the read loops, rxbuf begins with the marker and ends with a CR. The
                    // slice below keeps the marker and drops the CR, so "*OK\r" gives ANS "*OK".
                    int IndexOfStartOfReply = 0;
                    int IndexOfStartByte = rxbuf.IndexOf('*');
                    int IndexOfStartByte2 = rxbuf.IndexOf('?');
                    int IndexOfEndByte = rxbuf.IndexOf('\r', IndexOfStartOfReply);
                    // Without a CR the whole text is used as the reply, and a CR is appended for
                    // the log line.
                    if (IndexOfEndByte == -1)
                    {
                        IndexOfEndByte = rxbuf.Length;
                        rxbuf+='\r';
                    }
                    if ((IndexOfStartByte != -1) && (IndexOfEndByte > IndexOfStartByte))
                    {
                        IndexOfStartOfReply = IndexOfStartByte;
                    }
                    else if ((IndexOfStartByte2 != -1) && (IndexOfEndByte > IndexOfStartByte))
                    {
                        IndexOfStartOfReply = IndexOfStartByte2;
                    }
                    else
                    {
                        MessageOut += General.DateTimeString(true, true, ".") + "Bad or no reply ->" + rxbuf + "\r";
                        Error = General.CommandError.Receiving;
                        return Error;
                    }
                    ANS = rxbuf.Substring(IndexOfStartOfReply, IndexOfEndByte - IndexOfStartOfReply);
                    // A reply "?E\r" checked against "*" fails here and returns Reply, with ANS
                    // holding the full text including its CR; an empty ReplyExpected accepts any
                    // marked reply.
                    if (ReplyExpected != "")
                    {
                        if (!ANS.Contains(ReplyExpected))
                        {
                            MessageOut += General.DateTimeString(true, true, ".") + "Bad reply: " + General.CangeBinaryCodesToString(rxbuf) + "\r";
                            ANS = rxbuf;
                            Error = General.CommandError.Reply;
                            return Error;
                        }
                    }
                }
                catch
                {
                    MessageOut += General.DateTimeString(true, true, ".") + "No reply\r";
                    ANS = rxbuf;
                    Error = General.CommandError.Reply;
                    return Error;
                }
            }
            // On success MessageOut holds the TX line followed by the RX line.
            MessageOut += General.DateTimeString(true, true, ".") + "(RX)" + General.CangeBinaryCodesToString(rxbuf);
            return Error;
        }

        /// <summary>
        /// For answers that span many lines (GR 7). The command is framed and sent as in
        /// SendCommandComPort; every character up to and including EndChar is the answer.
        /// </summary>
        public General.CommandError SendCommandLongAnsComPort(string comm, char EndChar, out string ANS, out string MessageOut)
        {
            ANS = "";
            comm = "$" + comm + "\r";
            MessageOut = General.DateTimeString(true, true, ".") + "(TX)" + General.CangeBinaryCodesToString(comm);
            try
            {
                // Every char is cut to its low byte, with no length limit, unlike the fixed buffer
                // in SendCommandComPort.
                CurrentComPort.Write(comm.Select(ch => (byte)ch).ToArray(), 0, comm.Length);
            }
            catch
            {
                MessageOut = General.DateTimeString(true, true, ".") + "Send Command Error!\r";
                return General.CommandError.Sending;
            }
            // No marker is skipped here, so any text before the answer stays in ANS. ReadTimeout
            // applies to each character, so a long answer may take longer than the timeout as long
            // as characters keep coming.
            StringBuilder rxbuf = new StringBuilder();
            try
            {
                char c;
                do
                {
                    c = (char)CurrentComPort.ReadChar();
                    rxbuf.Append(c);
                } while (c != EndChar);
            }
            catch
            {
                // On timeout ANS holds whatever arrived before it.
                MessageOut += General.DateTimeString(true, true, ".") + "No reply\r";
                ANS = rxbuf.ToString();
                return General.CommandError.ReceivingTimeout;
            }
            ANS = rxbuf.ToString();
            MessageOut += General.DateTimeString(true, true, ".") + "(RX)" + General.CangeBinaryCodesToString(ANS);
            return General.CommandError.AllOk;
        }

    }
}
