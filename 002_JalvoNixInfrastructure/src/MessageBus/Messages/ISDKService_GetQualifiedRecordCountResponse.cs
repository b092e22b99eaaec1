/*
 * Carries a long Result that reads 0 until assigned, so an unset response cannot be told apart
 * from a real 0.
 */
namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ISDKService_GetQualifiedRecordCountResponse : Response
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
        /// Example: a Result of 1500 prints as ISDKService_GetQualifiedRecordCountResponse { Result
        /// = 1500}.
        /// </summary>
        public override string ToString()
        {
            return (("ISDKService_GetQualifiedRecordCountResponse { Result = " + Result) 
                        + "}");
        }
    }
}
