/*
 * Adds one MainWindowLayoutDto, held as Result, to the Response base. It holds
 * default(MainWindowLayoutDto) until it is assigned.
 */
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class ILayoutService_GetMainWindowLayoutResponse : Response
    {
        private MainWindowLayoutDto _Result = default(MainWindowLayoutDto);
        public MainWindowLayoutDto Result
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
        /// Builds a one-line label from Result's own ToString. A null Result leaves the slot empty,
        /// giving ILayoutService_GetMainWindowLayoutResponse { Result = }.
        /// </summary>
        public override string ToString()
        {
            return (("ILayoutService_GetMainWindowLayoutResponse { Result = " + Result) 
                        + "}");
        }
    }
}
