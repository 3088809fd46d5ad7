/*
 * Programs and verifies an HC08 microcontroller over FlashRunnerProtocol, using the record loaded
 * by the base class. BoardConfiguration configures the device, sends the image and tries each
 * possible ID code with a mass erase. It then blank-checks flash, trims the oscillator,
 * blank-checks EEPROM and programs each data region. AdditionalConfigurationCheck opens the port
 * through the base, repeats the device setup and file transfer, unlocks with the security code
 * read from the image itself and verifies each region. Both paths rewrap ProtocolResultException
 * as BridgeException and end the programming block in a finally.
 */
using System;
using System.Collections.Generic;
using Sytavio.Bridge.Devices;
using Sytavio.Bridge.ServiceData;
using Sytavio.Bridge.Devices.FlashRunner;
using Sytavio.Bridge.Protocols;
using Sytavio.Bridge.Utilities;
using static Sytavio.Bridge.Algorithms.BoardRecovery.McuProgrammingAlgorithms;

namespace Sytavio.Bridge.Algorithms.BoardRecovery.FlashRunner
{
    public class HC08_Algorithm : FlashRunnerAlgorithm
    {
        private HC08 hc08 { get; set; }

        /// <summary>
        /// Uses the one-argument base constructor and repeats its checks and options itself, so
        /// AlgorithmName comes from the HC08 settings and must name an FR_Algorithm member for
        /// SetMcuDevice to parse it.
        /// </summary>
        public HC08_Algorithm(AbstractProtocol CommunicationProtocol, HC08 sett, ISDFFactory sdfFactory)
            : base(sdfFactory)
        {
            if ((CommunicationProtocol == null) || (!(CommunicationProtocol is FlashRunnerProtocol)))
                throw new BridgeException(SelRecord, "Bad communication protocol.");
            Protocol = (FlashRunnerProtocol)CommunicationProtocol;
            hc08 = sett;
            AlgorithmName = hc08.Settings.Algorithm.ToString();
            ActualMemoryRegions = new DataRegions();
            i32ExtraVerifyCoverage = 100;
            bReplaceFWAnyway = true;
            bVerifyAfterProgram = true;
            bProgramIdData = false;
        }

        public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
        {
            int startTicks = AbstractProtocol.GetMillisecondCount();

            try
            {
                // Leaves a programming block open on success, and the commands below run inside
                // it.
                UnlockAndEraseMcuDevice();


                // Blank-checks every region of map 0, not only the regions that hold data.
                Protocol.BlankCheckFlash(ServiceDataFile.Maps[0]);


                // Sends no trim command when the trim frequency is null or 0.
                Protocol.TrimInternalOscillator(hc08.Settings.ui32Trim_Freq, hc08.Settings.ui32Trim_Address);
                Protocol.BlankCheck(MemType.E, hc08.Settings.ui32EEPROM_Start_Adresss, hc08.Settings.ui32EEPROM_Size);
                // Programs and verifies each data region; FLASHData.MinAddress turns physical
                // addresses into offsets into the sent image, and writeTime and totalVerifyTime
                // are added to.
                Protocol.Program(FRB, FLASHData.MinAddress, ServiceDataFile.Maps[0], ActualMemoryRegions, ref progrTime, ref writeTime, ref totalVerifyTime);
            }
            catch (ProtocolResultException ex)
            {
                // A BridgeException thrown by UnlockAndEraseMcuDevice is not caught here and
                // passes through unchanged, while the finally still runs.
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(ex.Result) + Environment.NewLine + Protocol.FR_Wrapper.GetLastError());

            }
            finally
            {
                // Ends whichever block is still open, on success or failure; the returned result
                // is ignored.
                Protocol.EndProgrammingBlock();
            }
            // Replaces the time Program added to progrTime with the elapsed time of the whole
            // sequence, erase and blank checks included.
            progrTime = AbstractProtocol.GetMillisecondCount() - startTicks;





        }

        private void UnlockAndEraseMcuDevice()
        {
            SetMcuDevice();
            // The image is sent once, before the ID code attempts, rather than per attempt.
            Protocol.SetFileToProgram(FLASHData.Buffer.ToArray(),ServiceDataFile.Maps[0]);

            int s = 0;
            bool IdCode_Error;

            // Each ID code gets its own programming block, and the first code whose mass erase
            // succeeds wins with its block left open. With three codes, failures at s = 0 and s =
            // 1 move on, and a failure at s = 2 ends the block and throws. An empty code list
            // returns at once without opening a block.
            foreach (string idCode in hc08.Settings.PossibleIDCodes)
            {
                IdCode_Error = false;
                // Errors from starting the block or setting the code are outside the try and stop
                // the loop at once.
                Protocol.StartProgrammingBlock();
                Protocol.SetSecurityByte(idCode);


                #region TRY FIRST EXECUTE MASS ERASE
                try
                {
                    MassErase();
                }
                catch (ProtocolResultException exc)
                {
                    if (exc.Result != ProtocolResult.OK)
                    {
                        if (s >= hc08.Settings.PossibleIDCodes.Length - 1)
                        {
                            Protocol.EndProgrammingBlock();
                            throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(exc.Result) + Environment.NewLine + Protocol.FR_Wrapper.GetLastError());
                        }
                        else
                        {

                            s += 1;
                            IdCode_Error = true;
                            Protocol.EndProgrammingBlock();
                        }
                    }
                }
                #endregion

                if (!IdCode_Error) return;
            }
        }

        protected override void AdditionalConfigurationCheck(ref int verifyTime)
        {
            // Opens the port and zeroes verifyTime; the timing below then counts only the
            // verification.
            base.AdditionalConfigurationCheck(ref verifyTime);
            int startTicks = AbstractProtocol.GetMillisecondCount();
            try
            {
                SetMcuDevice();
                Protocol.SetFileToProgram(FLASHData.Buffer.ToArray(), ServiceDataFile.Maps[0]);
                Protocol.StartProgrammingBlock();
                // Unlocks with the code stored in the image being verified rather than with the
                // list of possible ID codes.
                Protocol.SetSecurityByte(GetSecurityCode());
                foreach (DataRegion memRegion in ActualMemoryRegions)
                {
                    Protocol.VerifyDataRegion(FLASHData.MinAddress, ServiceDataFile.Maps[0], memRegion);
                }

            }
            catch (ProtocolResultException ex)
            {
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(ex.Result) + Environment.NewLine + Protocol.FR_Wrapper.GetLastError());
            }
            finally
            {
                Protocol.EndProgrammingBlock();

            }
            verifyTime = AbstractProtocol.GetMillisecondCount() - startTicks;

        }

        public void SetMcuDevice()
        {
            // Enum.Parse throws ArgumentException when AlgorithmName is not an FR_Algorithm member
            // name.
            FR_Algorithm parFR_Algorithm = (FR_Algorithm)Enum.Parse(typeof(FR_Algorithm), AlgorithmName);


            // TCSETDEV goes first, then the parameters in this order; the first failing command
            // throws and the rest are not sent.
            Protocol.SetDevice(
                hc08.Settings.DeviceName,
                new List<Command>
                {
                    new TCSETDEV(hc08.Settings.Manufacturer, hc08.Settings.DeviceName, parFR_Algorithm),
                    new TCSETPAR(FR_ParName.FOSC, hc08.Settings.ui32Osc_Freq),
                    new TCSETPAR(FR_ParName.FDIV, hc08.Settings.ui32Osc_div),
                    new TCSETPAR(FR_ParName.VDD, hc08.Settings.ui32TargetVoltage),
                    new TCSETPAR(FR_ParName.CLKOUT, hc08.Settings.ui32ClkOut),
                    new TCSETPAR(FR_ParName.RSTUP, hc08.Settings.ui32RstUp), 
                    new TCSETPAR(FR_ParName.RSTDOWN,  hc08.Settings.ui32RstDown),
                    new TCSETPAR(FR_ParName.PWDOWN,  hc08.Settings.ui32PwDown),
                    new TCSETPAR(FR_ParName.PWUP,  hc08.Settings.ui32PwUp)
                }
                );
        }

        private string GetSecurityCode()
        {
            int security_index = 0;
            byte[] SecurityCode = new byte[8];

            byte[] content = FLASHData.Buffer.ToArray();

            // Index into the image of address 0xFFF6; for example, MinAddress 0x8000 gives 0x7FF6.
            // The image must start at or below 0xFFF6 and hold bytes up to 0xFFFD.
            uint address = 0XFFF6 - FLASHData.MinAddress;
            for (uint j = address; j < address + 8; j++)
            {
                SecurityCode[security_index] = content[j];
                security_index++;
            }

            // The eight bytes become 16 uppercase hex digits once the dashes from
            // BitConverter.ToString are removed.
            return BitConverter.ToString(SecurityCode).Replace("-", "");
        }

        public void MassErase()
        {
            // Flash is always erased; EEPROM is erased as well only for the two listed devices.
            Protocol.MassErase(MemType.F);
            if (hc08.Settings.DeviceName == Utilities.Device.MC68HC908AZ60A || hc08.Settings.DeviceName == Utilities.Device.MC68HC908AB32)
            {
                Protocol.MassErase(MemType.E);
            }
        }

    }
}
