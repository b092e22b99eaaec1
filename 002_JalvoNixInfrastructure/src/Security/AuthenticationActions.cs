/*
 * Action URIs used by both authentication contracts, so their synchronous and asynchronous forms
 * dispatch identically.
 */
namespace JalvoNix.Infrastructure.Security
{
   public static class AuthenticationActions
   {
      public const string AuthenticateAction = "http://www.JalvoNix.com/IAuthenticationChannel/Authenticate";
      public const string AuthenticateReplyAction = "http://www.JalvoNix.com/IAuthenticationChannel/AuthenticateReply";
   }
}
