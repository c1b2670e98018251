// Stand-in for the host program: its database objects, with only the members the plug-in uses.
using System;
using System.Collections.Generic;
using IR.ORM;

namespace IR.ORM
{
    public class DBObject
    {
        public long Id { get; set; }
        public Guid ID { get; set; }
        public string Name { get; set; }
    }
}

namespace IR.Integriti.DbObjects
{
    public class User : DBObject
    {
        public Photograph Picture { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Pin { get; set; }
        public List<Card> Cards { get; set; } = new List<Card>();
    }

    public class Card : DBObject
    {
        public CardTemplate CardTemplate { get; set; }
        public string CardNumber { get; set; }
        public List<ExternalCredentialData> ExternalCredentials { get; set; } = new List<ExternalCredentialData>();
    }

    public class CardTemplate : DBObject
    {
        public string CardFormat { get; set; }
        public long CardFormatNumber { get; set; }
    }

    public class SerializedIntegritiObjectRef<T> where T : DBObject
    {
        public T Value { get; set; }
        public long Id { get; set; }
    }

    public class ExternalCredentialData : DBObject
    {
        public byte[] Data { get; set; }
        public byte[] EncryptedData { get; set; }
        public ExternalCredentialType CredentialType { get; set; }
    }

    public class BiometricCredentialData : ExternalCredentialData
    {
        public string CardNumber { get; set; }
        public Card Card { get; set; }
        public Guid Facility { get; set; }
        public long UserId { get; set; }
    }

    public class FingerprintCredentialData : BiometricCredentialData { }

    public class FaceCredentialData : BiometricCredentialData
    {
        public bool HasUser { get; set; }
        public bool Generated { get; set; }
        public Guid DeviceId { get; set; }
        public int AssociatedReaderType { get; set; }
    }

    [Flags]
    public enum ExternalCredentialType
    {
        Card = 1, PIN = 2, CardAndPIN = 4, Face = 8, FingerPrint = 16, Fingerprint = 16,
    }

    public enum BaudRate { baud2400, baud4800, baud9600, baud19200, baud38400, baud57600, baud115200, baud230400 }
    public enum SerialStopBits { StopBits_1, StopBits_2 }
    public enum SerialParity { None, Even, Odd, Mark, Space }
    public enum ErrorType { FailedToUploadDevice }
    public enum FaceModelType { Default }
    public enum EntityType { ControlModule = 1, CONTROLMODULE = 1 }
    public enum OSDPCryptMode { Disabled, Enabled }

    public class Photograph : DBObject
    {
        public Guid idGuid { get; set; }
        public byte[] Image { get; set; }
    }

    public class IntegratedDevice : DBObject
    {
        public Guid InstanceID { get; set; }
        public string SystemData { get; set; }
        public string HardwareRef { get; set; }
        public string Notes { get; set; }
    }

    public class ControlModule : DBObject
    {
        public OSDPCryptMode EncryptionMode { get; set; }
        public string EncryptionProtocolKey { get; set; }
    }

    public class Door : DBObject
    {
        public int ModuleAddress { get; set; }
    }

    public class UpdatePersonResult { }

    public class UserFieldTypeMatch : DBObject
    {
        public Guid UserInTestId { get; set; }
        public string UserInID { get; set; }
    }
}

namespace IR.Integriti.DbObjects.Messages
{
    public class GenerateExternalCredentialParams { }
    public class GenerateFaceCredentialParams : GenerateExternalCredentialParams
    {
        public FaceModelType FaceModelType { get; set; }
    }
}
