/*
 * Tests for the plug-in's descriptor, the object the host asks about the plug-in itself: its fixed
 * identity, which device types it creates and refreshes, and its transitions and licences. They
 * also check that reader settings come out of the default editor and serialize back unchanged, and
 * that a refresh fills the device record with what the simulated reader reports. Every test runs
 * against the reader and `Description` provided by `PluginTest`.
 */
using System;
using System.Collections.Generic;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using IR.Integriti.DbObjects;
using IR.Util;
using JalviTix.Business.SDK;
using Xunit;
using static IR.Integriti.Integration.Interface.InterfaceTypes;

namespace InvixiumBiometricPlugin.Tests
{
    public class DescriptionTests : PluginTest
    {
        [Fact]
        public void DescriptorListsDeviceTypesAndTransitions()
        {
            Assert.Equal(new Guid("4F8734D8-0136-4301-A788-821A78B081F7"), Description.PluginId);
            // Collection equality is element by element, so the creatable types must come back in
            // this order, not just as this set.
            Assert.Equal(new List<DeviceType> { DeviceType.Integration, DeviceType.Invixium }, Description.GetCreatableDeviceTypes());
            Assert.Equal(DeviceType.Invixium, Description.RetrieveNewDeviceType());
            // Of the two creatable types, only the reader type can be refreshed; the integration
            // parent cannot.
            Assert.True(Description.CanRefreshDevice(DeviceType.Invixium));
            Assert.False(Description.CanRefreshDevice(DeviceType.Integration));
            Assert.NotEmpty(Description.GetSupportedTransitions());
            Assert.Equal(new[] { 57 }, Description.RequiredFeatureLicenses);
        }

        [Fact]
        public void SettingsGoThroughTheEditorAndBackUnchanged()
        {
            // The name and serial are set through the configure hook so the editor's view can be
            // compared with known values.
            var device = ReaderDevice(configure: d => { d.DeviceName = "Front door"; d.ReaderSerial = "S-1"; });
            var attributes = Description.RetrieveAttributesForDefaultEditor(device);
            // The default editor works on the plug-in's own configuration type, which carries both
            // the name given here and the port of the test reader.
            var data = Assert.IsType<InvixiumDeviceConfigurationData>(attributes);
            Assert.Equal(("Front door", Reader.Port), (data.DeviceName, data.Port));
            // Serializing the editor's attributes unchanged must reproduce the stored
            // configuration string exactly, so an edit that changes nothing leaves the device
            // record as it was.
            Assert.Equal(device.SerializedConfigurationData, Description.SerializeDeviceAttributes(device, attributes));
        }

        [Fact]
        public void RefreshFillsTheDeviceFromTheReader()
        {
            var device = (ExternalReaderDeviceInfo)ReaderDevice();
            // The display time-out is written to the reader through the test's own SDK connection
            // before the refresh, so the value 45 can only reach the device data by being read
            // from the reader.
            new DisplayManager(Sdk()).StoreDisplaySettings(new DisplaySettings { DisplayTimeOut = 45 });
            Description.RefreshDevice(device);
            // After a refresh, `DeviceData` holds the serialized system data as a string; the
            // reader's details sit in its inner `DeviceData`.
            var read = Assert.IsType<string>(device.DeviceData).DeserializeItem<InvixiumSystemData>().DeviceData;
            Assert.Equal(Reader.SerialNumber, read.ReaderSerial);
            Assert.Equal(Reader.Mac, read.ReaderMAC);
            // Read after the pin code step, on the same connection.
            Assert.Equal(45, read.DisplayTimeout);
            Assert.True(device.CanInsertTemplateOnReader);
            // The reader has finger and face; the refresh time is stored as a date.
            Assert.Equal(ExternalCredentialType.CardAndPIN, device.ExternalCredentialType);
            // The refresh time is stored as a string; parsing it and checking it falls within the
            // last minute shows the refresh stamped the current time.
            Assert.InRange(DateTime.Parse(read.RefreshDeviceDateTimeUpdated), DateTime.Now.AddMinutes(-1), DateTime.Now);
        }
    }
}
