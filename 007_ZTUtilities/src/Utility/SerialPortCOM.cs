/*
 * Sends text to one of three serial ports, each configured from its own settings section. The
 * constructor picks the port name and section, then reads baud rate, parity, stop bits, handshake
 * and data bits from configuration. SendText runs WriteBuffer on a background thread and waits for
 * it while keeping the window's message loop going; WriteBuffer opens the port, writes, waits a
 * second and closes it again, so the port is held only during each send.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO.Ports;

using BravoNor;
using ZTUtilities.Logging;

namespace ZTUtilities.Utility
{
    internal class SerialPortCOM
    {
        private SerialPort _internalCom;
        private SectionDef _paramSection;
        private Thread writerThread;


        public bool IsOpen
        {
            get
            {
                return _internalCom.IsOpen;
            }
        }

        /// <summary>
        /// Any value other than COM1 to COM3 leaves the port name empty and the section at its
        /// default value.
        /// </summary>
        public SerialPortCOM(Port port)
        {
            String portName = String.Empty;
            switch (port)
            {
                case Port.COM1:
                    portName = "COM1";
                    _paramSection = SectionDef.SerialPortCOM1;
                    break;
                case Port.COM2:
                    portName = "COM2";
                    _paramSection = SectionDef.SerialPortCOM2;
                    break;
                case Port.COM3:
                    portName = "COM3";
                    _paramSection = SectionDef.SerialPortCOM3;
                    break;
                default:
                    break;
            }
            if (_internalCom == null)
            {
                _internalCom = new SerialPort(portName);
            }
            _internalCom.BaudRate = Configuration.GetValueAsInt(_paramSection, ParamDef.BaudRate);
            _internalCom.Parity = (Parity) Configuration.GetValueAsEnum(_paramSection, ParamDef.Parity, typeof(Parity));
            _internalCom.StopBits = (StopBits) Configuration.GetValueAsEnum(_paramSection, ParamDef.StopBits, typeof(StopBits));
            _internalCom.Handshake = (Handshake)Configuration.GetValueAsEnum(_paramSection, ParamDef.Handshake, typeof(Handshake));
            _internalCom.DataBits = Configuration.GetValueAsInt(_paramSection, ParamDef.DataBits);
            _internalCom.WriteBufferSize = 8192;
            // A write that cannot finish within 2000 ms throws, which WriteBuffer turns into a
            // false result.
            _internalCom.WriteTimeout = 2000;
        }

        private Boolean WriteBuffer(String buffer)
        {
            try
            {
                if (!_internalCom.IsOpen)
                {
                    _internalCom.Open();
                }
                _internalCom.Write(buffer);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
            finally
            {
                // The one-second pause in finally runs on success and failure alike, before the
                // port is closed.
                Thread.Sleep(1000);
                if (_internalCom.IsOpen)
                {
                    _internalCom.Close();
                }
            }
        }

        public void SendText(String text)
        {
            try
            {
                // A new thread is made only when there is none or the last one has ended; the
                // delegate captures this call's text.
                if (writerThread == null || !writerThread.IsAlive)
                {
                    writerThread = new Thread(new ThreadStart(delegate { WriteBuffer(text); }));
                    writerThread.Name = _internalCom.PortName;
                    writerThread.IsBackground = true;
                }
                writerThread.Start();
                // Joining in 500 ms slices and calling DoEvents between them keeps the UI
                // responsive while the caller still waits for the write to end.
                while (!writerThread.Join(500))
                {
                    // Do something else in waiting time
                    Application.DoEvents();    
                }
            }
            catch (Exception ex)
            {
                LogWriter.WriteLogEntryUnexpectedException(ex, "Error sending text to serial port" + _internalCom.PortName);
                writerThread.Abort();
            }
        }
    }
}
