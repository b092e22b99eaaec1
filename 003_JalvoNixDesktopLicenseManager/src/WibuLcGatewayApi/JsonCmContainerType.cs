namespace WibuLcGatewayApi
{
	/// <summary>
	/// A kind of container a licence may go into, named by firm code and CmActId.
	/// </summary>
	public class JsonCmContainerType
	{
		public uint Id { get; set; }

		public string Name { get; set; }

		public uint FirmCode { get; set; }

		public string CmActId { get; set; }
	}
}
