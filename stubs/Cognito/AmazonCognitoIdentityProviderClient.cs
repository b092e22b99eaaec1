// Stand-in for the client of the Cognito user pool sign-in service (Amazon.CognitoIdentityProvider).
// There is no sign-in service on this machine: the client holds the credentials and the region it is
// given and answers every sign-in with a refusal (see CognitoUser).
using System;
using Amazon.Runtime;

namespace Amazon.CognitoIdentityProvider
{
    public class AmazonCognitoIdentityProviderClient : IDisposable
    {
        public AmazonCognitoIdentityProviderClient(AWSCredentials credentials, RegionEndpoint region)
        {
            Credentials = credentials;
            Region = region;
        }

        public AWSCredentials Credentials { get; }

        public RegionEndpoint Region { get; }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Raised when the user pool does not sign the user in.
    /// </summary>
    public class NotAuthorizedException : AmazonServiceException
    {
        public NotAuthorizedException(string message) : base(message)
        {
        }
    }
}

namespace Amazon.CognitoIdentityProvider.Model
{
    /// <summary>
    /// The tokens a successful sign-in hands back.
    /// </summary>
    public class AuthenticationResultType
    {
        public string IdToken { get; set; }

        public string AccessToken { get; set; }
    }
}
