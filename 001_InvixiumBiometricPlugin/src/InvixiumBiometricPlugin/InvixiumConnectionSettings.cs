#define TRACE

#region Using Directives
using System;
using System.ComponentModel;
using System.Reflection;
using IR.Integriti.Common;
using IR.Integriti.DbObjects;
using IR.Util.Translation;

#endregion Using Directives

namespace InvixiumBiometricPlugin
{

	[TypeConverter(typeof(DisplayNameExpandableObjectConverter))]
	public class InvixiumConnectionSettings
	{
		// Flag to indicate whether to use HTTP
		private bool _useHttp;

		// Backing field for Hostname property
		private string m_Hostname = String.Empty;

		#region properties
		/// <summary>
		/// Assigning through the property rather than the field also sets the port label for the
		/// default HTTP mode.
		/// </summary>
		public InvixiumConnectionSettings()
		{
			// Default to using HTTP
			UseHttp = true;
		}

		[IRDisplayName("Use HTTP")]
		[Visibility(VisLevel.Extended)]
		[IRDescription("Whether to Use HTTP). If disabled, HTTPS will be used.")]
		public bool UseHttp
		{
			get => _useHttp; set
			{
				// Set the UseHttp flag
				_useHttp = value;

				// The port field label follows the protocol, so it is updated every time the flag
				// changes.
				if (_useHttp)
				{
					// If UseHttp is true, display "HTTP Port" in the UI
					this.SetFieldLable("HTTP Port");
				}
				else
				{
					// If UseHttp is false, display "HTTPS Port" in the UI
					this.SetFieldLable("HTTPS Port");
				}
			}
		}

		/// <summary>
		/// Relabels the Port field as the property grid shows it, by changing the display name
		/// that TypeDescriptor reports for it.
		/// </summary>
		private void SetFieldLable(string label)
		{
			var displayName = TypeDescriptor.GetProperties(this)[nameof(Port)].Attributes[typeof(DisplayNameAttribute)];
			typeof(DisplayNameAttribute).GetProperty("DisplayNameValue", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(displayName, label);
		}

		/// <summary>
		/// This must be set before Hostname is assigned, because the setter reads it only at
		/// assignment time.
		/// </summary>
		public bool AllowEmptyHostname { get; set; } = false;

		[IRDisplayName("IP Address")]
		[IRDescription("The IP Address that the Integration will listen on")]
		public string Hostname
		{
			get => m_Hostname; set
			{
				// When empty input is allowed, placeholder text is stored in place of null or
				// empty. This keeps ToString from returning an empty summary.
				if (string.IsNullOrEmpty(value))
				{
					if (AllowEmptyHostname)
					{
						m_Hostname = "[Listen on all available addresses]";
						return;
					}
				}

				// When empty input is not allowed, null or empty is stored unchanged and the
				// summary comes out empty.
				m_Hostname = value;
			}
		}

		[IRDescription("The port number that the integration will listen on.")]
		[IRDisplayName("Port")]
		public string Port { get; set; }

		public override string ToString()
		{
			string protocolName = UseHttp ? "HTTP" : "HTTPS";


			if (String.IsNullOrEmpty(m_Hostname))
				return string.Empty;

			// An empty or null port leaves out both the colon and the port.
			if (!string.IsNullOrEmpty(Port))
			{
				return $"{protocolName} ({m_Hostname}:{Port}";
			}
			else
			{
				return $"{protocolName} ({m_Hostname}";
			}

		}

		#endregion properties
	}
}
