/*
 * Exposes the plugin to the host through IPluginHost, returning a new one-item list holding an
 * InvixiumBiometricPluginDescription on each call.
 */
#region Using Directives

using System.Collections.Generic;
using IR.Integriti.Integration.Interface;

#endregion Using Directives

namespace InvixiumBiometricPlugin
{
	public class InvixiumBiometricPluginHost : IPluginHost
	{
		public List<IPluginDescription> GetPluginDescriptors()
		{
			return new List<IPluginDescription> { new InvixiumBiometricPluginDescription() };
		}
	}
}
