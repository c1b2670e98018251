using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Commands.PropertyTag;
using JalviTix.Business.SDK.Helper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace JalviTix.Business.SDK.Commands.Implementation
{
    /// <summary>
    /// One installed app on the terminal, with list and single-entry readers.
    /// </summary>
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

        public static List<IDeviceAppList> Deserialize(byte[] buffer)
        {
            List<IDeviceAppList> appList = new List<IDeviceAppList>();
            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {

                    // The outer buffer is a series of records; only DeviceAppList-tagged records
                    // become entries, and every other tag is skipped by its length so later
                    // records stay aligned.
                    while (reader.BaseStream.Length != reader.BaseStream.Position)
                    {
                        byte tag = TLVSerializer.ReadTag(reader);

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
                            // Moving Position past the end does not throw here; the loop then
                            // ends, because Position is no longer below Length only when equal, so
                            // an overlong length may keep the loop running with reads that fail.
                            reader.BaseStream.Position += payloadLength;
                        }

                    }
                }
            }
            return appList;
        }

        public static IDeviceAppList DeserializeAppList(byte[] buffer)
        {
            DeviceAppList target = new DeviceAppList();
            var props = target.GetType().GetProperties();
            using (var stream = new MemoryStream(buffer))
            {
                using (var reader = new BinaryReader(stream))
                {
                    // At most one record is read per property, so an app entry holds at most two
                    // fields, and a third would be ignored.
                    foreach (var prop in props)
                    {
                        if (reader.BaseStream.Length == reader.BaseStream.Position) break;
                        byte tag = TLVSerializer.ReadTag(reader);
                        int payloadLength = TLVSerializer.ReadPayLoadLength(reader);
                        byte[] payload = TLVSerializer.ReadPayLoad(reader, payloadLength);

                        switch ((DeviceAppListPropertyTag)tag)
                        {
                            case DeviceAppListPropertyTag.AppId:
                                // Only the first payload byte is used, so AppId is limited to 0 to
                                // 255 even though it is an int.
                                target.AppId = payload[0];
                                break;
                            case DeviceAppListPropertyTag.AppName:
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
