/*
 * Models a biometric verification request for IVerifyBiometricRecord as a sensor type, a declared
 * record length and the record bytes. It can be built empty or copied from another implementation
 * of the interface.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;

namespace Invixium.Integration
{
    internal class VerifyBiometricRecordRequest : IVerifyBiometricRecord
    {
        private int _sensorType;
        private int _biometricRecordLength;
        private byte[] _biometricRecords;

        public VerifyBiometricRecordRequest()
        {

        }

        /// <summary>
        /// A null source leaves the defaults in place: 0 for both ints and null for the array.
        /// </summary>
        public VerifyBiometricRecordRequest(IVerifyBiometricRecord otherItem)
        {
            if (otherItem != null)
            {
                SensorType = otherItem.SensorType;
                // The length is copied as given and is not checked against
                // BiometricRecords.Length, so the two values can disagree.
                BiometricRecordLength = otherItem.BiometricRecordLength;
                // Only the array reference returned by otherItem is stored; no clone is made here.
                BiometricRecords = otherItem.BiometricRecords;
            }
        }
        public int SensorType
        {
            get
            {
                return _sensorType;
            }
            set
            {
                _sensorType = value;
            }
        }

        public int BiometricRecordLength
        {
            get
            {
                return _biometricRecordLength;
            }
            set
            {
                _biometricRecordLength = value;
            }
        }

        public byte[] BiometricRecords
        {
            get
            {
                return _biometricRecords;
            }
            set
            {
                _biometricRecords = value;
            }
        }
    }
}
