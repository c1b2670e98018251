using System;
using System.IO;
using System.Reflection;

namespace JalviTix.Business.SDK
{
    using Commands;
    using Commands.Implementation;
    using Data;
    using Helper;
    using IXMException;

    /// <summary>
    /// Represent the class responsible for sending hardware test to the device.
    /// </summary>
    public class HardwareTestManager
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HardwareTestManager"/> class.
        /// </summary>
        /// <param name="networkConnection">
        /// The network connection.
        /// </param>
        public HardwareTestManager(NetworkConnection networkConnection)
        {
            // The connection is stored without checks; a null connection fails only when a test is
            // first sent.
            this.Connection = networkConnection;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the connection
        /// </summary>
        public NetworkConnection Connection { get; set; }

        #endregion

        #region Public Methods

        /// <summary>
        /// The is LCD working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsLCDWorking(HardwareTestTarget target)
        {
            // Every pass/fail check below sends one test through Test and treats error code 0 as
            // working. Exceptions are not turned into false, so a failed transport throws instead
            // of reporting broken hardware.
            return this.Test(HardwareTestType.LCD, target).ErrorCode == 0;
        }

        /// <summary>
        /// The test_ touc h_ screen.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Test_TOUCH_SCREEN(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.TOUCH_SCREEN, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is proximity sensor working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsProximitySensorWorking(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.PROXIMITY, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is panel feedback working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsPanelFeedbackWorking(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.PANEL_FEEDBACK, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is reset button working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsResetButtonWorking(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.RESET_BUTTON, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is sensor 1 working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Test_SPI_1(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.SPI_1, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is sensor 2 working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Test_SPI_2(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.SPI_2, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is sensor 3 working.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Test_SPI_3(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.SPI_3, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is SPO1 working.
        /// </summary>
        public bool Test_SPO_1(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.SPO_1, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is SPO2 working.
        /// </summary>
        public bool Test_SPO_2(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.SPO_2, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is SPO3 working.
        /// </summary>
        public bool Test_SPO_3(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.SPO_3, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is relay normally closed working.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsRelayNormallyClosedWorking(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.RLY_NC, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is relay normally open working.
        /// </summary>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsRelayNormallyOpenWorking(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.RLY_NO, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is door fire io working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsDoorFireIOWorking(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.DOOR_FIRE_IO, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is door out io working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsDoorOutIOWorking(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.DOOR_OUT_IO, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is door status io working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsDoorStatusIOWorking(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.DOOR_STATUS_IO, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is door exit request io working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsDoorExitRequestIOWorking(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.DOOR_REX_IO, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is wiegand 1 working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Test_WIEGAND_IN(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.WIEGAND_IN, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is acp led 1 working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsACPLED_1_Working(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.ACP_LED_1, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is acp led 2 working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsACPLED_2_Working(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.ACP_LED_2, target).ErrorCode == 0;
        }

        /// <summary>
        /// The test_ serial.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Test_SERIAL(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.SERIAL, target).ErrorCode == 0;
        }

        /// <summary>
        /// The is r s 485 working.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool IsRS485Working(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.RS485, target).ErrorCode == 0;
        }

        /// <summary>
        /// The test_ temper.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Test_TEMPER(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.TEMPER, target).ErrorCode == 0;
        }

        /// <summary>
        /// The test_ wiegand out on device.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Test_WiegandOutOnDevice(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.WIEGAND_OUT_ON_DEVICE, target).ErrorCode == 0;
        }

        /// <summary>
        /// The test_ rtc.
        /// </summary>
        /// <param name="target">The target.</param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        public bool Test_RTC(HardwareTestTarget target)
        {
            return this.Test(HardwareTestType.RTC_Battery, target).ErrorCode == 0;
        }

        /// <summary>
        /// The test_ us b 1_ an d_ us b 2_ o n_ device.
        /// </summary>
        /// <param name="target">
        /// The target.
        /// </param>
        /// <param name="firstUSBIsWorking">
        /// The first usb is working. 
        /// </param>
        /// <param name="secondUSBIsWorking">
        /// The second usb is working.
        /// </param>
        public void Test_USB1AndUSB2OnDevice(HardwareTestTarget target, out bool firstUSBIsWorking, out bool secondUSBIsWorking)
        {
            // One round trip returns the results for both USB ports together.
            var response = this.Test(HardwareTestType.USB_1_AND_2_ON_DEVICE, target);
            // Only a 12-byte payload is trusted to hold both results; an error code, a missing
            // payload or any other length marks both ports as not working.
            if (response.ErrorCode == 0 && response.Payload != null && response.Payload.Length == 12)
            {
                // Byte 2 holds the first port's result and byte 8 the second's, six bytes apart in
                // the 12-byte payload, and only the value 1 counts as working.
                firstUSBIsWorking = response.Payload[2] == 1;
                secondUSBIsWorking = response.Payload[8] == 1;
            }
            else
            {
                // Both out parameters have to be assigned on every path, so this branch sets them
                // to false together.
                firstUSBIsWorking = secondUSBIsWorking = false;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// The test.
        /// </summary>
        /// <param name="type">
        /// The type.
        /// </param>
        /// <param name="target">
        /// The target.
        /// </param>
        /// <returns>
        /// The <see cref="IDataPacket"/> received from the device.
        /// </returns>
        private IDataPacket Test(HardwareTestType type, HardwareTestTarget target)
        {
            // Shared by every hardware test: serialize the test type and target, send the packet,
            // then wait for the matching reply.
            try
            {
                // The test type and target are sent as given; any checking of the pair is left to
                // the terminal's reply.
                var deviceInfoObj = new HardwareTest(type, target);
                var buffer = HardwareTest.Serialize(deviceInfoObj);
                // Hardware tests use NO_OPERATION as the data type; the work is chosen by the test
                // type inside the payload.
                var dataPacket = DataPacket.PrepareDataPacket(this.Connection.DeviceId, buffer, DataPacket.COMMAND_TYPE.HARDWARE_TEST, DataPacket.DATA_TYPE.NO_OPERATION);
                this.Connection.SendData(dataPacket);
                // The raw reply goes back to the caller so each public method can read both the
                // error code and the payload.
                return this.Connection.ReceiveData();
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Asks the terminal for its information and returns only the IP address, or null when the
        /// reply has no payload or no address tag.
        /// </summary>
        public string GetBeagleIPBySerialForIXMTester()
        {
            try
            {
                IDeviceInfo deviceInfo = null;

                // An empty request body; the command alone selects what the terminal returns.
                var dataPacket = DataPacket.PrepareDataPacket(this.Connection.DeviceId, new byte[0], DataPacket.COMMAND_TYPE.GET_BEAGLE_IP_BY_VALUE, DataPacket.DATA_TYPE.RETRIEVE_RESPONSE);
                this.Connection.SendData(dataPacket);                
                IDataPacket response = this.Connection.ReceiveData();
                // An empty or missing payload is treated as "no address" rather than as an error.
                if (response != null && response.Payload != null && response.Payload.Length > 0)
                {
                    deviceInfo = Deserializer(response.Payload);
                }
                return deviceInfo != null ? deviceInfo.IPAddress : null;
            }
            catch (IXMSDKException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Reads TLV entries from the buffer in order and keeps only the IP address; entries with
        /// other tags are read and skipped.
        /// </summary>
        internal static IDeviceInfo Deserializer(byte[] buffer)
        {
            var deviceInfo = new DeviceInfo();

            // Entries are read until the buffer ends, however many there are.
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Each pass consumes one full TLV entry (tag, length, value), so the stream
                    // position moves past every entry whether or not its tag is used.
                    while (true)
                    {
                        // Stops at the end of the buffer.
                        if (br.BaseStream.Position >= br.BaseStream.Length)
                        {
                            break;
                        }

                        // The value is always read, even for unused tags, to keep the reader lined
                        // up with the next entry.
                        var tag = TLVSerializer.ReadTag(br);
                        var payload_len = TLVSerializer.ReadPayLoadLength(br);
                        var pay_load = TLVSerializer.ReadPayLoad(br, payload_len);

                        // Only tag 0x09 is used; if it appears more than once, the last occurrence
                        // wins.
                        if (tag == 0x09)
                        {
                            // The first four bytes of the value are read as a 32-bit number and
                            // converted to an address string; a value shorter than four bytes
                            // throws, and the exception is wrapped by the caller.
                            deviceInfo.IPAddress = TLVSerializer.ParseIntToIPAddress((int)BitConverter.ToUInt32(pay_load, 0));
                        }
                    }
                }
            }
            return deviceInfo;
        }

        #endregion
    }
}
