namespace WibuLcGatewayApi
{
	/// <summary>
	/// Answer carrying an update (or a licence information file) for a container.
	/// </summary>
	public class JsonUpdate : JsonMessage
	{
		public JsonUpdateResult Result { get; set; }

		public class JsonUpdateResult
		{
			/// <summary>
			/// The update content the runtime imports.
			/// </summary>
			public string content { get; set; }
		}
	}
}
