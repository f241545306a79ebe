/*
 * Measures how long a GPS receiver takes to get a position fix after a restart command, repeating
 * this a chosen number of times and reporting each result and the average. A view event starts a
 * background thread. For each run, that thread sends a restart command and then blocks on two
 * shared auto-reset wait handles. The first is set once the receiver confirms it is on, or once
 * the reply fails. The second is set by a fix, by the timeout timer or by an abort. The flags
 * waitForMeasurementStart and waitForMeasurementStop decide which phase callbacks from other
 * threads may end. Results go to the view and to a timestamped log file.
 */
using NmeaParser.Nmea;
using static NmeaParser.Nmea.Gsa;
using System;
using System.Device.Location;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Timers;
using static NMEA.CommunicationModel;

namespace NMEA
{
    class MeasurementPresenter : IDisposable
    {
        /// <summary>
        /// These handles are static, so every instance shares them. AutoReset means each Set
        /// releases one WaitOne and then clears itself. measurementStart ends the wait for the
        /// restart reply, and measurementStop ends the wait for the fix.
        /// </summary>
        private static EventWaitHandle measurementStart = new EventWaitHandle(false, EventResetMode.AutoReset);
        private static EventWaitHandle measurementStop = new EventWaitHandle(false, EventResetMode.AutoReset);

        private readonly IMeasurementView measurementView;
        private readonly ICommunicationModel communicationModel;
        private readonly INavigationModel navigationModel;
        /// <summary>
        /// Fix mode the user asked for. A 2D fix ends a run only when this is Fix2D, while a 3D fix
        /// ends it regardless.
        /// </summary>
        private Mode fixModeSelected;
        /// <summary>
        /// Started when the receiver confirms the restart and stopped in StopMeasurement; its
        /// elapsed milliseconds are the reported time to fix.
        /// </summary>
        private Stopwatch timeToFixWatch;
        /// <summary>
        /// Created anew for each run in MeasureTime, then disposed and set to null when that run
        /// stops.
        /// </summary>
        private System.Timers.Timer TTFTimeoutTimer;
        /// <summary>
        /// Set by AbortMeasurement so that the measuring loop leaves after the current run instead
        /// of going on.
        /// </summary>
        private bool abortMeasurement;
        /// <summary>
        /// True only between sending the restart command and the receiver's confirmation; it gates
        /// StartMeasurement().
        /// </summary>
        private bool waitForMeasurementStart;
        /// <summary>
        /// True only while the stopwatch runs. It gates FixModeChanged and StopMeasurement, so a
        /// fix or timeout outside a run is ignored.
        /// </summary>
        private bool waitForMeasurementStop;

        /// <summary>
        /// True in MeasureTime while a restart reply or a fix is awaited. While it is true, the
        /// start button aborts instead of starting a new series.
        /// </summary>
        public bool TimeMeasurementIsRunning { get; set; }
        public bool TimeMeasurementSuccess { get; set; }

        /// <summary>
        /// Written by PowerOnOffResponse before it sets measurementStart, so MeasureTime reads the
        /// outcome of the reply after waking.
        /// </summary>
        private bool resetSuccess;

        /// <summary>
        /// Kept after a series ends so OpenLogFile can still open the last log; isLoggerActive
        /// allows writing only during a series.
        /// </summary>
        private LogFile file_logger;
        private bool isLoggerActive;

        public MeasurementPresenter(
            IMeasurementView utilityView,
            ICommunicationModel communicationModel,
            INavigationModel navigationModel)
        {
            this.measurementView = utilityView;
            this.communicationModel = communicationModel;
            this.navigationModel = navigationModel;

            fixModeSelected = Mode.NotAvailable;
            timeToFixWatch = new Stopwatch();
            abortMeasurement = false;
            waitForMeasurementStart = false;
            waitForMeasurementStop = false;

            navigationModel.FixModeChanged += FixModeChanged;
            communicationModel.CommunicationOpenChanged += CommunicationOpenChanged;
            // Inputs start enabled only if the link is already open.
            utilityView.EnableView(communicationModel.CommunicationOpen);

            utilityView.StartMeasurement += StartMeasurement;
            utilityView.OpenLogFile += OpenLogFile;
        }

        private void CommunicationOpenChanged(object sender, EventArgs e)
        {
            measurementView.EnableView(communicationModel.CommunicationOpen);
            // Any running measurement is aborted on every change of the connection state, whether
            // the link opened or closed.
            AbortMeasurement();
        }

        private void OpenLogFile(object sender, EventArgs e)
        {
            // Null until the first series has created a log file, or when creating that file
            // failed.
            if (file_logger != null)
            {
                try
                {
                    file_logger.OpenLogFile();
                }
                catch (Exception ex)
                {
                    measurementView.ShowError("Log file could not be opened: " + ex.Message);
                }
            }
            else
            {
                measurementView.ShowError("Log file could not be found");
            }
        }

        private void StartMeasurement(object sender, EventArgs e)
        {
            if (measurementView != null)
            {
                // The same view event toggles: during a run it aborts, otherwise it starts a new
                // series.
                if (TimeMeasurementIsRunning)
                {
                    AbortMeasurement();
                }
                else
                {
                    // Input stays disabled until MeasureTimeThread ends and enables it again.
                    measurementView.EnableInput(false);

                    // The thread is a background thread, so the process can exit while it is
                    // blocked on a wait handle. The view calls it makes run off the UI thread.
                    Thread measurementThread = new Thread(MeasureTimeThread)
                    {
                        Name = "MeasureThread",
                        IsBackground = true,
                        Priority = ThreadPriority.AboveNormal
                    };
                    measurementThread.Start();
                }
            }
        }

        private void FixModeChanged(object sender, EventArgs e)
        {
            if (e != null && waitForMeasurementStop)
            {
                Mode fixMode = navigationModel.FixMode;
                // A 3D fix satisfies either selected mode, but a 2D fix counts only when 2D was
                // selected. With NotAvailable selected, only a 3D fix ends the run.
                if (Mode.Fix3D == fixMode)
                {
                    StopMeasurement(true);
                }
                else if (Mode.Fix2D == fixMode && fixMode == fixModeSelected)
                {
                    StopMeasurement(true);
                }
            }
        }

        private void PowerOnOffResponse(object sender, ResponseReceivedEventArgs e)
        {
            NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend okToSend = NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend.Undefined;
            // A failed reply marks the reset as failed and sets measurementStart. MeasureTime then
            // wakes, sees resetSuccess false and returns 0, which the loop logs as a failed reset.
            if (!e.ReponseReceivedSuccess)
            {
                resetSuccess = false;
                communicationModel.AwaitedReponseReceived();
                measurementStart.Set();
            }
            // Only the reply matching the protocol in use is read: PSRF150 for NMEA, message id 18
            // for OSP. Both are read into the same OkToSend value.
            if (Protocol.NMEA == communicationModel.UsedProtocol && e.NmeaMessage != null)
            {
                if ("PSRF150" == e.NmeaMessage.MessageType)
                {
                    okToSend = ((NmeaParser.Nmea.Psrf.Psrf150)e.NmeaMessage).OkToSend;
                    communicationModel.AwaitedReponseReceived();
                }
            }
            else if (Protocol.OSP == communicationModel.UsedProtocol && e.OspMessage != null)
            {
                if (18 == e.OspMessage.Mid)
                {
                    okToSend = ((OSP.MID18OkToSend)e.OspMessage).OkToSend;
                    communicationModel.AwaitedReponseReceived();
                }
            }
            // Only a ReceiverOn reply starts the clock. resetSuccess is set before
            // StartMeasurement releases the waiting thread, so MeasureTime goes on to wait for the
            // fix.
            if (NmeaParser.Nmea.Psrf.Psrf150.PSRF150_OkToSend.ReceiverOn == okToSend)
            {
                resetSuccess = true;
                StartMeasurement();
                navigationModel.FixMode = Mode.NotAvailable;
                Log("Reset Performed", false);
                measurementView.AddProtocol("Reset Performed", false);
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread when the one-shot timer elapses. The null check skips the
        /// case where the run has already stopped and cleared the timer.
        /// </summary>
        private void TTFTimeout(object sender, EventArgs e)
        {
            if (TTFTimeoutTimer != null)
            {
                TTFTimeoutTimer.Stop();
                StopMeasurement(false);
            }
        }

        /// <summary>
        /// This is a substring test with 2D checked first: text containing "2D" gives Fix2D, text
        /// containing "3D" gives Fix3D, and any other text gives NotAvailable.
        /// </summary>
        private Mode ParseFixMode(string fixModeString)
        {
            Mode parsedFixMode = Mode.NotAvailable;
            if (fixModeString.Contains("2D"))
            {
                parsedFixMode = Mode.Fix2D;
            }
            else if (fixModeString.Contains("3D"))
            {
                parsedFixMode = Mode.Fix3D;
            }
            return parsedFixMode;
        }

        /// <summary>
        /// Exact, case-sensitive match on the view's start mode text. Any other text yields
        /// UNKNOWN, which is still passed on to the command builders.
        /// </summary>
        private ResetMode ParseMode(string modeString)
        {
            ResetMode parsedResetMode = ResetMode.UNKNOWN;
            if ("Hot start" == modeString)
            {
                parsedResetMode = ResetMode.HOT_START;
            }
            else if ("Warm start" == modeString)
            {
                parsedResetMode = ResetMode.WARM_START;
            }
            else if ("Cold start" == modeString)
            {
                parsedResetMode = ResetMode.COLD_START;
            }
            return parsedResetMode;
        }

        /// <summary>
        /// Builds the restart command for the protocol in use; for a protocol other than NMEA or
        /// OSP it returns an empty string.
        /// </summary>
        private string GetRestartCommand()
        {
            string fullCommand = "";
            string startMode = measurementView.StartMode;
            ResetMode mode = ParseMode(startMode);
            if (Protocol.NMEA == communicationModel.UsedProtocol)
            {
                fullCommand = NmeaParser.Nmea.Psrf.PSRF101.CreateNewPsrf101Command(mode);
            }
            else if (Protocol.OSP == communicationModel.UsedProtocol)
            {
                fullCommand = OSP.MID128InitDataSourceReq.CreateMID128InitDataSourceReq(mode);
            }
            return fullCommand;
        }

        /// <summary>
        /// Called when the receiver confirms the restart, or by AbortMeasurement to release a
        /// thread still waiting for that reply. The flag makes later calls in the same run do
        /// nothing. The step switches to the stop phase before setting measurementStart, so a fix
        /// or timeout arriving right after is accepted.
        /// </summary>
        private void StartMeasurement()
        {
            if (waitForMeasurementStart)
            {
                waitForMeasurementStart = false;
                waitForMeasurementStop = true;
                TTFTimeoutTimer.Start();
                timeToFixWatch.Reset();
                timeToFixWatch.Start();
                measurementStart.Set();
            }
        }

        /// <summary>
        /// Called by the fix handler, the timer or an abort, possibly on different threads.
        /// waitForMeasurementStop is cleared first so that a later call in the same run does
        /// nothing.
        /// </summary>
        private void StopMeasurement(bool successfull)
        {
            if (waitForMeasurementStop)
            {
                waitForMeasurementStop = false;
                TimeMeasurementSuccess = successfull;
                timeToFixWatch.Stop();
                TTFTimeoutTimer.Stop();
                TTFTimeoutTimer.Dispose();
                TTFTimeoutTimer = null;
                measurementStop.Set();
            }
        }

        /// <summary>
        /// If the thread still waits for the restart reply, StartMeasurement releases it and opens
        /// the stop phase, so StopMeasurement(false) can then set measurementStop. The
        /// abortMeasurement flag makes the loop leave after this run.
        /// </summary>
        private void AbortMeasurement()
        {
            if (TimeMeasurementIsRunning)
            {
                if (waitForMeasurementStart)
                {
                    StartMeasurement();
                }
                abortMeasurement = true;
                StopMeasurement(false);
            }
        }

        /// <summary>
        /// All settings are read from the view once, before the first run, so changes made during a
        /// series apply only to the next series.
        /// </summary>
        private void MeasureTimeThread(object param)
        {
            if (measurementView != null
                && communicationModel != null)
            {
                int measurementsToDo = measurementView.AmountMeasurements;
                // Converts seconds to milliseconds, e.g. 120 becomes 120000.
                int timeoutInMs = measurementView.MaxTimeoutSec * 1000;
                long measuredTime = 0;
                long measuredTimeValidSum = 0;
                int measuredTimeValidAmount = 0;
                string fixMode = measurementView.FixMode;
                fixModeSelected = ParseFixMode(fixMode);
                measurementView.ShowSuccessfullTTF(0);
                measurementView.ShowTimeToFix(0);
                abortMeasurement = false;

                file_logger = CreateNewLogFile();
                Log("### Start Measurement ###", false);
                Log("Wait for: " + fixMode, false);
                measurementView.ShowProgress(0, measurementsToDo);
                for (int i = 1; i <= measurementsToDo; i++)
                {
                    Log("Start Measurement No" + i, false);
                    measurementView.AddProtocol("Start Measurement No" + i, false);
                    TimeMeasurementSuccess = false;
                    // Blocks until this run ends; a result of 0 means the restart was not sent or
                    // not confirmed.
                    measuredTime = MeasureTime(timeoutInMs);

                    // The abort check comes first because an aborted run also ends with
                    // TimeMeasurementSuccess false.
                    if (abortMeasurement)
                    {
                        Log("Measurement was aborted", false);
                        measurementView.AddProtocol("Measurement was aborted", false);
                        break;
                    }
                    else
                    {
                        if (TimeMeasurementSuccess)
                        {
                            GeoCoordinate location = navigationModel.Location;
                            Log("Measurement No. " + i + ": Time to fix:" + measuredTime + "ms, " +
                                "Location: Longitude: "
                                + location.Longitude
                                + " Latitude: "
                                + location.Latitude,
                                false);
                            measurementView.AddProtocol("Time to fix:" + measuredTime + "ms, " +
                                "Location: Longitude: "
                                + location.Longitude
                                + " Latitude: "
                                + location.Latitude,
                                false);
                            measuredTimeValidSum += measuredTime;
                            measuredTimeValidAmount++;
                        }
                        else if (0 == measuredTime)
                        {
                            Log("Could not reset module", false);
                            measurementView.AddProtocol("Could not reset module", false);
                        }
                        else
                        {
                            Log("Measurement No. " + i + ": timeout after " + timeoutInMs + "ms", false);
                            measurementView.AddProtocol("Timeout after " + timeoutInMs + "ms", false);
                        }
                    }
                    // Progress counts every finished run, successful or not; an abort breaks out
                    // before this point.
                    measurementView.ShowProgress(i, measurementsToDo);
                }

                measurementView.ShowSuccessfullTTF(measuredTimeValidAmount);
                Log(Environment.NewLine + "Measurement overview", false);
                Log(measuredTimeValidAmount + " of " + measurementsToDo + " successfull measurements", false);
                int averageTime = 0;
                // Integer division over the successful runs only, e.g. 9000 ms and 7001 ms give
                // 16001 / 2 = 8000. With no success the average stays 0.
                if (measuredTimeValidAmount > 0)
                {
                    averageTime = (int)(measuredTimeValidSum / measuredTimeValidAmount);
                }
                measurementView.ShowTimeToFix(averageTime);
                Log("Average \"Time To Fix\": " + averageTime, false);
                Log("### End Measurement ###" + Environment.NewLine, false);
                // Later Log calls write nothing until the next series creates a new file.
                isLoggerActive = false;
            }
            // Reached after both branches, so input is enabled again once the thread finishes.
            this.measurementView.EnableInput(true);
        }

        /// <summary>
        /// Returns the milliseconds from the receiver's confirmation to the end of the run, or 0 if
        /// the command was not sent or the reset failed.
        /// </summary>
        private long MeasureTime(int timeoutInMs)
        {
            string restartCommand = GetRestartCommand();
            waitForMeasurementStart = false;
            waitForMeasurementStop = false;
            // Signals of an aborted run, given when nobody waited, must not end this one.
            measurementStart.Reset();
            measurementStop.Reset();
            // The timer is one-shot and is started only in StartMeasurement, so the timeout counts
            // from the confirmation rather than from sending.
            TTFTimeoutTimer = new System.Timers.Timer(timeoutInMs);
            TTFTimeoutTimer.Elapsed += TTFTimeout;
            TTFTimeoutTimer.AutoReset = false;
            TTFTimeoutTimer.Enabled = false;

            bool sendSuccess = false;
            if (Protocol.NMEA == communicationModel.UsedProtocol)
            {
                sendSuccess = communicationModel.SendNmeaSentence(restartCommand, PowerOnOffResponse, 6000);
            }
            else if (Protocol.OSP == communicationModel.UsedProtocol)
            {
                sendSuccess = communicationModel.SendOSPSentence(restartCommand, PowerOnOffResponse, 6000);
            }

            if (sendSuccess)
            {
                TimeMeasurementIsRunning = true;
                waitForMeasurementStart = true;
                // Blocks until PowerOnOffResponse or AbortMeasurement sets measurementStart.
                measurementStart.WaitOne();
                if (resetSuccess)
                {
                    // Blocks until a fix, the timeout or an abort sets measurementStop.
                    measurementStop.WaitOne();
                    waitForMeasurementStop = false;
                    TimeMeasurementIsRunning = false;
                    return timeToFixWatch.ElapsedMilliseconds;
                }
            }
            // Reached when sending failed or the reset was not confirmed.
            TimeMeasurementSuccess = false;
            TimeMeasurementIsRunning = false;
            return 0;
        }

        private LogFile CreateNewLogFile()
        {
            LogFile logFile = null;
            try
            {
                // Local time to the second names the file, giving each series its own file in a
                // logFiles folder under the current directory.
                string nameExtension = DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss");
                logFile = new LogFile(
                     Path.Combine(Environment.CurrentDirectory, "logFiles"),
                     "TTFFmeasurement_log_" + nameExtension + ".txt");
                isLoggerActive = true;
            }
            catch
            {
                // Any failure leaves logging off for this series without stopping the measurement.
                isLoggerActive = false;
                logFile = null;
            }
            return logFile;
        }

        private void Log(string message, bool addTimeStamp)
        {
            // Writes only while a series is logging and a file exists; every call in this class
            // passes addTimeStamp as false.
            if (isLoggerActive && file_logger != null)
            {
                string logMessage = "";
                if (addTimeStamp)
                {
                    System.Text.StringBuilder builder = new System.Text.StringBuilder(logMessage);
                    builder.Append(DateTime.Now.ToString("[HH:mm:ss.fff]"));
                    builder.Append(message);
                    logMessage = builder.ToString();
                }
                else
                {
                    logMessage = message;
                }
                file_logger.WriteLineLOG(logMessage);
            }
        }

        #region IDisposable Support
        private bool disposedValue = false;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    try
                    {
                        // These handles are static, so closing them here affects every instance.
                        // The empty catch swallows any error raised by these steps.
                        measurementStart.Close();
                        measurementStart = null;

                        measurementStop.Close();
                        measurementStop = null;

                        this.TTFTimeoutTimer.Dispose();
                        this.TTFTimeoutTimer = null;
                    }
                    catch
                    {
                    }
                }
                // Set even when cleanup threw, so a second Dispose does nothing.
                disposedValue = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
