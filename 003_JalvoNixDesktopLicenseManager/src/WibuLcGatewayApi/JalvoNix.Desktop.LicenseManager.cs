namespace WibuLcGatewayApi
{
	/// <summary>
	/// <para lang="de">Gibt Details an, ob und warum die Anfrage erfolgreich war.</para>
	/// <para lang="en">Indicates whether and why the request was successful.</para>
	/// </summary>
	public enum JsonReturnType
	{
		/// <summary>
		/// <para lang="de">Die Anforderung wurde erfolgreich abgeschlossen.</para>
		/// <para lang="en">The request was successfully completed.</para>
		/// </summary>
		Ok = 0,
		/// <summary>
		/// <para lang="de">Die Anfrage des Clients war fehlerhaft.</para>
		/// <para lang="en">The request of the client was faulty.</para>
		/// </summary>
		ClientError,
		/// <summary>
		/// <para lang="de">Der Vorgang kann vorübergehend nicht abgeschlossen werden.</para>
		/// <para lang="en">The operation cannot be completed at the moment.</para>
		/// </summary>
		TemporarilyUnreachable,
		/// <summary>
		/// <para lang="de">Ein Fehler ist auf dem Server aufgetreten.</para>
		/// <para lang="en">An error has occurred on the server.</para>
		/// </summary>
		ServerError,
		/// <summary>
		/// <para lang="de">Der angegebene Server konnte nicht gefunden werden oder ist nicht erreichbar.</para>
		/// <para lang="en">The specified server could not be found or is not reachable.</para>
		/// </summary>
		ServerNotFound,
		/// <summary>
		/// <para lang="de">Der Server hat eine Antwort in einem unerwarteten Format zurückgegeben.</para>
		/// <para lang="en">The server returned a response in an unexpected format.</para>
		/// </summary>
		ServerFormatError,
		/// <summary>
		/// <para lang="de">Ein unbekannter Fehler ist aufgetreten.</para>
		/// <para lang="en">An unknown error has occurred.</para>
		/// </summary> 
		UnknownError
	}
}
