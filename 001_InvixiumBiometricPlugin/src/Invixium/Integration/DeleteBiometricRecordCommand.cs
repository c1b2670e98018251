/*
 * Carries a user record id and a biometric index as bytes through plain get/set properties that do
 * no checks, so a fresh instance reports null for both.
 */
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Data;
using Newtonsoft.Json;

namespace Invixium.Integration
{
    internal class DeleteBiometricRecordCommand : IDeleteBiometricRecord
    {
        #region Fields

        private string userRecordId;
        private byte[] biometricIndex;

        #endregion Fields

        public DeleteBiometricRecordCommand()
        {
        }

        #region Properties

        public string UserRecordId
        {
            get { return userRecordId; }
            set { this.userRecordId = value; }
        }

        /// <summary>
        /// The getter returns the stored array itself, so any later change a caller makes to that
        /// array shows up here.
        /// </summary>
        public byte[] BiometricIndex
        {
            get { return biometricIndex; }
            set { this.biometricIndex = value; }
        }
        #endregion
    }
}
