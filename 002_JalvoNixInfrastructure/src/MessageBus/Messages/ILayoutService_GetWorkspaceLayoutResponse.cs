/*
 * Carries a single string as Result; it stays null until a sender assigns it.
 */
namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ILayoutService_GetWorkspaceLayoutResponse : Response
    {
        private string _Result = default(string);
        public string Result
        {
            get
            {
                return this._Result;
            }
            set
            {
                this._Result = value;
            }
        }
        /// <summary>
        /// Example: a Result of "abc" gives ILayoutService_GetWorkspaceLayoutResponse { Result =
        /// abc}, and a null Result leaves nothing after the equals sign.
        /// </summary>
        public override string ToString()
        {
            return (("ILayoutService_GetWorkspaceLayoutResponse { Result = " + Result) 
                        + "}");
        }
    }
}
