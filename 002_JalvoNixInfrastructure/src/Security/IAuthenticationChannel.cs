/*
 * Synchronous request-reply authentication contract returning an AuthenticationToken; its explicit
 * name matches IAuthenticationAsyncChannel, so both map to one contract.
 */
using System;
using System.ServiceModel;

namespace JalvoNix.Infrastructure.Security
{
   [ServiceContract(Name = "IAuthenticationChannel")]
   public interface IAuthenticationChannel
   {
      [OperationContract(Action = AuthenticationActions.AuthenticateAction, ReplyAction = AuthenticationActions.AuthenticateReplyAction)]
      AuthenticationToken Authenticate(string username, string password);
   }
}
