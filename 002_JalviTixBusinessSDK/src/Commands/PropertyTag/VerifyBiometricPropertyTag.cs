/*
 * Counts from None 0 to TemplateData 3, with no explicit values.
 */
namespace JalviTix.Business.SDK.Commands.PropertyTag
{
    internal enum VerifyBiometricPropertyTag
    {
        None,
        SensorType,
        TemplateLength,
        TemplateData
    }
}
