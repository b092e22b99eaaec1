using System.Collections.Generic;

namespace WibuLcGatewayApi
{
	/// <summary>
	/// One licence of a ticket: what may be done with it, the container it is activated in, and the
	/// container types it may go into.
	/// </summary>
	public class JsonLicense
	{
		public uint Id { get; set; }

		public string Name { get; set; }

		public bool ActionActivate { get; set; }

		public bool ActionDeactivate { get; set; }

		/// <summary>
		/// The container ("mask-serial") the licence is activated in; empty while it is not.
		/// </summary>
		public string CmContainer { get; set; }

		public List<uint> CmContainerTypeIds { get; set; } = new List<uint>();
	}
}
