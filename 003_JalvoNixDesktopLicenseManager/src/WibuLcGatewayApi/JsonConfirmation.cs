namespace WibuLcGatewayApi
{
	/// <summary>
	/// Answer to the confirmation of an imported update.
	/// </summary>
	public class JsonConfirmation : JsonMessage
	{
	}
}
