/*
 * Adds one InfoscapeLayoutDto, held as Result, to the Response base. The field holds
 * default(InfoscapeLayoutDto) until a sender assigns it.
 */
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ILayoutService_GetInfoscapeLayoutResponse : Response
    {
        private InfoscapeLayoutDto _Result = default(InfoscapeLayoutDto);
        public InfoscapeLayoutDto Result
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
        /// Joins the class name with Result's own text. A null Result concatenates as nothing,
        /// giving ILayoutService_GetInfoscapeLayoutResponse { Result = }.
        /// </summary>
        public override string ToString()
        {
            return (("ILayoutService_GetInfoscapeLayoutResponse { Result = " + Result) 
                        + "}");
        }
    }
}
