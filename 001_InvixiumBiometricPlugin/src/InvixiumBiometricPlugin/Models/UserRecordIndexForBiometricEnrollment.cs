namespace InvixiumBiometricPlugin.Models
{
    /// <summary>
    /// Biometric slot of a user record on the reader, passed to the SDK as the user record index.
    /// Index 0 is the face; the finger slots run from the first member to the last, both included.
    /// </summary>
    public enum UserRecordIndexForBiometricEnrollment
    {
        RigthHandSmallToLeftHandSmall = 1,
        RigthHandLittleToLeftHandLittle = 10
    }
}
