/*
 * Reads, writes and resets job code settings on a device through a shared NetworkConnection, using
 * the JobcodeSettings command with a control byte for each action. Retrieval deserializes the
 * reply payload, and storage sends the serialized settings and ignores the reply's content. The
 * two restore overloads differ only in payload: none for all job codes, or a single TLV naming one
 * job code number. A restore succeeds when the reply payload is empty, and any non-SDK exception
 * is wrapped in IXMSDKException.
 */
#region usings
using System;
using JalviTix.Business.SDK.Commands;
using JalviTix.Business.SDK.Commands.Implementation;
using JalviTix.Business.SDK.Helper;
using JalviTix.Business.SDK.IXMException;

#endregion

namespace JalviTix.Business.SDK
{
	/// <summary>
	/// JobCodeManager class
	/// </summary>
	public class JobCodeManager
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="JobCodeManager"/> class.
		/// </summary>
		/// <param name="networkConnection">The network connection.</param>
		public JobCodeManager(NetworkConnection networkConnection)
		{
			// Kept as given; every call reads DeviceId from it to address the packet.
			this.NetworkConnection = networkConnection;
		}

		/// <summary>
		/// Gets or sets the network connection.
		/// </summary>
		/// <value>
		/// The network connection.
		/// </value>
		public NetworkConnection NetworkConnection { get; set; }

		/// <summary>
		/// Retrieves the job codes.
		/// </summary>
		/// <returns>
		/// IJobcodeSettings.
		/// </returns>
		public IJobcodeSettings RetrieveJobCodes()
		{
			try
			{
				IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Command.JobcodeSettings, (uint)ApplicationLayerCommnunicationControlByteCommand.Retrieve);
				this.NetworkConnection.SendData(inputPacket);
				return JobcodeSettings.DesirializeJobcodeSettings(this.NetworkConnection.ReceiveData().Payload);
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new IXMSDKException(e.Message, e);
			}
		}

		/// <summary>
		/// Stores the job codes.
		/// </summary>
		/// <param name="timeAndAttendanceObj">The time and attendance obj.</param>
		public void StoreJobCodes(IJobcodeSettings timeAndAttendanceObj)
		{
			try
			{
				byte[] value = JobcodeSettings.SerializeJobcodeSettings(timeAndAttendanceObj);
				IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, value, (uint)Command.JobcodeSettings, (uint)ApplicationLayerCommnunicationControlByteCommand.Store);
				this.NetworkConnection.SendData(inputPacket);
				this.NetworkConnection.ReceiveData();
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new IXMSDKException(e.Message, e);
			}
		}

		/// <summary>
		/// Restores the default job codes.
		/// </summary>
		public bool RestoreDefaultJobCodes()
		{
			try
			{
				IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, new byte[] { }, (uint)Command.JobcodeSettings, (uint)ApplicationLayerCommnunicationControlByteCommand.Restore);
				this.NetworkConnection.SendData(inputPacket);
				// The reply is used without a null check, so a null reply raises an exception that
				// the general catch turns into IXMSDKException instead of returning false.
				return this.NetworkConnection.ReceiveData().Payload.Length == 0;
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new IXMSDKException(e.Message, e);
			}
		}

		/// <summary>
		/// Restores one job code rather than all: the number travels as a single TLV element tagged
		/// JobCodeNumber, while the parameterless overload sends an empty payload.
		/// </summary>
		public bool RestoreDefaultJobCodes(byte JobCodeNo)
		{
			try
			{
				var data = TLVSerializer.WriteTLV(JobCodeNo, (byte)SDKElementTag.JobCodeNumber);
				IDataPacket inputPacket = DataPacket.PrepareDataPacket(this.NetworkConnection.DeviceId, data, (uint)Command.JobcodeSettings, (uint)ApplicationLayerCommnunicationControlByteCommand.Restore);
				this.NetworkConnection.SendData(inputPacket);
				return this.NetworkConnection.ReceiveData().Payload.Length == 0;
			}
			catch (IXMSDKException)
			{
				throw;
			}
			catch (Exception e)
			{
				throw new IXMSDKException(e.Message, e);
			}
		}
	}
}
