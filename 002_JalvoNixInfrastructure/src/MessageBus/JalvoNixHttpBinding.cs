/*
 * Configures a dual-HTTP binding with the caller's security mode, unlimited send, close and
 * receive timeouts, a three-second open timeout, and every message and reader quota at
 * Int32.MaxValue.
 */
using System;
using System.Net.Mime;
using System.ServiceModel;

namespace JalvoNix.Infrastructure.MessageBus
{
	internal class JalvoNixHttpBinding : WSDualHttpBinding
	{
		public JalvoNixHttpBinding(WSDualHttpSecurityMode securityMode)
		{
			SetTimeOuts();
			SetQuotas();
			Security.Mode = securityMode;
		}

		private void SetTimeOuts()
		{
			SendTimeout = TimeSpan.MaxValue;
			// Only opening is bounded: a server that does not accept within three seconds fails
			// the connect.
			OpenTimeout = TimeSpan.FromSeconds(3);
			CloseTimeout = TimeSpan.MaxValue;
			ReceiveTimeout = TimeSpan.MaxValue;
		}

		private void SetQuotas()
		{
			this.MaxReceivedMessageSize = Int32.MaxValue;
		    this.MaxBufferPoolSize = Int32.MaxValue;
            this.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
		    this.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
			this.ReaderQuotas.MaxBytesPerRead = Int32.MaxValue;
			this.ReaderQuotas.MaxDepth = Int32.MaxValue;
			this.ReaderQuotas.MaxNameTableCharCount = Int32.MaxValue;
		}

		private void EnableReliableSession()
		{
			ReliableSession.Ordered = true;
		}
	}
}
