using System.Collections.Generic;

namespace WibuLcGatewayApi
{
	/// <summary>
	/// One ticket with its licences.
	/// </summary>
	public class JsonTicket
	{
		/// <summary>
		/// A temporarily blocked ticket cannot be used.
		/// </summary>
		public bool tempBlocked { get; set; }

		public List<JsonLicense> licenses { get; set; } = new List<JsonLicense>();
	}
}
