// Stand-in for the client of the Cognito user pool sign-in service (Amazon.CognitoIdentityProvider).
// There is no sign-in service on this machine: the client holds the region it is given, and every
// sign-in is answered with a refusal (see CognitoUser).
using Amazon.Runtime;

namespace Amazon.CognitoIdentityProvider
{
    public class AmazonCognitoIdentityProviderClient
    {
        public AmazonCognitoIdentityProviderClient(AWSCredentials credentials, RegionEndpoint region)
        {
            Region = region;
        }

        public RegionEndpoint Region { get; }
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
    }
}
