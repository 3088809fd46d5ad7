/*
 * Drives USB power and device detection on a remote unit over SSH, and can fetch a camera snapshot
 * over HTTP. Init powers the device up. On units whose product class contains MINOTIA_GTM3 it
 * writes "1" to /tmp/camera_on. Otherwise it exports GPIO 14, drives it low and polls /dev for the
 * device node. Run and TakeUsbCameraSnapshot switch power off again in a finally block, so
 * shutdown is attempted even when a step throws. Progress goes to the optional report delegate at
 * each step.
 */
namespace PellaTix
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Threading;

    /// <summary>
    /// This class validates the status of the USB in NIUX
    /// </summary>
    internal class USBTester: ITestObserver
    {
        /// <summary>
        /// reference to method for reporting the test progress.
        /// </summary>
        private TestReportProgressDelegate _reportProgress;

        /// <summary>
        /// reference to the ssh client
        /// </summary>
        private SshClientMinotia _sshClient =null;

        /// <summary>
        /// reference to method for reporting the test progress.
        /// </summary>
        private TestReportProgressDelegate ReportProgress
        {
            get
            {
                return _reportProgress;
            }

            // A null value is ignored, keeping the previous delegate. The constructor bypasses
            // this setter and may store null, which is why every call uses ?.Invoke.
            set
            {
                if (value != null)
                {
                    _reportProgress = value;
                }
            }
        }

        /// <summary>
        /// Maps each device to its node name under /dev. CheckUSBIdentification looks the device up
        /// here, so a device missing from this map throws KeyNotFoundException.
        /// </summary>
        private Dictionary<USBDevice, string> usbToNiuxDevicePath = new Dictionary<USBDevice, string>
        {
            {USBDevice.USB, "ttyUSB0"},
            {USBDevice.CAMERA, "video0"}
        };

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="cli">Ssh client to interact with device.</param>
        /// <param name="reportProgress">Test report delegate</param>
        public USBTester(SshClientMinotia cli, TestReportProgressDelegate reportProgress)
        {
            this._sshClient = cli;
            this._reportProgress = reportProgress;
        }

        /// <summary>
        /// Executes the test
        /// </summary>
        /// <returns>
        /// True if the test passed, False otherwise
        /// </returns>
        public bool Run(USBDevice device)
        {
            // Run never checks the product class and always takes the GPIO path. It returns Init's
            // result, and the device is powered off afterwards whether Init passed, failed or
            // threw.
            bool flag = true;
            try
            {
                if (!this.Init(device, false))
                {
                    return false;

                }

            }
            catch (Exception ex)
            {
                flag = false;
                throw ex;
            }
            finally
            {
                this.DisableUsbDevice();
            }
            return flag;
        }

        /// <summary>
        /// Takes a snapshot from the USB camera
        /// </summary>
        /// <returns></returns>
        public byte[] TakeUsbCameraSnapshot(int snapshotReqTimeout)
        {
            byte[] readData = null;
            // Stays false if IsGtm3Unit throws, so the finally block then falls back to the GPIO
            // shutdown.
            bool isGtm3 = false;

            try
            {
                isGtm3 = IsGtm3Unit();
                if (this.Init(USBDevice.CAMERA, isGtm3))
                {
                    // snapshotReqTimeout is in seconds; GetSnapshot scales it to milliseconds. A
                    // null result means either Init or the download failed.
                    readData = this.GetSnapshot(_sshClient.ConnectionInfo.Host, snapshotReqTimeout);
                }
                else
                {
                    ReportProgress?.Invoke("USB TEST Init CAMERA", "Initialization failed!", MessageType.Error);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
            finally
            {
                if(isGtm3)
                {
                    PowerSwitchGtm3Camera("0");
                }
                else
                {
                    this.DisableUsbDevice();
                }
                
            }
            return readData;
        }

        private bool IsGtm3Unit()
        {
            // A substring match on the returned text, so any content containing MINOTIA_GTM3
            // counts.
            string explorerState = _sshClient.GetFileContents("/root/niux/product_class").Result;
            return explorerState.Contains("MINOTIA_GTM3");
        }


        /// <summary>
        /// Perform the initialization of the USB
        /// </summary>
        /// <returns>True if the initialization went well, False otherwise.</returns>
        private bool Init(USBDevice device, bool isGtm3)
        {
            // The GTM3 path only switches camera power and does not wait for the device node. The
            // other path must export and configure GPIO 14 before driving it, and checks for the
            // node last so power is already on when polling starts.
            if (isGtm3)
            {
                if(!PowerSwitchGtm3Camera("1"))
                {
                    return false;
                }
            }
            else
            {
                if (!this.EnableGPIOControl("14"))
                {
                    return false;
                }

                this.ReportProgress?.Invoke("USB TEST: Enabled GPIO control", "SUCCESS", MessageType.Execution);

                if (!this.PowerSwitch("14", "0"))
                {
                    return false;
                }

                this.ReportProgress?.Invoke("USB TEST: USB Powered ON ", "SUCCESS", MessageType.Execution);

                if (!this.CheckUSBIdentification(device))
                {
                    return false;
                }
            }

            return true;
        }

        private bool PowerSwitchGtm3Camera(string value)
        {
            this.ReportProgress?.Invoke("USB TEST: set camera_on ", ("USB Powering " + (value == "1" ? "ON" : "OFF")), MessageType.Information);

            // "1" powers on and any other value is reported as off. A failed write is reported and
            // returns false.
            CommandResult result2 = this._sshClient.WriteIntoFile(value, "/tmp/camera_on");
            if (!result2.Success)
            {
                this.ReportProgress?.Invoke("USB TEST:usb error (set camera_on " + value + "): ", result2.Error, MessageType.Error);
                return false;
            }
            this.ReportProgress?.Invoke("USB TEST: POWERING", ("USB Powered " + (value == "1" ? "ON" : "OFF")), MessageType.Execution);
            return true;
        }

        /// <summary>
        /// Checks whether the given gpio is exported
        /// </summary>
        /// <returns></returns>
        private bool IsGPIOEnabled(string gpioN)
        {
            bool ok = true;
            CommandResult gpio_list = this._sshClient.ListDirContent("/sys/class/gpio/", "-l");
            // A failed listing (non-zero exit) leaves ok true, so the GPIO counts as exported.
            // Otherwise the test is a plain substring search for "gpio" followed by the number.
            if (gpio_list.ExitStatus == 0 && !gpio_list.Result.Contains("gpio" + gpioN))
            {
                ok = false;
            }
            return ok;
        }

        /// <summary>
        /// This method waits until the device node of the USB device appears.
        /// </summary>
        /// <returns></returns>
        private bool CheckUSBIdentification(USBDevice device)
        {
            bool identification = false;
            this.ReportProgress?.Invoke("USB TEST: USB IDENTIFICATION WAITING. . .", "", MessageType.Information);
            DateTime now = DateTime.Now;
            TimeSpan USB_IDENTIFICATION_TIMEOUT = TimeSpan.FromSeconds(10);
            // Polls about once a second for up to 10 seconds; a node that appears after 3 seconds
            // is found on about the fourth listing.
            while (((DateTime.Now - now) < USB_IDENTIFICATION_TIMEOUT) && (USB_IDENTIFICATION_TIMEOUT != TimeSpan.Zero))
            {
                string d = usbToNiuxDevicePath[device];
                CommandResult usb_ttyUSB0_list = this._sshClient.ListDirContent("/dev/" + d, "-l");
                if ((usb_ttyUSB0_list.ExitStatus == 0) && usb_ttyUSB0_list.Result.Contains(d))
                {
                    this.ReportProgress?.Invoke("USB TEST IDENTIFICATION", "USB " + d + " READY", MessageType.Execution);
                    identification = true;
                    break;
                }
                else
                {
                    ReportProgress?.Invoke("USB TEST: USB IDENTIFICATION WAITING. . .", usb_ttyUSB0_list.Error, MessageType.Information);
                    Thread.Sleep(1000);
                }
            }


            // A timeout is reported as Information, not Error; the caller decides whether it fails
            // the test.
            if (!identification)
            {
                ReportProgress?.Invoke("USB TEST: USB IDENTIFICATION", "!USB DEVICE NOT RECOGNIZED!", MessageType.Information);
            }
            return identification;
        }

        /// <summary>
        /// This method configures gpio for USB power control and turns off both usb devices
        /// </summary>
        /// <returns></returns>
        private bool EnableGPIOControl(string gpioN)
        {
            this.ReportProgress?.Invoke("USB TEST: INIT GPIO control. . .", "", MessageType.Information);
            // Export is attempted only when the pin is not already listed, so an exported pin is
            // not exported again.
            if (!IsGPIOEnabled("14"))
            {
                CommandResult result = this._sshClient.GPIOControlInterface(gpioN, "export");
                if (!result.Success)
                {
                    ReportProgress?.Invoke("USB TEST: INIT GPIO control", "Init usb error (set gpio/export): " + result.Error, MessageType.Error);
                    return false;
                }
            }

            // Direction is set on every call, even when the pin was already exported, so the pin
            // is configured before PowerSwitch drives it.
            CommandResult result2 = this._sshClient.GPIOSignal(gpioN, "direction", "high");
            if (!result2.Success)
            {
                this.ReportProgress?.Invoke("USB TEST Init usb error (set gpio" + gpioN + "/direction): ", result2.Error, MessageType.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// This method controls the USB power
        /// </summary>
        /// <param name="value">0 to power on, 1 to power off</param>
        /// <returns></returns>
        private bool PowerSwitch(string gpioN, string value)
        {
            this.ReportProgress?.Invoke("USB TEST: POWERING. . .", "", MessageType.Information);
            // Power is active low: "0" switches on and any other value switches off, matching the
            // messages below.
            CommandResult result = this._sshClient.GPIOSignal(gpioN, "value", value);
            if (!result.Success)
            {
                this.ReportProgress?.Invoke("USB TEST:usb error (set gpio" + gpioN + "/value): ", result.Error, MessageType.Error);
                return false;
            }
            this.ReportProgress?.Invoke("USB TEST: POWERING", ("USB Powered " + (value == "0" ? "ON" : "OFF")), MessageType.Execution);
            return true;
        }



        /// <summary>
        /// Captures a snapshot from the target device
        /// </summary>
        /// <param name="ipAddr"></param>
        /// <returns>A byte array containing the snapshot</returns>
        private byte[] GetSnapshot(string ipAddr, int timeout)
        {
            // A short pause after power-up before the first request; on the GTM3 path no node
            // check runs, so this is the only wait there.
            Thread.Sleep(500);
            this.ReportProgress?.Invoke("USB TEST: GetSnapshot ", ("RUNNING ..."), MessageType.Information);
            Trace.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + ": RUNNING http://" + ipAddr + ":8080/?action=snapshot");

            try
            {
                // using standard C# methods with .NET assets
                using (var wc = new MyWebClient(timeout * 1000)) // used for milliseconds
                {
                    // Plain HTTP GET on port 8080 with action=snapshot. With a timeout of 5 the
                    // client waits at most 5000 ms per request.
                    byte[] data = wc.DownloadData("http://" + ipAddr + ":8080/?action=snapshot");
                    Trace.WriteLine(DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt") + ": OK");
                    return data;
                }
            }
            catch (Exception exc)
            {
                // Any failure, including a timeout, is logged and reported, and null is returned
                // instead of throwing.
                Trace.WriteLine(String.Format("{0}: ERROR {1} {2}", DateTime.Now.ToString("MM/dd/yyyy hh:mm:ss.fff tt"), exc.Message, exc.InnerException));
                ReportProgress?.Invoke("USB TEST: GetSnapshot ", ("Failed to get snapshot: " + exc.Message), MessageType.Error);
                return null;
            }
        }

        void DisableUsbDevice()
        {
            // Acts only when GPIO 14 is exported: drives it to "1" (off), then unexports it.
            // Command failures are reported, not thrown, so this can run from finally blocks.
            if (IsGPIOEnabled("14"))
            {
                this.PowerSwitch("14", "1");
                CommandResult result3 = this._sshClient.GPIOControlInterface("14", "unexport");
                if (!result3.Success)
                {
                    this.ReportProgress?.Invoke("USB TEST: echo 14 > / sys /class/gpio/unexport: ", result3.Error, MessageType.Error);
                }
            }
        }

        public void Cancel(bool cancelPending)
        {
            // Only a pending cancel powers the device off; otherwise nothing happens.
            if (cancelPending)
            {
                DisableUsbDevice();
            }
        }
    }
}
