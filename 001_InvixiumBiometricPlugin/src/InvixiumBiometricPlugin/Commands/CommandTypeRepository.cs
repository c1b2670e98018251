using System;
using System.Reflection;
using IR.Integriti.Integration.Interface;

namespace InvixiumBiometricPlugin
{
    /// <summary>
    /// Finds a command's data type from the CommandDataType attribute on its InvixiumCommandType
    /// member. Commands without data, and ids outside the enum, have none.
    /// </summary>
    internal static class CommandTypeRepository
    {
        public static Type GetTypeByCommandTypeId(InvixiumCommandType commandType)
        {
            return typeof(InvixiumCommandType).GetField(commandType.ToString())?.GetCustomAttribute<CommandDataTypeAttribute>()?.DataType;
        }

        /// <summary>
        /// Returns the command when it is of the command's data type (any command for one without
        /// data), else null.
        /// </summary>
        public static object GetBaseCommandTypeByCommandTypeId(InvixiumCommandType commandType, BaseCommand command)
        {
            var dataType = GetTypeByCommandTypeId(commandType);
            return dataType == null || dataType.IsInstanceOfType(command) ? command : null;
        }
    }
}
