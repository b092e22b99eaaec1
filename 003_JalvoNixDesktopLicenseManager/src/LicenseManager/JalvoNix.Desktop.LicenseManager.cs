using System;
using System.ComponentModel;

namespace LicenseManager
{
	/// <summary>
	/// <para lang="de">
	/// Ein Ausleihtyp gibt an, zu welcher Gruppe eine Lizenz gehört.
	/// </para>
	/// <para lang="en">
	/// A borrow type indicates to which group a license belongs.
	/// </para>
	/// </summary>
	public enum CmLicenseBorrowType
	{
		/// <summary>
		/// <para lang="de">Eine reguläre Lizenz, keine ausleihbare Lizenz .</para>
		/// <para lang="en">A regular license, not a borrowed licence.</para>
		/// </summary>
		StandardLicense,
		/// <summary>
		/// <para lang="de">Eine ausleihbare Lizenz des Lizenzservers.</para>
		/// <para lang="en">A borrowed licence from the licence server.</para>
		/// </summary>
		BorrowServer,
		/// <summary>
		/// <para lang="de">Eine ausleihbare Lizenz des Clients.</para>
		/// <para lang="en">A borrowed licence from the client.</para>
		/// </summary>
		BorrowClient
	};

	internal static class Definitions
	{
		/// <summary>
		/// The loopback address stands for the local license server.
		/// </summary>
		public const String Localhost = "127.0.0.1";
		/// <summary>
		/// Kept as a string; compare it as a version, not as text, because text order differs from
		/// version order.
		/// </summary>
		public const String RequiredRuntimeVersion = "6.10.2000.202";
		/// <summary>
		/// Same rule as the runtime version: parse before comparing.
		/// </summary>
		public const String RequiredCmContainerVersion = "3.0";
	}
}
