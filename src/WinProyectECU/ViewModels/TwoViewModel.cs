/*
 * Drives a WPF serial terminal: it lists available ports and baud rates, opens and closes one
 * SerialPort, writes typed command text, and collects replies and status lines in one text log.
 * The constructor fills the selections, creates the port and wires its DataReceived handler and
 * four RelayCommands, whose can-execute checks follow whether the port is open. Connect copies the
 * selected Port and BaudRate onto the port before opening, so those values must be chosen first.
 * Each append to the log, from the UI thread or the port's worker thread, is made under logLock.
 */
namespace WinProyectECU.ViewModels {
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.IO.Ports;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;

    public class TwoViewModel : INotifyPropertyChanged
    {
        #region Serial Port
        /// <summary>
        /// Only one port object exists; Connect rewrites its name and rate before each Open.
        /// </summary>
        private SerialPort _serialPort;

        #region Ports
        private ObservableCollection<string> ports;
        public ObservableCollection<String> Ports
        {
            get { return ports; }
            set { ports = value; NotifyPropertyChanged("Ports"); }
        }
        private String port;
        public String Port
        {
            get { return port; }
            set { port = value; NotifyPropertyChanged("Port"); }
        }
        #endregion
        #region BaudRate
        private ObservableCollection<Int32> baudRates;
        public ObservableCollection<Int32> BaudRates
        {
            get { return baudRates; }
            set { baudRates = value; NotifyPropertyChanged("BaudRates"); }
        }
        private Int32 baudRate;
        public Int32 BaudRate
        {
            get { return baudRate; }
            set { baudRate = value; NotifyPropertyChanged("BaudRate"); }
        }
        #endregion
        #region Status
        private String status;
        public String Status
        {
            get { return status; }
            set { status = value; NotifyPropertyChanged("Status"); }
        }

        private int progressValue;

        public int ProgressValue
        {
            get { return progressValue; }
            set { progressValue = value; NotifyPropertyChanged("ProgressValue"); }
        }

        #endregion
        #endregion

        public TwoViewModel()
        {
            // When no ports exist the collection is empty and Port becomes null, so a later
            // Connect fails and reports it in a message box.
            Ports = new ObservableCollection<String>(SerialPort.GetPortNames());
            Port = Ports.FirstOrDefault();
            BaudRates = new ObservableCollection<Int32>() { 9600, 38400, 115200 };
            // Defaults to the last listed rate, 115200.
            BaudRate = BaudRates.Last();
            Status = "Disconnected";
            ResponseLog = "";
            _serialPort = new SerialPort();
            // DataReceived is raised on a worker thread, not the UI thread. ReadLine waits for a
            // full line before returning, and throws if a disconnect closes the port meanwhile.
            _serialPort.DataReceived += (s, e) =>
            {
                try
                {
                    var dato = _serialPort.ReadLine();
                    lock (logLock) ResponseLog += dato + Environment.NewLine;
                }
                catch (Exception error)
                {
                    lock (logLock) ResponseLog += "Error: " + error.Message + Environment.NewLine;
                }
            };


            #region Commands
            // Connect runs only while the port is closed, and Disconnect and Send only while it is
            // open.
            ConnectCommand = new Extended.RelayCommand((c) => !_serialPort.IsOpen, (e) => Connect());
            DisconnectCommand = new Extended.RelayCommand((c) =>  _serialPort.IsOpen, (e) => Disconnect());
            // Clearing is always allowed, and it takes logLock so it cannot interleave with an
            // append from the worker thread.
            ClearLogCommand = new Extended.RelayCommand((c) => true, (e) => { lock (logLock) ResponseLog = ""; });
            SendCommand = new Extended.RelayCommand((c) => _serialPort.IsOpen, (e) => Send());
            #endregion
        }

        private void Connect()
        {

            try
            {
                ReStart();
                // Settings are applied while the port is closed, because SerialPort rejects a
                // PortName change on an open port.
                _serialPort.PortName = Port;
                _serialPort.BaudRate = BaudRate;
                _serialPort.Open();
                // ProgressValue is 100 while connected and is reset to 0 by Disconnect.
                ProgressValue = 100;
                Status = "Connected";

                lock (logLock) ResponseLog += "Connected" + Environment.NewLine;
            }
            catch (Exception error)
            {
                // A failed Open leaves Status and ProgressValue unchanged and writes nothing to
                // the log.
                System.Windows.MessageBox.Show(error.Message);
            }
        }
        private void Disconnect()
        {
            // Returns early when the port is already closed, so no second "Disconnected" line is
            // logged.
            if (!_serialPort.IsOpen) return;
            try
            {
                _serialPort.Close();
                ProgressValue = 0;
                Status = "Disconnected";

                lock (logLock) ResponseLog += "Disconnected" + Environment.NewLine;
            }
            catch (Exception error)
            {

                System.Windows.MessageBox.Show(error.Message);
            }
        }

        #region PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        public void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        } 
        #endregion

        #region IO
        // Replies are appended on the serial worker thread and everything else on the UI thread, so
        // each change to the log is made under this lock.
        private readonly object logLock = new object();
        private String responseLog;
        public String ResponseLog
        {
            get { return responseLog; }
            set { responseLog = value; NotifyPropertyChanged("ResponseLog"); }
        }
        private String commandText;
        public String CommandText
        {
            get { return commandText; }
            set { commandText = value; NotifyPropertyChanged("CommandText"); }
        }
        #endregion

        #region Commands
        public ICommand ConnectCommand { get; private set; }
        public ICommand DisconnectCommand { get; private set; }
        public ICommand ClearLogCommand { get; private set; }
        public ICommand SendCommand { get; private set; }


        private void Send()
        {
            // A null or empty command sends nothing and leaves CommandText as it is.
            if (String.IsNullOrEmpty(commandText)) return;
            try
            {
                // The command is echoed to the log before the write, so it still appears if Write
                // fails, followed by the error line.
                lock (logLock) ResponseLog += commandText + Environment.NewLine;
                // Environment.NewLine ends each command, for example "\r\n" on Windows.
                _serialPort.Write(commandText + Environment.NewLine);
            }
            catch (Exception error)
            {
                lock (logLock) ResponseLog += "Error: " + error.Message + Environment.NewLine;
            }
            // The input is cleared after every non-empty send, whether or not the write succeeded.
            CommandText = "";
        }



        #endregion

        public bool IsReading { get; set; }

        private void ReStart()
        {
        }
    }

}
