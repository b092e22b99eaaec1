using System.Collections.Generic;

namespace WibuLcGatewayApi
{
	/// <summary>
	/// Answer describing a ticket: its tickets with their licences, and the container types the
	/// licences may go into.
	/// </summary>
	public class JsonTicketInformation : JsonMessage
	{
		public JsonTicketInformationResult Result { get; set; }

		public class JsonTicketInformationResult
		{
			public List<JsonTicket> tickets { get; set; } = new List<JsonTicket>();

			public List<JsonCmContainerType> cmContainerTypes { get; set; } = new List<JsonCmContainerType>();
		}
	}
}
