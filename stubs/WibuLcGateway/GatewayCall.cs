// Stand-in for the licence-central gateway client (GatewayCall) that the licence manager calls to
// read tickets and to download activations, deactivations and updates. It stands for a licence
// server that refuses: every call answers ServerNotFound with an error text, makes no network call,
// and never returns ticket or update content. Compiled into 003, whose WibuLcGatewayApi types it
// returns.
namespace WibuLcGatewayApi
{
    public class GatewayCall
    {
        private readonly string _serverUrl;

        public GatewayCall(string serverUrl)
        {
            _serverUrl = serverUrl;
        }

        public JsonReturnType GetTicketInformation(string ticket, out JsonTicketInformation ticketInformation)
        {
            ticketInformation = new JsonTicketInformation { ReturnMessage = Refusal() };
            return JsonReturnType.ServerNotFound;
        }

        public JsonReturnType GetLicenseInformationFile(uint firmCode, string cmActId, out JsonUpdate update)
        {
            return Refuse(out update);
        }

        public JsonReturnType DoActivation(string ticket, uint firmCode, string remoteContext, string licenseIds, string cmActId, out JsonUpdate update)
        {
            return Refuse(out update);
        }

        public JsonReturnType DoDeactivation(string ticket, uint firmCode, string remoteContext, string licenseIds, string cmActId, string containerSerialNr, out JsonUpdate update)
        {
            return Refuse(out update);
        }

        public JsonReturnType DoAutoUpdate(uint firmCode, string remoteContext, string cmActId, out JsonUpdate update)
        {
            return Refuse(out update);
        }

        public JsonReturnType ConfirmLicenseUpdate(string remoteContext, out JsonConfirmation confirmation)
        {
            confirmation = new JsonConfirmation { ReturnMessage = Refusal() };
            return JsonReturnType.ServerNotFound;
        }

        private JsonReturnType Refuse(out JsonUpdate update)
        {
            update = new JsonUpdate { ReturnMessage = Refusal() };
            return JsonReturnType.ServerNotFound;
        }

        private JsonMessage.JsonReturnMessage Refusal()
        {
            return new JsonMessage.JsonReturnMessage
            {
                ErrorText = $"No licence server can be reached at '{_serverUrl}'; the request was refused."
            };
        }
    }
}
