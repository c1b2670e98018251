/*
 * Converts the display-user-information settings to and from a tag-length-value byte buffer
 * through TLVSerializer. The serializer always emits DisplayImage and emits each of the three
 * nullable flags only when it has a value. The deserializer reads entries until the buffer ends
 * and assigns properties by tag. Together they keep three states per nullable flag: an absent flag
 * stays null, and a written flag comes back as true or false.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System.IO;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Represents the  class  DisplayUserInformationSettings
    /// </summary>
    internal class DisplayUserInformationSettings : IDisplayUserInformationSettings
    {
        #region IDisplayUserInformationSettings Members

        /// <summary>
        /// Gets or sets the DisplayImage.
        /// </summary>
        /// <value>The DisplayImage.</value>
        public bool DisplayImage
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the EmployeeId.
        /// </summary>
        /// <value>The EmployeeId.</value>
        public bool? EmployeeId
        {
            // Null here means the flag is left unspecified: the serializer writes no entry for it,
            // and a deserialized object leaves it null. This applies equally to FirstName and
            // LastName.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the FirstName.
        /// </summary>
        /// <value>The FirstName.</value>
        public bool? FirstName
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the LastName.
        /// </summary>
        /// <value>The LastName.</value>
        public bool? LastName
        {
            get;
            set;
        }
        #endregion //IDisplayUserInformationSettings Members

        #region Internal Methods

        /// <summary>
        /// Serialises the specified Object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        internal static byte[] SerializeUserInformationSettings(IDisplayUserInformationSettings obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {

                    // DisplayImage is non-nullable and is written unconditionally, so it is
                    // present in every buffer this method produces.
                    TLVSerializer.WriteTLV<bool>(bw, (byte)(DisplayUserInformationPropertyTag.DisplayImage), obj.DisplayImage);
                    // The test is against null, not false. A false value is still sent as an
                    // entry, so the receiver can tell an explicit false from an unset flag.
                    if (obj.EmployeeId != null)
                    {
                        TLVSerializer.WriteTLV<bool?>(bw, (byte)(DisplayUserInformationPropertyTag.EmployeeId), obj.EmployeeId);
                    }
                    if (obj.FirstName != null)
                    {
                        TLVSerializer.WriteTLV<bool?>(bw, (byte)(DisplayUserInformationPropertyTag.FirstName), obj.FirstName);
                    }
                    if (obj.LastName != null)
                    {
                        TLVSerializer.WriteTLV<bool?>(bw, (byte)(DisplayUserInformationPropertyTag.LastName), obj.LastName);
                    }
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Deserialises the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        internal static IDisplayUserInformationSettings DeserializeUSerInformationSettings(byte[] buffer)
        {
            // The nullable flags start as null and are set only when their tag appears. This is
            // how an omitted flag survives the round trip as null.
            DisplayUserInformationSettings obj = new DisplayUserInformationSettings();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Each iteration consumes one entry's tag, length and payload. An empty buffer
                    // skips the loop and returns every property at its default.
                    while (br.BaseStream.Length != br.BaseStream.Position) //until no more data to process.
                    {
                        byte tag = TLVSerializer.ReadTag(br);

                        int length = TLVSerializer.ReadPayLoadLength(br);

                        byte[] value = TLVSerializer.ReadPayLoad(br, length);

                        // Unmatched tags are read and skipped. If a tag appears twice, the last
                        // value wins.
                        switch ((DisplayUserInformationPropertyTag)tag)
                        {
                            case DisplayUserInformationPropertyTag.DisplayImage:
                                {
                                    obj.DisplayImage = System.BitConverter.ToBoolean(value, 0);
                                    break;
                                }
                            case DisplayUserInformationPropertyTag.EmployeeId:
                                {
                                    // True results from any nonzero first payload byte, and false
                                    // from a zero byte. An empty payload throws.
                                    obj.EmployeeId = System.BitConverter.ToBoolean(value, 0);
                                    break;
                                }
                            case DisplayUserInformationPropertyTag.FirstName:
                                {
                                    obj.FirstName = System.BitConverter.ToBoolean(value, 0);
                                    break;
                                }
                            case DisplayUserInformationPropertyTag.LastName:
                                {
                                    obj.LastName = System.BitConverter.ToBoolean(value, 0);
                                    break;
                                }
                        }
                    }
                    return obj;
                }
            }
        }

        #endregion //Internal Methods
    }
}
