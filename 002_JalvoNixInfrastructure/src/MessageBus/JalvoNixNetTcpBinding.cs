/*
 * Configures a TCP binding for the bus: transport security with Windows credentials, no practical
 * limit on send, close, receive or session-inactivity time, a one-minute open timeout, every quota
 * at its maximum, and an ordered reliable session. Where the runtime lacks a setting, that step is
 * skipped.
 */
using System;
using System.Net.Mime;
using System.Reflection;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace JalvoNix.Infrastructure.MessageBus
{
	internal class JalvoNixNetTcpBinding : NetTcpBinding
	{
		/// <summary>
		/// Mono cannot wait TimeSpan.MaxValue; int.MaxValue milliseconds is its longest timeout.
		/// </summary>
		private static readonly TimeSpan NoTimeout = Type.GetType("Mono.Runtime") != null ? TimeSpan.FromMilliseconds(int.MaxValue) : TimeSpan.MaxValue;

		public JalvoNixNetTcpBinding()
		{
			Security.Mode = SecurityMode.Transport;
			Security.Transport.ClientCredentialType = TcpClientCredentialType.Windows;
			SetTimeOuts();
			SetQuotas();
			SetMaxSessionSize();
			EnableReliableSession();
		}

		private void SetMaxSessionSize()
		{
            // Reaches the binary encoder of the base binding through its non-public field named
            // "encoding", so that the encoder's MaxSessionSize can be raised.
            FieldInfo fi = typeof(NetTcpBinding).GetField("encoding", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
			// Mono's NetTcpBinding has no such field.
			if (fi == null)
				return;
			BinaryMessageEncodingBindingElement encodingElement = (BinaryMessageEncodingBindingElement)fi.GetValue(this);
			encodingElement.MaxSessionSize = int.MaxValue;
		}

		private void SetTimeOuts()
		{
			SendTimeout = NoTimeout;
			OpenTimeout = TimeSpan.FromMinutes(1);
			CloseTimeout = NoTimeout;
			ReceiveTimeout = NoTimeout;

		}

		private void SetQuotas()
		{
			this.MaxBufferSize = int.MaxValue;
			MaxReceivedMessageSize = Int32.MaxValue;
            this.MaxBufferPoolSize = Int32.MaxValue;
			this.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
			this.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
			this.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
			this.ReaderQuotas.MaxDepth = Int32.MaxValue;
			this.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
		}

		private void EnableReliableSession()
		{
			// Mono's NetTcpBinding has no reliable session.
			if (ReliableSession == null)
				return;
			ReliableSession.Enabled = true;
			ReliableSession.Ordered = true;
			// The session never ends for inactivity either, matching the unlimited receive
			// timeout.
			ReliableSession.InactivityTimeout = NoTimeout;
		}
	}
}
