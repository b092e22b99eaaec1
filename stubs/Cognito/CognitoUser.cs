// Stand-in for the SRP sign-in of Amazon.Extensions.CognitoAuthentication (CognitoUserPool,
// CognitoUser, InitiateSrpAuthRequest, AuthFlowResponse). No user pool is reachable here, so a
// sign-in is checked for its input and then refused; it never hands out a token.
using System;
using System.Threading.Tasks;
using Amazon.CognitoIdentityProvider;
using Amazon.CognitoIdentityProvider.Model;

namespace Amazon.Extensions.CognitoAuthentication
{
    public class CognitoUserPool
    {
        public CognitoUserPool(string poolID, string clientID, AmazonCognitoIdentityProviderClient provider, string clientSecret)
        {
            PoolID = poolID;
        }

        public string PoolID { get; }
    }

    public class InitiateSrpAuthRequest
    {
        public string Password { get; set; }
    }

    public class AuthFlowResponse
    {
        public AuthenticationResultType AuthenticationResult { get; }
    }

    public class CognitoUser
    {
        public CognitoUser(string userID, string clientID, CognitoUserPool pool, AmazonCognitoIdentityProviderClient provider)
        {
            UserID = userID;
            UserPool = pool;
            Provider = provider;
        }

        public string UserID { get; }

        public CognitoUserPool UserPool { get; }

        internal AmazonCognitoIdentityProviderClient Provider { get; }

        /// <summary>
        /// Checks the request as the sign-in does before it starts the SRP exchange, then refuses:
        /// the user pool that would prove the password is not reachable from here.
        /// </summary>
        public Task<AuthFlowResponse> StartWithSrpAuthAsync(InitiateSrpAuthRequest srpRequest)
        {
            if (srpRequest == null || string.IsNullOrEmpty(srpRequest.Password))
                throw new ArgumentNullException(nameof(srpRequest), "A password is required for SRP sign-in.");
            if (string.IsNullOrEmpty(UserID))
                throw new ArgumentException("A user name is required for SRP sign-in.");

            string region = Provider?.Region?.SystemName ?? "(no region)";
            return Task.FromException<AuthFlowResponse>(new NotAuthorizedException(
                string.Format("User '{0}' was not signed in: the user pool '{1}' in {2} is not reachable.", UserID, UserPool?.PoolID, region)));
        }
    }
}
