/*
 * Programs and verifies an HCS08 microcontroller through a FlashRunner protocol.
 * BoardConfiguration selects the device, loads the FLASH image against the first memory map,
 * mass-erases, blank-checks and programs it, passing ActualMemoryRegions to Program.
 * AdditionalConfigurationCheck then selects the device again and verifies each region held in that
 * same collection. Both steps run inside a programming block that is always closed in a finally.
 * Protocol result errors are rethrown as BridgeException, with the wrapper's last error text
 * appended.
 */
using System;

using Sytavio.Bridge.Utilities;
using Sytavio.Bridge.Protocols;
using static Sytavio.Bridge.Algorithms.BoardRecovery.McuProgrammingAlgorithms;
using Sytavio.Bridge.ServiceData;

namespace Sytavio.Bridge.Algorithms.BoardRecovery.FlashRunner
{
    public class HCS08_Algorithm : FlashRunnerAlgorithm
    {
        private HCS08 hcs08 { get; set; }

        public HCS08_Algorithm(AbstractProtocol CommunicationProtocol, HCS08 sett, ISDFFactory sdfFactory)
            : base(sdfFactory)
        {
            // Any protocol other than FlashRunnerProtocol is rejected up front, because later
            // steps use FlashRunner-only members such as FR_Wrapper.
            if ((CommunicationProtocol == null) || !(CommunicationProtocol is FlashRunnerProtocol))
            {
                throw new BridgeException(SelRecord, "Bad communication protocol.");
            }

            this.Protocol = (FlashRunnerProtocol)CommunicationProtocol;

            this.hcs08 = sett;

            // SetMcuDevice parses this string back with Enum.Parse, so it must match an
            // FR_Algorithm member name or every later configuration call throws.
            this.AlgorithmName = this.hcs08.Settings.Algorithm.ToString();
            // Created empty here and passed to Program; verification later walks whatever regions
            // it holds.
            this.ActualMemoryRegions = new DataRegions();

            this.i32ExtraVerifyCoverage = 100;
            this.bReplaceFWAnyway = true;
            this.bVerifyAfterProgram = true;
            this.bProgramIdData = false;
        }

        public override void BoardConfiguration(ref int progrTime, ref int writeTime, ref int totalVerifyTime, ref int extraVerifyTime)
        {
            // The start time is taken before device setup, so the reported programming time covers
            // the whole sequence, not just the Program call.
            int currentTime = AbstractProtocol.GetMillisecondCount();

            try
            {
                SetMcuDevice();

                Protocol.SetFileToProgram(this.FLASHData.Buffer.ToArray(), this.ServiceDataFile.Maps[0]);

                Protocol.ResetDisplay();
                Protocol.StartProgrammingBlock();
                Protocol.MassErase(MemType.F);
                Protocol.BlankCheckFlash(this.ServiceDataFile.Maps[0]);
                Protocol.Program(FRB, FLASHData.MinAddress, this.ServiceDataFile.Maps[0], ActualMemoryRegions, ref progrTime, ref writeTime, ref totalVerifyTime);
            }
            catch (ProtocolResultException ex)
            {
                // Only ProtocolResultException is translated here; other exceptions propagate
                // unchanged, after the finally block runs.
                throw new BridgeException(SelRecord, AbstractProtocol.GetErrorString(ex.Result) + Environment.NewLine + Protocol.FR_Wrapper.GetLastError());
            }
            finally
            {
                Protocol.EndProgrammingBlock();
            }

            // This overwrites any progrTime value set by Program, but only on success, since a
            // throw skips this line.
            progrTime = AbstractProtocol.GetMillisecondCount() - currentTime;
        }

        private void SetMcuDevice()
        {
            // The device command list is built in a fixed order: device selection first, then each
            // electrical and timing parameter.
            FR_Algorithm fR_Algorithm = (FR_Algorithm)Enum.Parse(typeof(FR_Algorithm), this.AlgorithmName);
            Protocol.SetDevice(this.hcs08.Settings.DeviceName, new System.Collections.Generic.List<Command>()
            {
                new TCSETDEV(hcs08.Settings.Manufacturer, hcs08.Settings.DeviceName, fR_Algorithm),
                new TCSETPAR(FR_ParName.FOSC, hcs08.Settings.ui32Osc_Freq),
                new TCSETPAR(FR_ParName.FDIV, hcs08.Settings.ui32Osc_div),
                new TCSETPAR(FR_ParName.VDD, hcs08.Settings.ui32TargetVoltage),
                new TCSETPAR(FR_ParName.CLKOUT, hcs08.Settings.ui32ClkOut),
                new TCSETPAR(FR_ParName.RSTUP, hcs08.Settings.ui32RstUp),
                new TCSETPAR(FR_ParName.RSTDOWN, hcs08.Settings.ui32RstDown),
                new TCSETPAR(FR_ParName.PWDOWN, hcs08.Settings.ui32PwDown),
                new TCSETPAR(FR_ParName.PWUP, hcs08.Settings.ui32PwUp),
                new TCSETPAR(FR_ParName.BDM_ENTRY_MODE, hcs08.Settings.BackgroundMode),
                new TCSETPAR(FR_ParName.FLL_OSC, hcs08.Settings.ui32FLL_Osc)
            });
        }

        protected override void AdditionalConfigurationCheck(ref int verifyTime)
        {
            base.AdditionalConfigurationCheck(ref verifyTime);

            // Timing starts after the base check returns, so verifyTime excludes the base check's
            // own duration.
            int currentTime = AbstractProtocol.GetMillisecondCount();

            try
            {
                SetMcuDevice();

                // The device settings and image are applied again before verifying, the same way
                // BoardConfiguration does before programming.
                Protocol.SetFileToProgram(this.FLASHData.Buffer.ToArray(), this.ServiceDataFile.Maps[0]);
                Protocol.StartProgrammingBlock();

                foreach (DataRegion Region in ActualMemoryRegions)
                {
                    Protocol.VerifyDataRegion(FLASHData.MinAddress, this.ServiceDataFile.Maps[0], Region);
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

            verifyTime = AbstractProtocol.GetMillisecondCount() - currentTime;
        }
    }
}
