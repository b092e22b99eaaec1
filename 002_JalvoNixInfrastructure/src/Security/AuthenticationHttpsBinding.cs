/*
 * Binding for the authentication endpoint: HTTPS transport, with user name and password sent as
 * message credentials.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel;
using System.ServiceModel.Security;

namespace JalvoNix.Infrastructure.Security
{
    internal class AuthenticationHttpsBinding : BasicHttpBinding
    {
        public AuthenticationHttpsBinding()
        {
            Security.Mode = BasicHttpSecurityMode.TransportWithMessageCredential;
            Security.Message.ClientCredentialType = BasicHttpMessageCredentialType.UserName;
            Security.Message.AlgorithmSuite = SecurityAlgorithmSuite.Default;

        }

        static AuthenticationHttpsBinding()
        {
            // Runs once per process at first use and replaces the process-wide certificate
            // callback for all HTTPS connections, accepting a server certificate only when no
            // policy errors were reported.
            ServicePointManager.ServerCertificateValidationCallback =
                (param0, param1, param2, param3) => param3 == SslPolicyErrors.None;
        }
    }
}
