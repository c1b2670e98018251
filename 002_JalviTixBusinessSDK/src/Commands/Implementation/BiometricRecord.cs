using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Biometric Record class.
    /// </summary>
    internal class BiometricRecord : IBiometricRecord
    {
        /// <summary>
        /// Template Index holder.
        /// </summary>
        private int templateIndex;

        /// <summary>
        /// Duress Finger holder.
        /// </summary>
        private bool duressFinger;

        /// <summary>
        /// Sensor Type holder.
        /// </summary>
        private int sensorType;

        /// <summary>
        /// Biometric Type holder.
        /// </summary>
        private int biometricType;

        /// <summary>
        /// Template Data holder.
        /// </summary>
        private byte[] templateData;

        /// <summary>
        /// Quality holder.
        /// </summary>
        private int quality;

        /// <summary>
        /// Template Quality holder.
        /// </summary>
        private int templateQuality;

        /// <summary>
        /// Gets or sets the Template Index.
        /// </summary>
        public int BiometricIndex
        {
            // This is a plain backing-field holder with no validation. Any int is accepted for
            // index, sensor type, biometric type and the quality values.
            get
            {
                return this.templateIndex;
            }

            set
            {
                this.templateIndex = value;
            }
        }

        /// <summary>
        /// Gets or sets the Duress Finger.
        /// </summary>
        public bool DuressFinger
        {
            get
            {
                return this.duressFinger;
            }

            set
            {
                this.duressFinger = value;
            }
        }

        /// <summary>
        /// Gets or sets the SensorType.
        /// </summary>
        public int SensorType
        {
            get
            {
                return sensorType;
            }

            set
            {
                this.sensorType = value;
            }
        }

        /// <summary>
        /// Gets or sets the BiometricType.
        /// </summary>
        public int BiometricType
        {
            get
            {
                return biometricType;
            }

            set
            {
                this.biometricType = value;
            }
        }

        /// <summary>
        /// Gets or sets the Template Data.
        /// </summary>
        public byte[] BiometricData
        {
            get
            {
                return this.templateData;
            }

            // The array reference is stored as given, not copied. Changing the caller's array
            // later also changes this record.
            set
            {
                this.templateData = value;
            }
        }

        /// <summary>
        /// Gets or sets the Quality.
        /// </summary>
        public int Quality
        {
            get
            {
                return this.quality;
            }

            set
            {
                this.quality = value;
            }
        }

        /// <summary>
        /// Gets or sets the TemplateQuality.
        /// </summary>
        public int TemplateQuality
        {
            get
            {
                return this.templateQuality;
            }

            set
            {
                this.templateQuality = value;
            }
        }

        /// <summary> 
        /// Gets or sets Face Type Parameter
        /// </summary>
        public int FaceType { get; set; }

        /// <summary>
        /// Gets or sets the smart card biometric data.
        /// </summary>
        public byte[] SmartCardBiometricDataForTouch2 { get; set; }

        /// <summary>
        /// Gets or sets Face Version Parameter
        /// </summary>
        public string FaceTemplateVersion { get; set; }
    }
}
