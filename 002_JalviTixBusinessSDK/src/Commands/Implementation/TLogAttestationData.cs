/*
 * Plain holder pairing an attestation question id with its boolean answer.
 */
namespace JalviTix.Business.SDK.Commands.Implementation
{
    class TLogAttestationData : ITLogAttestationData
    {
        public int AQId { get; set; }

        public bool Answer { get; set; }
    }
}
