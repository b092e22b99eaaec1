using System;
using System.ServiceModel;

namespace JalvoNix.Infrastructure.Security
{
    // Define a combined synchronous and asynchronous service channel interface for the client to use over this communication path.
    // This interface contains only the asynchronous operations, but the synchronous operations could also be included in a similar way.
    [ServiceContract(Name = "IAuthenticationChannel")]
    public interface IAuthenticationAsyncChannel
    {
        /// <summary>
        /// The contract Name and these actions match IAuthenticationChannel, so this async form
        /// reaches the same service operation.
        /// </summary>
        [OperationContract(AsyncPattern = true, Action = AuthenticationActions.AuthenticateAction, ReplyAction = AuthenticationActions.AuthenticateReplyAction)]
        IAsyncResult BeginAuthenticate(string userName, string password, AsyncCallback callback, object asyncState);
        /// <summary>
        /// Yields the token that BeginAuthenticate's reply carried.
        /// </summary>
        AuthenticationToken EndAuthenticate(IAsyncResult result);
   }
}
