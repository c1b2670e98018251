using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace JalviTix.Business.SDK
{
    /// <summary>
    /// Each method below sends exactly one request to NetworkConnection and then reads exactly one
    /// reply. Nothing in this class serializes calls, so concurrent calls on one connection are not
    /// kept apart here.
    /// </summary>
    public class SmartCardManager
    {
        /// <summary>
        /// Tag searched for in the status reply of the set and restore methods that return
        /// Convert.ToBoolean of a TLV.
        /// </summary>
        private const byte ReadSmartCardTag = 2;
        public SmartCardManager(NetworkConnection networkConnection)
        {
            // The connection is not checked for null here. A null connection fails on first use,
            // with NetworkConnection.DeviceId.
            NetworkConnection = networkConnection;
        }

        public NetworkConnection NetworkConnection { get; set; }

        /// <summary>
        /// Reads the smart card serial number information
        /// </summary>
        /// <returns>The serial number of the current smart card</returns>
        public ISmartCardSettings ReadSmartCardSerialNumber()
        {
            // Empty payload; this request carries only the command and the last PrepareDataPacket
            // argument.
            byte[] data = new byte[0];

            IDataPacket dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardSerialNumberRead, 131072u);
            NetworkConnection.SendData(dataPacket);
            IDataPacket returnPacket = NetworkConnection.ReceiveData();

            // A null reply from ReceiveData, or a payload the deserializer rejects, is not
            // wrapped: this method has no try block.
            return SmartCardSettings.DeSerialzeSmartcardSerialNumberRead(returnPacket.Payload);
        }

        /// <summary>
        /// Reads the number of the current QR card.
        /// </summary>
        /// <returns>The number of the current QR card</returns>
        public string ReadQRCard()
        {
            try
            {
                // The same tag value both goes into the request TLV and is looked up in the reply.
                byte tagname = 1;
                // The request holds one TLV built from the value 2 and tagname.
                byte[] data = TLVSerializer.WriteTLV<int>(2, tagname);

                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.QRCardRead, 131072u);
                NetworkConnection.SendData(dataPacket);
                var returnPacket = NetworkConnection.ReceiveData();

                byte[] outputByte = TLVSerializer.ReadSingleTLV(returnPacket.Payload, tagname);

                // BitConverter needs at least 8 bytes from offset 0, or it throws
                // ArgumentException, which the catch below wraps. The bytes are read in the
                // machine's byte order. On a little-endian host, 01 00 00 00 00 00 00 00 yields 1,
                // and 00 01 00 00 00 00 00 00 yields 256.
                var decNum = BitConverter.ToUInt64(outputByte, 0);

                // Invariant culture gives plain digits with no group separators, whatever the
                // thread culture. For example, 1234567 stays "1234567".
                return decNum.ToString(CultureInfo.InvariantCulture);

            }
            catch (IXMSDKException)
            {
                // SDK exceptions pass through unchanged, so their message and type are not wrapped
                // twice.
                throw;
            }
            catch (Exception ex)
            {
                // Any other failure (I/O, parsing, conversion) becomes an IXMSDKException. The
                // original is kept as InnerException.
                throw new IXMSDKException(ex.Message, ex);
            }
        }

        /// <summary>
        /// Reads the smart card information
        /// </summary>
        /// <returns>Details about the current smart card</returns>
        public ISmartCardSettings ReadSmartCard()
        {
            try
            {
                // Empty payload; the device reports the card currently presented.
                byte[] data = new byte[0];

                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                    (uint)SmartCardCommand.SmartCardRead, 131072u);
                NetworkConnection.SendData(dataPacket);
                var returnPacket = NetworkConnection.ReceiveData();

                return SmartCardSettings.DeSerialzeSmartcardRead(returnPacket.Payload);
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
        /// Set the smart card serial number byte order on the device.
        /// </summary>
        /// <returns>True if the setting operation was successful</returns>
        public bool SetSmartCardByteOrder(SmartcardOrder isSmartcardByteOrderMSB, SmartcardOrder isSmartcardBitOrderMSB)
        {
            try
            {
                // Only the two order fields are set; other settings stay at their defaults and are
                // not sent by this call unless the serializer includes them.
                SmartCardSettings smartCardSettings = new SmartCardSettings
                {
                    ByteOrder = isSmartcardByteOrderMSB,
                    BitOrder = isSmartcardBitOrderMSB
                };

                // The serialized settings go out with 65538u, not the 65536u used by the plain
                // store methods.
                byte[] data = SmartCardSettings.SerializeCSNByteOrderFetch(smartCardSettings);

                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                    (uint)SmartCardCommand.SmartCardSerialNumberSet,
                    65538u);
                NetworkConnection.SendData(dataPacket);

                var returnPacket = NetworkConnection.ReceiveData();

                // Success is taken from the status TLV with tag ReadSmartCardTag, not from the
                // mere presence of a reply.
                return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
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
        /// Reads the smart card serial number byte order
        /// </summary>
        /// <returns>The current smart card serial number byte order</returns>
        public ISmartCardSettings ReadSmartCardByteOrder()
        {
            byte[] data = new byte[0];

            // Same command as SetSmartCardByteOrder; only 131072u makes this a read.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardSerialNumberSet, 131072u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return SmartCardSettings.DeSerialzeCSNByteOrder(returnPacket.Payload);
        }

        /// <summary>
        /// Restores the smart card serial number byte order
        /// </summary>
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreSmartCardByteOrder()
        {
            byte[] data = new byte[0];

            // Same command again; 196608u asks for the restore. No settings are sent.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardSerialNumberSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
        }

        /// <summary>
        /// Set the smart card keys and corresponding values.
        /// </summary>
        /// <param name="smartCardSettings">Details about the custom smart cards</param>
        /// <returns>True if the setting operation was successful</returns>
        public bool SetSmartCardKeys(ISmartCardSettings smartCardSettings)
        {
            // Trace output only; it does not affect the result.
            System.Diagnostics.Trace.WriteLine("Set Smart Card Key");

            // The key settings are serialized before any traffic, so a serializer failure sends
            // nothing.
            byte[] data = SmartCardSettings.SerializeSetSmartcardKey(smartCardSettings);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardKeySet,
                65537u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            // Success means only that a reply with a payload arrived. The payload content is not
            // inspected, so a device-side rejection that still returns a payload reports true.
            if (returnPacket == null || returnPacket.Payload == null)
            {
                System.Diagnostics.Trace.WriteLine("Failed to receive Payload for SetSmartCardKeys");
                return false;
            }
            else
            {
                System.Diagnostics.Trace.WriteLine("Payload recieved successfully for SetSmartCardKeys");
                return true;
            }
                
        }

        /// <summary>
        /// Restore the smart card keys
        /// </summary>        
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreSmartCardKeys()
        {
            // Restore sends no key data; the same command as SetSmartCardKeys is selected by
            // 196608u.
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardKeySet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            // True whenever any payload came back; its content is not checked.
            return (returnPacket != null && returnPacket.Payload != null) ? true : false;

        }

        /// <summary>
        /// Writes user data to a smart card.
        /// </summary>        
        /// <param name="userRecord">Information about the smart card user</param>
        /// <returns>Information about card</returns>
        /// <exception cref="IXMSDKException">Thrown if the user record id or the first name is empty</exception>
        public ISmartCardSettings WriteOnSmartcard(ISmartcardUserRecord userRecord)
        {
            // Validation runs before serialization and before any traffic, so invalid input sends
            // nothing. UserRecordId and FirstName must both be non-empty. A null userRecord itself
            // throws NullReferenceException here, not IXMSDKException.
            if (string.IsNullOrEmpty(userRecord.UserRecordId) || string.IsNullOrEmpty(userRecord.FirstName))
            {
                throw new IXMSDKException("Invalid Data");
            }

            byte[] data = SmartcardUserRecord.SerializeSmartcard(userRecord);

            // Writing uses the SmartCardWrite command with 65538u; ResetSmartCard uses the same
            // command with 196608u.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardWrite,
                65538u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            // The reply is decoded with the same deserializer as ReadSmartCard, so the caller gets
            // the card state the device reports after the write.
            return (SmartCardSettings.DeSerialzeSmartcardRead(returnPacket.Payload));
        }

        /// <summary>
        /// Resets the smart card
        /// </summary>
        /// <returns>Information about smart card</returns>
        public ISmartCardSettings ResetSmartCard()
        {
            byte[] data = new byte[0];

            // Reset shares SmartCardWrite with WriteOnSmartcard; only 196608u and the empty
            // payload tell them apart.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardWrite,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (SmartCardSettings.DeSerialzeSmartcardRead(returnPacket.Payload));
        }

        /// <summary>
        /// Restores the smart card layout for the given card type
        /// </summary>
        /// <param name="cardType">Card memory type</param>
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreSmartCardLayout(int cardType)
        {
            // The card type selects which layout is restored. It is the only restore in this class
            // that sends a payload.
            byte[] data = SmartCardSettings.SerializeSmartCardType((int)cardType);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.CustomLayoutSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (returnPacket != null && returnPacket.Payload != null) ? true : false;
        }

        /// <summary>
        /// Get Retrive Smart Card Layout
        /// </summary>
        /// <returns>Layout information about current smart card</returns>
        public ISmartCardSettings RetrieveSmartCardLayout()
        {
            byte[] data = new byte[0];

            // Empty request; the layout returned is whatever the device currently holds.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.CustomLayoutSet,
                131072u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (SmartCardSettings.DeserializeSmartCardLayout(returnPacket.Payload));
        }

        /// <summary>
        /// Store smart card layout
        /// </summary>        
        /// <param name="obj">Custom smart card details</param>
        public void StoreSmartCardLayout(ISmartCardSettings obj)
        {
            // Serialized before sending, so a failure in the serializer leaves the device
            // untouched.
            byte[] data = SmartCardSettings.SerializeSmartCardLayout(obj);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.CustomLayoutSet,
                65536u);
            NetworkConnection.SendData(dataPacket);

            // The reply is received but not examined. Each send is thus matched by one receive,
            // and this method reports no result to the caller.
            var returnPacket = NetworkConnection.ReceiveData();
        }

        /// <summary>
        /// Restore the DES fire smart card settings
        /// </summary>        
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreDESFireSmartCardSettings()
        {
            byte[] data = new byte[0];

            // Same command as Retrieve and StoreDESFireSmartCardSettings; 196608u selects restore.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.DESFireSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (returnPacket != null && returnPacket.Payload != null) ? true : false;

        }

        /// <summary>
        /// Retrieves the DES fire smart card settings
        /// </summary>
        /// <returns>DES fire smart card settings</returns>
        public ISmartCardSettings RetrieveDESFireSmartCardSettings()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.DESFireSet,
                131072u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (SmartCardSettings.DeserializeDESFireSmartCard(returnPacket.Payload));

        }

        /// <summary>
        /// Stores the DES fire smart card settings
        /// </summary>       
        /// <param name="obj">Custom smart card detail</param>
        public void StoreDESFireSmartCardSettings(ISmartCardSettings obj)
        {
            byte[] data = SmartCardSettings.SerializeDESFireSmartCard(obj);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.DESFireSet,
                65536u);
            NetworkConnection.SendData(dataPacket);

            // Reply consumed and ignored; the store outcome is not reported.
            var returnPacket = NetworkConnection.ReceiveData();

        }

        /// <summary>
        /// Format DESFireSmartCard
        /// </summary>
        /// <returns>Information about card after formatting</returns>
        public ISmartCardSettings FormatDESFireSmartCard()
        {
            byte[] data = new byte[0];

            // Formatting uses DESFireWrite, not DESFireSet, with 196608u. The reply is decoded as
            // a smart card read.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.DESFireWrite,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (SmartCardSettings.DeSerialzeSmartcardRead(returnPacket.Payload));
        }

        /// <summary>
        /// Restore the iclass smart card settings
        /// </summary>        
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreiClassSmartCardSettings()
        {
            byte[] data = new byte[0];

            // IClassSet is shared by restore, retrieve and store; only the last argument differs.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.IClassSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (returnPacket != null && returnPacket.Payload != null) ? true : false;

        }

        /// <summary>
        /// Retrieves the iclass smart card settings
        /// </summary>
        /// <returns>iclass smart card settings</returns>
        public ISmartCardSettings RetrieveiClassSmartCardSettings()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.IClassSet,
                131072u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (SmartCardSettings.DeserializeIClassSmartCard(returnPacket.Payload));

        }

        /// <summary>
        /// Stores the iclass smart card settings
        /// </summary>        
        /// <param name="obj">Custom smart card details</param>
        public void StoreiClassSmartCardSettings(ISmartCardSettings obj)
        {
            byte[] data = SmartCardSettings.SerializeIClassSmartCard(obj);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.IClassSet,
                65536u);
            NetworkConnection.SendData(dataPacket);

            // Reply consumed and ignored; the store outcome is not reported.
            var returnPacket = NetworkConnection.ReceiveData();
        }

        /// <summary>
        /// Secures the smart card. 
        /// </summary>
        /// <returns>True if the setting operation was successful</returns>
        public bool SecureSmartCard()
        {
            // No payload. Securing is requested with SmartCardSecure and 196608u, and applies to
            // the card currently presented.
            byte[] data = new byte[0];
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardSecure,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            // True whenever any payload returned; the payload is not decoded.
            return (returnPacket != null && returnPacket.Payload != null) ? true : false;
        }

        /// <summary>
        /// Revoke smartcard 
        /// </summary>
        /// <param name="lstSmartcard">List of smart cards to revoke</param>
        /// <returns>True if the setting operation was successful</returns>
        public bool RevokeSmartcard(List<ISmartCardSettings> lstSmartcard)
        {
            // Revoke and unrevoke share this serializer and this command. Only 65538u versus
            // 196610u decides whether the listed cards are revoked or unrevoked.
            byte[] data = SmartCardSettings.SerializeRevokeList(lstSmartcard);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardSerialNumberRevoke,
                65538u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (returnPacket != null && returnPacket.Payload != null) ? true : false;
        }

        /// <summary>
        /// Unrevoke smartcard 
        /// </summary>
        /// <param name="lstSmartcard">List of smart cards to unrevoke</param>
        /// <returns>True if the setting operation was successful</returns>
        public bool UnRevokeSmartcard(List<ISmartCardSettings> lstSmartcard)
        {
            byte[] data = SmartCardSettings.SerializeRevokeList(lstSmartcard);

            // 196610u is used only here. Swapping it with the value in RevokeSmartcard inverts the
            // operation.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardSerialNumberRevoke,
                196610u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (returnPacket != null && returnPacket.Payload != null) ? true : false;
        }

        /// <summary>
        /// Retrieve revoked Smartcard Information.
        /// </summary>
        /// <param name="startIndex">Index of the first revoked smartcard in the range under query.</param>
        /// <param name="endIndex">Index of the last revoked smartcard in the range under query.</param>
        /// <returns>Detailed information about the revoked smartcards </returns>
        public ICollection<ISmartCardSettings> RetrieveRevokedSmartcard(int startIndex, int endIndex)
        {
            // Trace output only.
            System.Diagnostics.Trace.WriteLine(
                "Entered in Retrieve smartcard revoke by index. Start index is: " + startIndex + " end index is: " + endIndex);

            // The range is sent as given. Order and bounds are left to the device, and nothing
            // checks that startIndex is not greater than endIndex.
            SmartCardSettings fragment = new SmartCardSettings
            {
                StartIndex = startIndex,
                EndIndex = endIndex
            };

            byte[] data = SmartCardSettings.SerailizeRevokeListFetch(fragment);

            // 131074u is shared with GetRevokedSmartcardCount but sent with
            // SmartCardSerialNumberRevoke. The command value is what separates a range fetch from
            // a count.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
            (uint)SmartCardCommand.SmartCardSerialNumberRevoke,
            131074u);
            NetworkConnection.SendData(dataPacket);
            var returnPacket = NetworkConnection.ReceiveData();

            // The collection holds whatever entries the device returned for the range.
            return SmartCardSettings.DeserializeRevokedSmartcardCollection(returnPacket.Payload);
        }

        /// <summary>
        /// Gets revoke smartcard count.
        /// </summary>
        /// <returns>Total count of the revoked smardcard </returns>
        public int GetRevokedSmartcardCount()
        {
            System.Diagnostics.Trace.WriteLine("Entered in Retrieve revoked smartcard count");

            // Count query: empty payload, its own command SmartCardSerialNumberRevokeCount, and
            // 131074u.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0],
            (uint)SmartCardCommand.SmartCardSerialNumberRevokeCount,
            131074u);
            NetworkConnection.SendData(dataPacket);
            var returnPacket = NetworkConnection.ReceiveData();

            // The count is the first 4 bytes of the TLV with tag 18, read as an unsigned value in
            // machine byte order. A TLV shorter than 4 bytes throws. Values above int.MaxValue
            // wrap negative when cast. For example, 0x80000000 becomes -2147483648.
            int revokedSmartcardCount = (int)BitConverter.ToUInt32(TLVSerializer.ReadSingleTLV(returnPacket.Payload, 18), 0);

            // Formatted with invariant culture, so the trace has no culture-specific separators.
            System.Diagnostics.Trace.WriteLine("The total revoked smartcard count is : " + revokedSmartcardCount.ToString(CultureInfo.InvariantCulture));
            return revokedSmartcardCount;
        }

        /// <summary>
        /// Restores the smart card key settings
        /// </summary>
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreSmartCardKeySettings()
        {
            byte[] data = new byte[0];

            // Key settings use SmartCardCommandSet, separate from SmartCardKeySet used by
            // SetSmartCardKeys and RestoreSmartCardKeys.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardCommandSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (returnPacket != null && returnPacket.Payload != null) ? true : false;
        }

        /// <summary>
        /// Retrives the smart card key settings
        /// </summary>     
        /// <returns>Details about the current smart card key settings</returns>
        public ISmartCardSettings RetrieveSmartCardKeySettings()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardCommandSet,
                131072u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (SmartCardSettings.DeserializeSmartCardKeySettings(returnPacket.Payload));
        }

        /// <summary>
        /// Stores the smart card key settings
        /// </summary>        
        /// <param name="obj">Details about custom smart card key settings</param>
        public void StoreSmartCardKeySettings(ISmartCardSettings obj)
        {
            byte[] data = SmartCardSettings.SerializeSmartCardKeySettings(obj);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardCommandSet,
                65536u);
            NetworkConnection.SendData(dataPacket);

            // Reply consumed and ignored; the store outcome is not reported.
            var returnPacket = NetworkConnection.ReceiveData();
        }

        /// <summary>
        /// Set the smart card Preferences.
        /// </summary>
        /// <param name="smartCardPreferences">Smart card preferences to set.</param>
        /// <returns>True if the setting operation was successful</returns>
        public bool SetSmartCardPreferences(byte[] smartCardPreferences)
        {
            try
            {
                // Only the preferences bytes are set. The array is passed to the serializer as
                // given, including null or empty.
                SmartCardSettings smartCardSettings = new SmartCardSettings
                {
                    SmartCardPreferences = smartCardPreferences
                };

                byte[] data = SmartCardSettings.SerializeSmartCardPreferences(smartCardSettings);

                // Preferences are set with 65538u, like the other set methods that return a status
                // TLV.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                    (uint)SmartCardCommand.SmartCardPreferencessSet,
                    65538u);
                NetworkConnection.SendData(dataPacket);

                var returnPacket = NetworkConnection.ReceiveData();

                return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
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
        /// Restores the smart preferences
        /// </summary>
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreSmartPreferences()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardPreferencessSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            // Unlike the restores that only test for a payload, this one reads the status TLV. If
            // tag ReadSmartCardTag is absent, the failure is not wrapped, since there is no try
            // block.
            return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
        }

        /// <summary>
        /// Gets the smart card preferences.
        /// </summary>
        /// <returns>Smart card preferences</returns>
        public ISmartCardSettings RetrieveSmartCardPreferences()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardPreferencessSet,
                131072u);
            NetworkConnection.SendData(dataPacket);
            var returnPacket = NetworkConnection.ReceiveData();

            return (SmartCardSettings.DeserializeSmartCardPreferences(returnPacket.Payload));
        }

        /// <summary>
        /// Set smart card PACS
        /// </summary>
        /// <param name="isSmartPACS">Smart card PACS setting</param>
        /// <returns>True if the setting operation was successful</returns>
        public bool SetSmartCardPACS(bool isSmartPACS)
        {
            try
            {
                // The bool is carried in SmartCardPACS and serialized by SerializeSmartCardPACS.
                SmartCardSettings smartCardSettings = new SmartCardSettings
                {
                    SmartCardPACS = isSmartPACS
                };

                byte[] data = SmartCardSettings.SerializeSmartCardPACS(smartCardSettings);

                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                    (uint)SmartCardCommand.SmartCardPACSSet,
                    65538u);
                NetworkConnection.SendData(dataPacket);

                var returnPacket = NetworkConnection.ReceiveData();

                return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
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
        /// Gets the smart card PACS
        /// </summary>
        /// <returns>Smart card PACS settings</returns>
        public ISmartCardSettings RetrieveSmartCardPACS()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardPACSSet,
                131072u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return SmartCardSettings.DeserializeSmartCardPACS(returnPacket.Payload);
        }

        /// <summary>
        /// Restores the smart PACS
        /// </summary>
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreSmartPACS()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardPACSSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            // Status read from the tag ReadSmartCardTag TLV, as in RestoreSmartPreferences.
            return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
        }

        /// <summary>
        /// Restores the SEOS Config Settings
        /// </summary>
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreSEOSConfigSettings()
        {
            byte[] data = new byte[0];

            // SEOS config uses SEOSConfigSet for all three operations; 196608u selects restore.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SEOSConfigSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (returnPacket != null && returnPacket.Payload != null) ? true : false;

        }

        /// <summary>
        /// Get Retrive SEOS Config Settings
        /// </summary>
        /// <returns>SEOS Config Settings</returns>
        public ISEOSConfigSettings RetrieveSEOSConfigSettings()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SEOSConfigSet,
                131072u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            // Decoded by SEOSConfigSettings, not SmartCardSettings, so the return type differs
            // from the other retrieve methods.
            return (SEOSConfigSettings.DeserializeSEOSConfigSettings(returnPacket.Payload));

        }

        /// <summary>
        /// Stores the SEOS Config Settings
        /// </summary>
        /// <param name="obj">SEOS config settings</param>
        public void StoreSEOSConfigSettings(ISEOSConfigSettings obj)
        {
            byte[] data = SEOSConfigSettings.SerializeSEOSConfigSettings(obj);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SEOSConfigSet,
                65536u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();
        }

        /// <summary>
        /// Get Retrive SEOS card load key
        /// </summary>
        /// <returns>SEOS card load key information</returns>
        public ISEOSCardLoadKey RetrieveSEOSCardLoadKey()
        {
            byte[] data = new byte[0];

            // The card load key has its own command, SEOSCardLoadKeySet, separate from
            // SEOSConfigSet.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SEOSCardLoadKeySet,
                131072u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (SEOSCardLoadKey.DeserializeSEOSCardLoadKey(returnPacket.Payload));
        }

        /// <summary>
        /// Restores the SEOS card load key
        /// </summary>
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreSEOSCardLoadKey()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SEOSCardLoadKeySet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (returnPacket != null && returnPacket.Payload != null) ? true : false;

        }

        /// <summary>
        /// Stores the SEOS card load key
        /// </summary> 
        /// <param name="obj">SEOS card load</param>
        public void StoreSEOSCardLoadKey(ISEOSCardLoadKey obj)
        {
            byte[] data = SEOSCardLoadKey.SerializeSEOSCardLoadKey(obj);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SEOSCardLoadKeySet,
                65536u);
            NetworkConnection.SendData(dataPacket);

            // Reply consumed and ignored; whether the key was accepted is not reported.
            var returnPacket = NetworkConnection.ReceiveData();
        }

        /// <summary>
        /// Set smart card HF protocol
        /// </summary>
        /// <param name="smartcardHFProtocol">Sets the HF protocol</param>
        /// <returns>True if the setting operation was successful</returns>
        public bool StoreSmartCardHFProtocol(SmartcardHFProtocol smartcardHFProtocol)
        {
            try
            {
                // The HF protocol value is carried in the HIDDisabled field, and
                // SerializeSmartCardHIDDisabled writes it.
                SmartCardSettings smartCardSettings = new SmartCardSettings()
                {
                    HIDDisabled = smartcardHFProtocol
                };

                byte[] data = SmartCardSettings.SerializeSmartCardHIDDisabled(smartCardSettings);

                // SmartCardDisableSet is the command for the HF protocol set, retrieve and
                // restore.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                    (uint)SmartCardCommand.SmartCardDisableSet,
                    65538u);
                NetworkConnection.SendData(dataPacket);

                var returnPacket = NetworkConnection.ReceiveData();

                return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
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
        /// Gets the smart card HIDDisabled
        /// </summary>
        /// <returns>Current smart card disabled settings</returns>
        public ISmartCardSettings RetrieveSmartCardHFProtocol()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardDisableSet,
                131072u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            // Decoded with DeserializeHIDDisabled, matching the field the store method fills.
            return SmartCardSettings.DeserializeHIDDisabled(returnPacket.Payload);
        }

        /// <summary>
        /// Restores the smart card HF protocol
        /// </summary>
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreSmartCardHFProtocol()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardDisableSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
        }

        /// <summary>
        /// Stores the smart card RF protocol
        /// </summary>
        /// <param name="smartcardRFProtocol">Sets the smart card RF protocol</param>
        /// <returns>True if the setting operation was successful</returns>
        public bool StoreSmartCardRFProtocol(SmartcardRFProtocol smartcardRFProtocol)
        {
            try
            {
                // The RF protocol has its own settings type and serializer, separate from
                // SmartCardSettings.
                SmartCardRFProtocolSettings smartCardSettings = new SmartCardRFProtocolSettings
                {
                    ActiveRFProtocol = smartcardRFProtocol
                };

                byte[] data = SmartCardRFProtocolSettings.SerializeSmartCardRFProtocol(smartCardSettings);

                // Sent with 65538u and checked through the status TLV, like the other set methods
                // that return bool.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                    (uint)SmartCardCommand.SmartCardRFProtocolSet,
                    65538u);
                NetworkConnection.SendData(dataPacket);

                var returnPacket = NetworkConnection.ReceiveData();

                return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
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
        /// Retrieve smart card RF protocol
        /// </summary>
        /// <returns>Details about the active smart card RF protocol</returns>
        public ISmartCardRFProtocolSettings RetrieveSmartCardRFProtocol()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardRFProtocolSet,
                131072u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return SmartCardRFProtocolSettings.DeserializeSmartCardRFProtocol(returnPacket.Payload);
        }

        /// <summary>
        /// Restores the smart card RF protocol
        /// </summary>
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreSmartCardRFProtocol()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.SmartCardRFProtocolSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
        }

        /// <summary>
        /// Store the Mobile Access settings on the given HID readers.
        /// </summary>
        /// <param name="objHIDMobileAccess">Details about the cards</param>
        /// <exception cref="IXMSDKException">When an error occurs</exception>
        public void StoreHIDMobileAccessSetting(IHIDMobileAccess objHIDMobileAccess)
        {
            try
            {
                // Serialization sits inside the try block, so serializer failures also surface as
                // IXMSDKException.
                byte[] data = HIDMobileAccess.Serialize(objHIDMobileAccess);

                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                    (uint)SmartCardCommand.HIDMobileAccessSet,
                    65536u);
                NetworkConnection.SendData(dataPacket);

                // Reply consumed and ignored. Only exceptions signal failure from this method.
                var returnPacket = NetworkConnection.ReceiveData();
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
        /// Retrieve the current Mobile Access settings from HID readers.
        /// </summary>
        /// <returns>Details about the HID mobile device access</returns>
        /// <exception cref="IXMSDKException">When an error occurs</exception>
        public IHIDMobileAccess RetrieveHIDMobileAccessSetting()
        {
            try
            {
                // Empty request; 131072u selects retrieve on HIDMobileAccessSet.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0],
                    (uint)SmartCardCommand.HIDMobileAccessSet,
                    131072u);
                NetworkConnection.SendData(dataPacket);

                var returnPacket = NetworkConnection.ReceiveData();

                return HIDMobileAccess.Deserialize(returnPacket.Payload);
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
        /// Restore Mobile Access settings on HID readers that support the feature.
        /// </summary>
        /// <returns>True, if restore the HID mobile device access settings</returns>
        /// <exception cref="IXMSDKException">When an error occurs</exception>
        public bool RestoreHIDMobileAccessSetting()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0],
                    (uint)SmartCardCommand.HIDMobileAccessSet,
                    196608u);
                NetworkConnection.SendData(dataPacket);

                var returnPacket = NetworkConnection.ReceiveData();

                // Success comes from the status TLV. Any failure in reading it is wrapped by the
                // catch below.
                return Convert.ToBoolean(TLVSerializer.ReadSingleTLV(returnPacket.Payload, ReadSmartCardTag));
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
        /// Restores default Mifare Desfire custom layout settings.
        /// </summary>
        /// <returns>True if the restore operation was successful</returns>
        public bool RestoreMifareDesfireCustomLayout()
        {
            byte[] data = new byte[0];

            // MifareDesfireCustomLayoutSet is separate from CustomLayoutSet and DESFireSet; each
            // keeps its own settings.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.MifareDesfireCustomLayoutSet,
                196608u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();

            return (returnPacket != null && returnPacket.Payload != null) ? true : false;

        }

        /// <summary>
        /// Gets Mifare Desfire custom layout settings.
        /// </summary>
        /// <returns>Details about the Mifare desfire layout</returns>
        public IMifareDesfireCustomLayout RetrieveMifareDesfireCustomLayout()
        {
            byte[] data = new byte[0];

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.MifareDesfireCustomLayoutSet,
                131072u);
            NetworkConnection.SendData(dataPacket);
            var returnPacket = NetworkConnection.ReceiveData();

            // Deserializer, not Deserialize, is the member name on MifareDesfireCustomLayout.
            return (MifareDesfireCustomLayout.Deserializer(returnPacket.Payload));

        }

        /// <summary>
        /// Stores the Mifare Desfire custom layout settings.
        /// </summary>
        /// <param name="obj">Details about the mifare desfire layout</param>
        public void StoreMifareDesfireCustomLayout(IMifareDesfireCustomLayout obj)
        {
            byte[] data = MifareDesfireCustomLayout.Serialize(obj);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.MifareDesfireCustomLayoutSet,
                65536u);
            NetworkConnection.SendData(dataPacket);

            // Reply consumed and ignored; the store outcome is not reported.
            var returnPacket = NetworkConnection.ReceiveData();
        }


        /// <summary>
        /// Stores the reader configuration settings.
        /// </summary>
        /// <param name="obj">Smart card configuration data</param>
        public void StoreReaderConfigurationSettings(IReaderConfiguration obj)
        {
            byte[] data = ReaderConfiguration.SerializeReaderConfigurationSettings(obj);

            // Reader configuration is only stored here; no retrieve or restore for
            // ReaderConfigurationSet is sent from this class.
            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.ReaderConfigurationSet,
                65536u);
            NetworkConnection.SendData(dataPacket);

            // Reply consumed and ignored.
            var returnPacket = NetworkConnection.ReceiveData();
        }


        /// <summary>
        /// Stores the mifare classic custom configuration.
        /// </summary>
        /// <param name="obj">Smart card configuration data</param>
        public void StoreMiFAREClassicCustomConfiguration(IMiFAREClassicCustomConfiguration obj)
        {
            // Not inside a try block, unlike the matching retrieve and restore, so failures here
            // are not wrapped as IXMSDKException.
            byte[] data = MiFAREClassicCustomConfiguration.Serialize(obj);

            var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, data,
                (uint)SmartCardCommand.MiFAREClassicCustomConfigurationSet,
                65536u);
            NetworkConnection.SendData(dataPacket);

            var returnPacket = NetworkConnection.ReceiveData();
        }

        /// <summary>
        /// Retrieves the mifare classic custom configuration settings.
        /// </summary>
        /// <returns>Details about the mifare card configuration</returns>
        /// <exception cref="IXMSDKException">When an error occurs</exception>
        public IMiFAREClassicCustomConfiguration RetrieveMiFAREClassicCustomConfiguration()
        {
            try
            {
                // Empty request; 131072u selects retrieve on MiFAREClassicCustomConfigurationSet.
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0],
                    (uint)SmartCardCommand.MiFAREClassicCustomConfigurationSet,
                    131072u);
                NetworkConnection.SendData(dataPacket);

                var returnPacket = NetworkConnection.ReceiveData();

                return MiFAREClassicCustomConfiguration.Deserialize(returnPacket.Payload);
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
        /// Restores the mifare classic card configuration settings to default.
        /// </summary>
        /// <returns>True if the restore operation was successful</returns>
        /// <exception cref="IXMSDKException">When an error occurs</exception>
        public bool RestoreMiFAREClassicCustomConfiguration()
        {
            try
            {
                var dataPacket = DataPacket.PrepareDataPacket(NetworkConnection.DeviceId, new byte[0],
                    (uint)SmartCardCommand.MiFAREClassicCustomConfigurationSet,
                    196608u);
                NetworkConnection.SendData(dataPacket);

                var returnPacket = NetworkConnection.ReceiveData();

                // True whenever a payload is returned; unlike RestoreHIDMobileAccessSetting, no
                // status TLV is read.
                return (returnPacket != null && returnPacket.Payload != null) ? true : false;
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
    }
}
