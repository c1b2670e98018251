/*
 * Converts one per-event email setting, made of an event, subject, body and enabled flag, to and
 * from a tag-length-value buffer. This is the nested element format of EmailNotificationSettings:
 * each item of its ListOfEmailSecuritySettings is serialized here, carried as the payload of one
 * outer entry, and decoded here again. The tags come from the same EmailNotoficationPropertyTag
 * enum the outer buffer uses, but only four of them are read back here.
 */
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Data;
using JalviTix.Business.SDK.Helper;
using System;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// Represents the  class  EmailSecuritySettings
    /// </summary>
    internal class EmailSecuritySettings : IEmailSecuritySettings
    {
        #region IEmailSecuritySettings Members
        /// <summary>
        /// Gets or sets the Subject.
        /// </summary>
        /// <value>The Subject.</value>
        public string Subject
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the Body.
        /// </summary>
        /// <value>The Body.</value>
        public string Body
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the EmailEvent.
        /// </summary>
        /// <value>The EmailEvent.</value>
        public EmailNotificationEvent EmailEvent
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the EmailEventStatus.
        /// </summary>
        /// <value>The EmailEventStatus.</value>
        public bool EmailEventStatus
        {
            get;
            set;
        }
        #endregion //IEmailSecuritySettings Members

        #region Internal Methods

        /// <summary>
        /// Serialises the specified Object.
        /// </summary>
        /// <param name="obj">The obj.</param>
        internal static byte[] SerializeEmailSecuritySettings(IEmailSecuritySettings obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                using (BinaryWriter bw = new BinaryWriter(ms))
                {
                    // All four entries are written on every call. The event is converted to its
                    // numeric value with Convert.ToUInt32.
                    TLVSerializer.WriteTLV<uint>(bw, (byte)EmailNotoficationPropertyTag.EmailEvent, Convert.ToUInt32(obj.EmailEvent));
                    // Subject and Body are handed to WriteTLV without a null or empty check.
                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.Subject, obj.Subject);
                    TLVSerializer.WriteTLV<string>(bw, (byte)EmailNotoficationPropertyTag.Body, obj.Body);
                    TLVSerializer.WriteTLV<bool>(bw, (byte)EmailNotoficationPropertyTag.EmailEventStatus, obj.EmailEventStatus);

                    return ms.ToArray();
                }
            }
        }

        /// <summary>
        /// Deserialises the specified buffer.
        /// </summary>
        /// <param name="buffer">The buffer.</param>
        internal static IEmailSecuritySettings DeserializeEmailSecuritySettings(byte[] buffer)
        {
            // Fields without an entry stay at their defaults: the default EmailNotificationEvent,
            // null strings and false.
            EmailSecuritySettings obj = new EmailSecuritySettings();
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                using (BinaryReader br = new BinaryReader(ms))
                {
                    // Each pass reads one entry's tag, length and payload until the nested buffer
                    // is exhausted. An empty buffer returns the defaults.
                    while (br.BaseStream.Length != br.BaseStream.Position) //until no more data to process.
                    {
                        byte tag = TLVSerializer.ReadTag(br);

                        int length = TLVSerializer.ReadPayLoadLength(br);

                        byte[] value = TLVSerializer.ReadPayLoad(br, length);

                        // Tags other than these four, including outer-level ones such as UserID,
                        // match nothing and are skipped if present.
                        switch ((EmailNotoficationPropertyTag)tag)
                        {
                            case EmailNotoficationPropertyTag.EmailEvent:
                                {
                                    // Four bytes are read as a uint and cast through int to the
                                    // enum, so an undefined number still yields an
                                    // EmailNotificationEvent value. Fewer than four bytes throws.
                                    obj.EmailEvent = (EmailNotificationEvent)((int)System.BitConverter.ToUInt32(value, 0));
                                    break;
                                }
                            case EmailNotoficationPropertyTag.Subject:
                                {
                                    obj.Subject = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.Body:
                                {
                                    obj.Body = Encoding.UTF8.GetString(value);
                                    break;
                                }
                            case EmailNotoficationPropertyTag.EmailEventStatus:
                                {
                                    // Any nonzero first payload byte gives true. An empty payload
                                    // throws.
                                    obj.EmailEventStatus = System.BitConverter.ToBoolean(value, 0);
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
