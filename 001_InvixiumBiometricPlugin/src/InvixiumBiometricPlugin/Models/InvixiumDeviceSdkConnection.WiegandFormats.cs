/*
 * Reads, restores, stores and deletes the device's Wiegand card formats through a
 * WiegandConfigurationManager built on the shared m_connection, and turns SDK objects into
 * InputWiegand, OutputWiegand and WiegandValues models. Most methods first check IsDeviceOnline,
 * create the manager if the field is still null, make one SDK call, and log any exception before
 * returning null or false. Every method here uses the one wiegandConfigurationManager field, so
 * whichever runs first with a null field creates it. The field-based add overload also builds a
 * one-byte-per-bit ID mask and gives the new format an Id above the highest one already in use.
 */
using IR.Integration.Util;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using JalviTix.Business.SDK;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.IXMException;
using System;
using System.Collections.Generic;
using System.Linq;
using Logging = IR.Logging;


namespace InvixiumBiometricPlugin.Models
{
    public partial class InvixiumDeviceSdkConnection
    {
        /// <summary>
        /// Returns the device's input Wiegand format wrapped in an InputWiegand, or null when the
        /// device is offline, when the SDK returns nothing, or when any exception is thrown, so a
        /// null result alone does not tell the caller which of these happened.
        /// </summary>
        public InputWiegand RetrieveOnlyInputWiegandCardFormats()
        {
            logger.Log(Logging.LogLevel.DEBUG, string.Format("{0} - {1} - Started...", logBuilder, "RetrieveOnlyInputWiegandCardFormats"));
            try
            {
                // Proceeds only when IsDeviceOnline is exactly true; otherwise no SDK call is made
                // and the manager is not created.
                if (IsDeviceOnline != true) return null;
                // The manager is created lazily on first use against the current m_connection and
                // then reused by every Wiegand call in this class.
                if (wiegandConfigurationManager == null)
                    wiegandConfigurationManager = new WiegandConfigurationManager(m_connection);
                var inputWiegand = wiegandConfigurationManager.RetrieveInputWiegandFormat();
                // The SDK result is copied into the plugin's InputWiegand model only when present,
                // so a null from the manager passes through as null.
                return inputWiegand == null ? null : new InputWiegand(inputWiegand);
            }
            catch (IXMSDKException ex)
            {
                // SDK-specific failures are logged apart from general ones, but both paths return
                // null.
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - IXMSDKException - {2}", logBuilder, "RetrieveOnlyInputWiegandCardFormats", ex));
                return null;
            }
            catch (Exception ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - Exception - {2}", logBuilder, "RetrieveOnlyInputWiegandCardFormats", ex));
                return null;
            }
        }
        /// <summary>
        /// Output-side counterpart of RetrieveOnlyInputWiegandCardFormats: the same online check,
        /// lazy manager creation and null-on-failure behaviour, with the result wrapped in
        /// OutputWiegand.
        /// </summary>
        public OutputWiegand RetrieveOnlyOutputWiegandCardFormats()
        {
            logger.Log(Logging.LogLevel.DEBUG, string.Format("{0} - {1} - Started...", logBuilder, "RetrieveOnlyOutputWiegandCardFormats"));
            try
            {
                if (IsDeviceOnline != true) return null;
                if (wiegandConfigurationManager == null)
                    wiegandConfigurationManager = new WiegandConfigurationManager(m_connection);
                var outputWiegand = wiegandConfigurationManager.RetrieveOutputWiegandFormat();
                return outputWiegand == null ? null : new OutputWiegand(outputWiegand);
            }
            catch (IXMSDKException ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - IXMSDKException - {2}", logBuilder, "RetrieveOnlyOutputWiegandCardFormats", ex));
                return null;
            }
            catch (Exception ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - Exception - {2}", logBuilder, "RetrieveOnlyOutputWiegandCardFormats", ex));
                return null;
            }
        }

        /// <summary>
        /// Asks the device to restore its output Wiegand format through the manager and passes on
        /// its bool; an offline device or any exception gives false.
        /// </summary>
        public bool RestoreOutputWiegandCardFormats()
        {
            logger.Log(Logging.LogLevel.DEBUG, string.Format("{0} - {1} - Started...", logBuilder, "RestoreOutputWiegandCardFormats"));
            try
            {
                if (IsDeviceOnline != true) return false;
                if (wiegandConfigurationManager == null)
                    wiegandConfigurationManager = new WiegandConfigurationManager(m_connection);
                return wiegandConfigurationManager.RestoreOutputWiegandFormat();
            }
            catch (Exception ex)
            {
                // Every exception in this method, IXMSDKException included, is logged here, since
                // there is no separate SDK catch.
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - Exception - {2}", logBuilder, "RestoreOutputWiegandCardFormats", ex));
                return false;
            }
        }

        /// <summary>
        /// Input-side counterpart of RestoreOutputWiegandCardFormats; false means offline, a
        /// restore that reported failure, or a caught exception.
        /// </summary>
        public bool RestoreInputWiegandCardFormats()
        {
            logger.Log(Logging.LogLevel.DEBUG, string.Format("{0} - {1} - Started...", logBuilder, "RestoreInputWiegandCardFormats"));
            try
            {
                if (IsDeviceOnline != true) return false;
                if (wiegandConfigurationManager == null)
                    wiegandConfigurationManager = new WiegandConfigurationManager(m_connection);
                return wiegandConfigurationManager.RestoreInputWiegandFormat();
            }
            catch (IXMSDKException ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - IXMSDKException - {2}", logBuilder, "RestoreInputWiegandCardFormats", ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - Exception - {2}", logBuilder, "RestoreInputWiegandCardFormats", ex));
                return false;
            }
        }

        /// <summary>
        /// Deletes the first device Wiegand format whose Name equals cardName by ordinal string
        /// equality; returns false when offline, when no format matches, or on any exception.
        /// </summary>
        public bool DeleteWiegandValue(string cardName)
        {
            logger.Log(Logging.LogLevel.DEBUG, string.Format("{0} - {1} - Started {2} ", logBuilder, "DeleteWiegandValue", cardName));
            try
            {
                if (IsDeviceOnline != true) return false;
                if (wiegandConfigurationManager == null)
                    wiegandConfigurationManager = new WiegandConfigurationManager(m_connection);
                // Reads every format on the device and keeps those with a matching name, each
                // wrapped in WiegandValues; when names repeat, only the first in the manager's
                // order is deleted.
                List<WiegandValues> wiegandValuesList =
                    wiegandConfigurationManager.RetrieveAllWiegandFormats().Where(item => item.Name == cardName)
                        .Select<IWiegand, WiegandValues>(item => new WiegandValues(item)).ToList();
                bool deleteStatus = false;
                if (wiegandValuesList != null)
                {
                    if (wiegandValuesList.Count > 0)
                    {
                        var idToBeDeleted = wiegandValuesList.First();
                        logger.Log(Logging.LogLevel.INFO, string.Format("{0} - {1} - Wiegand card format is going to be deleted from device ({2} - {3} - {4} - {5})", logBuilder, cardName, idToBeDeleted.Id, idToBeDeleted.Name, idToBeDeleted.NoOfBits, idToBeDeleted.WiegandType));
                        // The Id is narrowed to a byte, so Id 5 is sent as byte 5, while a
                        // negative Id makes Convert.ToByte throw OverflowException, which the
                        // general catch below turns into false.
                        deleteStatus = wiegandConfigurationManager.DeleteWiegandFormat(Convert.ToByte(wiegandValuesList.First().Id));
                    }
                }
                return deleteStatus;
            }
            catch (IXMSDKException ex)
            {
                // The log carries cardName instead of the method name, so the format that failed
                // can be identified.
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - IXMSDKException - {2}", logBuilder, cardName, ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - Exception - {2}", logBuilder, cardName, ex));
                return false;
            }
        }

        /// <summary>
        /// Stores each entry on its own, so one failure does not stop the rest; returns false for a
        /// null or empty list or when any entry threw, which means a false result can follow a
        /// partial store. No online check is made here.
        /// </summary>
        public bool StoreWiegandCardFormats(List<WiegandValues> wiegandValuesList)
        {
            logger.Log(Logging.LogLevel.DEBUG, string.Format("{0} - {1} - Started...", logBuilder, "StoreWiegandCardFormats"));
            if (wiegandValuesList == null || wiegandValuesList.Count < 1) return false;
            bool storedSuccessfullyStatus = true;
            foreach (var wiegandValue in wiegandValuesList)
            {
                try
                {
                    logger.Log(Logging.LogLevel.INFO, string.Format("{0} - {1} - Wiegand card format is going to be stored in device ({2} - {3} - {4})", logBuilder, "StoreWiegandCardFormats", wiegandValue.Name, wiegandValue.Id, wiegandValue.NoOfBits));
                    if (wiegandConfigurationManager == null)
                        wiegandConfigurationManager = new WiegandConfigurationManager(m_connection);
                    // Entries whose Id is zero or negative are skipped without an error and do not
                    // make the result false.
                    if (wiegandValue.Id > 0)
                        wiegandConfigurationManager.StoreWiegandFormat(wiegandValue);
                }
                catch (Exception ex)
                {
                    storedSuccessfullyStatus = false;
                    logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - Exception - {2}", logBuilder, "StoreWiegandCardFormats", ex));
                }
            }



            return storedSuccessfullyStatus;
        }

        /// <summary>
        /// Builds a new format from a name, a type, a bit count and an inclusive range of ID bit
        /// positions, gives it the next Id and stores it on the device.
        /// </summary>
        public bool AddWeigandCardFormatSupportFromIntegriti(string wiegandName, JalviTix.Business.SDK.Data.WiegandType wiegandType, UInt16 totalBits, byte startPosition, byte endPosition)
        {
            logger.Log(Logging.LogLevel.DEBUG, string.Format("{0} - {1} - Started...", logBuilder, "AddWeigandCardFormatSupportFromIntegriti"));
            try
            {
                IWiegand wiegandCard = new InvixiumBiometricPlugin.Models.BiometricsSDK.WiegandValues();
                wiegandCard.Name = wiegandName;
                wiegandCard.NoOfBits = totalBits;
                wiegandCard.WiegandType = wiegandType;
                // A new bool array already holds false in every entry, so the loop below only
                // restates that default.
                bool[] bOutputIDBits = new bool[512];
                for (int i = 0; i < 512; i++)
                {
                    bOutputIDBits[i] = false;
                }
                // Marks positions startPosition through endPosition inclusive, so 1 and 24 mark
                // entries 1 to 24, which is 24 ID bits; when startPosition is greater than
                // endPosition no entry is marked.
                for (byte i = startPosition; i <= endPosition; i++)
                {
                    bOutputIDBits[i] = true;
                }
                // The mask keeps one byte per bit position, 1 for an ID bit and 0 otherwise, so it
                // is 512 bytes long instead of a packed bit field.
                byte[] mask = new byte[bOutputIDBits.Length];
                for (int i = 0; i < bOutputIDBits.Length; i++)
                {
                    mask[i] = (Byte)(bOutputIDBits[i] ? 1 : 0);
                }
                wiegandCard.IdBitsMask = mask;

                // The formats already known are read only to find the highest Id in use.
                List<IWiegand> UIWidgandValues = new List<IWiegand>(RetrieveAllWiegandCardFormatsInputAndOutput());
                // Starting at 1 keeps the new Id at 2 or more: for existing Ids 3 and 7 the loop
                // keeps 7 and the new format gets 8, and with no formats at all it gets 2.
                sbyte id = 1;
                foreach (var item in UIWidgandValues)
                {
                    if (item.Id > id)
                        id = item.Id;
                }

                wiegandCard.Id = (sbyte)(id + 1);

                // Only this call writes to the device, and true is returned once it finishes
                // without throwing.
                wiegandConfigurationManager.StoreWiegandFormat(wiegandCard);
                return true;
            }
            catch (IXMSDKException ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - IXMSDKException - {2}", logBuilder, "AddWeigandCardFormatSupportFromIntegriti", ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - Exception - {2}", logBuilder, "AddWeigandCardFormatSupportFromIntegriti", ex));
                return false;
            }
        }

        /// <summary>
        /// Stores an already built WiegandValues as given, with no online check, no Id assignment
        /// and no exception handling, so any exception reaches the caller and the result is true
        /// whenever the call returns.
        /// </summary>
        public bool AddWeigandCardFormatSupportFromIntegriti(WiegandValues wiegandValues)
        {
            logger.Log(Logging.LogLevel.DEBUG, string.Format("{0} - {1} - Started...", logBuilder, "AddWeigandCardFormatSupportFromIntegriti"));
            wiegandConfigurationManager.StoreWiegandFormat(wiegandValues);
            return true;
        }

        /// <summary>
        /// Writes the given output format through the manager and returns its result; an offline
        /// device or any exception gives false.
        /// </summary>
        public bool SaveOutputWiegandCardFormat(OutputWiegand wiegandOutput)
        {
            logger.Log(Logging.LogLevel.DEBUG, string.Format("{0} - {1} - Started...", logBuilder, "SaveOutputWiegandCardFormat"));
            try
            {
                if (IsDeviceOnline != true) return false;
                if (wiegandConfigurationManager == null)
                    wiegandConfigurationManager = new WiegandConfigurationManager(m_connection);
                return wiegandConfigurationManager.StoreOutputWiegandFormat(wiegandOutput);
            }
            catch (IXMSDKException ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - IXMSDKException - {2}", logBuilder, "SaveOutputWiegandCardFormat", ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - Exception - {2}", logBuilder, "SaveOutputWiegandCardFormat", ex));
                return false;
            }
        }

        /// <summary>
        /// Input-side counterpart of SaveOutputWiegandCardFormat, returning the manager's result,
        /// or false when offline or on any exception.
        /// </summary>
        public bool StoreInputWiegandCardFormat(InputWiegand wiegandInput)
        {
            logger.Log(Logging.LogLevel.DEBUG, string.Format("{0} - {1} - Started...", logBuilder, "StoreInputWiegandCardFormat"));
            try
            {
                if (IsDeviceOnline != true) return false;
                if (wiegandConfigurationManager == null)
                    wiegandConfigurationManager = new WiegandConfigurationManager(m_connection);
                return wiegandConfigurationManager.StoreInputWiegandFormat(wiegandInput);
            }
            catch (IXMSDKException ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - IXMSDKException - {2}", logBuilder, "StoreInputWiegandCardFormat", ex));
                return false;
            }
            catch (Exception ex)
            {
                logger.Log(Logging.LogLevel.ERROR, string.Format("{0} - {1} - Exception - {2}", logBuilder, "StoreInputWiegandCardFormat", ex));
                return false;
            }
        }

    }
}
