namespace WibuLcGatewayApi
{
	/// <summary>
	/// Base of every gateway answer: the message that tells whether and why the request failed.
	/// </summary>
	public class JsonMessage
	{
		public JsonReturnMessage ReturnMessage { get; set; }

		/// <summary>
		/// The error part of a gateway answer.
		/// </summary>
		public class JsonReturnMessage
		{
			/// <summary>
			/// The gateway's own error number, e.g. 10095 when the container is already up to date.
			/// </summary>
			public int InternalErrorCode { get; set; }

			public string ErrorText { get; set; }
		}
	}
}
