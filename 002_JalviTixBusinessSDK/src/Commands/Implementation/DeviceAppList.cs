/*
 * Decodes a list of apps, each with an id and a name, from a tagged binary buffer. Deserialize
 * walks the top-level entries and passes each AppList payload to DeserializeAppList, which builds
 * one DeviceAppList from the nested AppId and AppName entries. Every other top-level tag is
 * skipped by jumping over its payload.
 */
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    class DeviceAppList : IDeviceAppList
    {
        public int AppId
        {
            get;
            set;
        }

        public string AppName
        {
            get;
            set;
        }

        /// <summary>
        /// Apps come back in the order their AppList entries appear; a buffer with none returns an
        /// empty list, not null.
        /// </summary>
        public static List<IDeviceAppList> Deserialize(byte[] buffer)
        {
            List<IDeviceAppList> appList = new List<IDeviceAppList>();
            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {

                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);

                        // The tag is first checked against the defined DeviceAppListPropertyTag
                        // values, so only a known AppList tag is decoded.
                        if (Enum.IsDefined(typeof(DeviceAppListPropertyTag), (int)tag) && (DeviceAppListPropertyTag)tag == DeviceAppListPropertyTag.AppList)
                        {
                            int payloadLength = TLVSerializer.ReadPayLoadLength(reader);

                            byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);
                            IDeviceAppList app = DeserializeAppList(payload);
                            appList.Add(app);
                        }
                        else
                        {
                            int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                            // Unrecognised entries are skipped by moving the stream position past
                            // their payload rather than reading it, which keeps the next read on a
                            // tag byte.
                            reader.BaseStream.Position += payloadLength;
                        }

                    }
                }
            }
            return appList;
        }

        public static IDeviceAppList DeserializeAppList(byte[] buffer)
        {
            // A missing AppId or AppName entry leaves 0 or null; a repeated entry overwrites the
            // earlier one.
            DeviceAppList target = new DeviceAppList();
            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {
                    // Records are read until the buffer ends, so a third record does not push a
                    // later field out.
                    while (true)
                    {
                        if (reader.BaseStream.Length == reader.BaseStream.Position) break;
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        // Tags other than AppId and AppName are read and ignored.
                        switch ((DeviceAppListPropertyTag)tag)
                        {
                            case DeviceAppListPropertyTag.AppId:
                                // The full four-byte id is read, matching the uint that
                                // DeviceSecurity.SerializeAppList writes.
                                target.AppId = BitConverter.ToInt32(payload, 0);
                                break;
                            case DeviceAppListPropertyTag.AppName:
                                // Names are decoded as UTF-8 from the whole payload.
                                target.AppName = Encoding.UTF8.GetString(payload);
                                break;
                        }
                    }
                }
            }

            return target;
        }
    }
}
