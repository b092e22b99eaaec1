/*
 * Carries a long Result that stays 0 until a sender sets it, the same value as a genuine zero.
 */
namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_GetRecordCountResponse : Response
    {
        private long _Result = default(long);
        public long Result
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
        /// Example: a Result of 42 prints as ISDKService_GetRecordCountResponse { Result = 42}.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKService_GetRecordCountResponse { Result = " + Result) 
                        + "}");
        }
    }
}
