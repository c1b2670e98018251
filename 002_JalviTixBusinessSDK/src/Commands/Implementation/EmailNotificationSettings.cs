/*
 * Converts email notification settings to and from tag-length-value buffers built with
 * TLVSerializer. The settings cover the account, addresses, SMTP server data, a security type and
 * a list of per-event settings. Two serializers write the same scalar entries in the same order.
 * SerializeTestEmailNotification stops after the security type. SerializeEmailNotificationSettings
 * also appends one nested EmailEventMainTag entry per item of ListOfEmailSecuritySettings, each
 * holding a buffer produced by EmailSecuritySettings. DeserializeEmailNotificationSettings reads
 * either form: it assigns scalar properties by tag and passes each nested payload to
 * EmailSecuritySettings for decoding.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Represents the  class  EmailNotificationSettings
    /// </summary>
    internal class EmailNotificationSettings : IEmailNotificationSettings
    {
        #region IEmailNotificationSettings members
        /// <summary>
        /// Gets or sets the UserID.
        /// </summary>
        /// <value>The UserID.</value>
        public string UserID
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Password.
        /// </summary>
        /// <value>The Password.</value>
        public string Password
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ToAddress.
        /// </summary>
        /// <value>The ToAddress.</value>
        public string ToAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the CCAddress.
        /// </summary>
        /// <value>The CCAddress.</value>
        public string CCAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the BCCAddress.
        /// </summary>
        /// <value>The BCCAddress.</value>
        public string BCCAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the FromAddress.
        /// </summary>
        /// <value>The FromAddress.</value>
        public string FromAddress
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SmtpServer.
        /// </summary>
        /// <value>The SmtpServer.</value>
        public string SmtpServer
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SmtpPort.
        /// </summary>
        /// <value>The SmtpPort.</value>
        public int SmtpPort
        {
            // The port is written as an int entry and read back with BitConverter.ToInt32 from the
            // first four payload bytes.
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the IsAuthenticationRequire.
        /// </summary>
        /// <value>The IsAuthenticationRequire.</value>
        public bool IsAuthenticationRequire
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the SecurityType.
        /// </summary>
        /// <value>The SecurityType.</value>
        public EmailSecurityType SecurityType
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the ListOfEmailSecuritySettings.
        /// </summary>
        /// <value>The ListOfEmailSecuritySettings.</value>
        public ICollection<IEmailSecuritySettings> ListOfEmailSecuritySettings
        {
            // Only SerializeEmailNotificationSettings writes this collection. A null or empty
            // collection produces no nested entries, and after deserialization it comes back as
            // null.
            get;
            set;
        }
        #endregion //IEmailNotificationSettings members

        #region Internal Methods

        /// <summary>
        /// Serialises the specified Object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        internal static byte[] SerializeTestEmailNotification(IEmailNotificationSettings obj)
        {
            // This variant writes the same ten scalar entries as the full serializer but never the
            // nested per-event entries. Deserializing its output therefore leaves
            // ListOfEmailSecuritySettings null.
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // No null or empty check is made before each string property is handed to
                    // WriteTLV, so every string property is passed on whatever its value.
                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.UserID, obj.UserID);
                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.Password, obj.Password);

                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.ToAddress, obj.ToAddress);

                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.CCAddress, obj.CCAddress);

                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.BCCAddress, obj.BCCAddress);

                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.FromAddress, obj.FromAddress);

                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.SmtpServer, obj.SmtpServer);

                    TLVSerializer.WriteTLV<int>(bw, (byte)EmailNotoficationPropertyTag.SmtpPortNumber, obj.SmtpPort);

                    TLVSerializer.WriteTLV<bool>(bw, (byte)EmailNotoficationPropertyTag.IsAuthenticationRequire, obj.IsAuthenticationRequire);

                    // The enum travels as its numeric value: Convert.ToUInt32 turns a member whose
                    // value is 2 into 2u. The deserializer casts it back through int.
                    TLVSerializer.WriteTLV<uint>(bw, (byte)EmailNotoficationPropertyTag.EmailSecurity, Convert.ToUInt32(obj.SecurityType));
                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Serialises the specified Object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        internal static byte[] SerializeEmailNotificationSettings(IEmailNotificationSettings obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.UserID, obj.UserID);
                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.Password, obj.Password);

                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.ToAddress, obj.ToAddress);

                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.CCAddress, obj.CCAddress);

                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.BCCAddress, obj.BCCAddress);

                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.FromAddress, obj.FromAddress);

                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.SmtpServer, obj.SmtpServer);

                    TLVSerializer.WriteTLV<int>(bw, (byte)EmailNotoficationPropertyTag.SmtpPortNumber, obj.SmtpPort);

                    TLVSerializer.WriteTLV<bool>(bw, (byte)EmailNotoficationPropertyTag.IsAuthenticationRequire, obj.IsAuthenticationRequire);

                    TLVSerializer.WriteTLV<uint>(bw, (byte)EmailNotoficationPropertyTag.EmailSecurity, Convert.ToUInt32(obj.SecurityType));

                    // As in the test variant, the scalar entries come first. Null and empty
                    // collections both add nothing after them.
                    if (obj.ListOfEmailSecuritySettings != null && obj.ListOfEmailSecuritySettings.Count > 0)
                    {
                        foreach (var item in obj.ListOfEmailSecuritySettings)
                        {
                            // Each item is serialized into its own buffer and then written as a
                            // single byte[] payload. The outer reader therefore sees exactly one
                            // EmailEventMainTag entry per item, and the nested tags stay inside
                            // that payload.
                            byte[] TLVStream = EmailSecuritySettings.SerializeEmailSecuritySettings(item);
                            TLVSerializer.WriteTLV<byte[]>(bw, (byte)EmailNotoficationPropertyTag.EmailEventMainTag, TLVStream);
                        }
                    }

                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Deserialises the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        internal static IEmailNotificationSettings DeserializeEmailNotificationSettings(byte[] buffer)
        {
            // Properties without an entry keep their defaults: null strings, port 0, false, the
            // default SecurityType and a null list.
            EmailNotificationSettings obj = new EmailNotificationSettings();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Each pass consumes one whole entry, including a nested one, whose payload is
                    // read as a single block. An empty buffer returns the defaults.
                    while (br.BaseStream.Length != br.BaseStream.Position) //until no more data to process.
                    {
                        byte tag = TLVSerializer.ReadTag(br);

                        int length = TLVSerializer.ReadPayLoadLength(br);

                        byte[] value = TLVSerializer.ReadPayLoad(br, length);

                        // Only the tags handled here are recognized at this level. Nested-level
                        // tags such as Subject or Body, if they appeared at the top level, would
                        // match nothing and be skipped.
                        switch ((EmailNotoficationPropertyTag)tag)
                        {

                            case EmailNotoficationPropertyTag.UserID:
                                {
                                    obj.UserID = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.Password:
                                {
                                    obj.Password = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.ToAddress:
                                {
                                    obj.ToAddress = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.CCAddress:
                                {
                                    obj.CCAddress = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.BCCAddress:
                                {
                                    obj.BCCAddress = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.FromAddress:
                                {
                                    obj.FromAddress = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.SmtpServer:
                                {
                                    obj.SmtpServer = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.SmtpPortNumber:
                                {
                                    // The first four payload bytes are read in machine byte order,
                                    // and fewer than four bytes throws.
                                    obj.SmtpPort = System.BitConverter.ToInt32(value, 0);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.IsAuthenticationRequire:
                                {
                                    obj.IsAuthenticationRequire = System.BitConverter.ToBoolean(value, 0);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.EmailSecurity:
                                {
                                    // The value is read as a uint and cast through int to the
                                    // enum. It is not checked against the defined members.
                                    obj.SecurityType = (EmailSecurityType)((int)System.BitConverter.ToUInt32(value, 0));
                                    break;
                                }
                            case EmailNotoficationPropertyTag.EmailEventMainTag:
                                {
                                    // The list is created on the first nested entry, so a buffer
                                    // without any leaves the property null.
                                    if (obj.ListOfEmailSecuritySettings == null)
                                    {
                                        obj.ListOfEmailSecuritySettings = new List<IEmailSecuritySettings>();
                                    }

                                    // Each nested payload is decoded on its own stream. An
                                    // exception thrown while decoding it propagates out of this
                                    // method as well.
                                    IEmailSecuritySettings emailObj = EmailSecuritySettings.DeserializeEmailSecuritySettings(value);

                                    obj.ListOfEmailSecuritySettings.Add(emailObj);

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
