/*
 * Holds the bus's two message streams. InputMessages and OutputMessages are each an Rx Subject
 * created once in the constructor. Because a Subject keeps no history, a subscriber sees only
 * messages pushed after it subscribes, and each pushed message goes to every current subscriber.
 */
using System.Reactive.Subjects;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MessageBus : IMessageBus
    {
        #region Fields

        private ISubject<Message> _inputSubject;
        private ISubject<Message> _outputSubject;

        #endregion

        public MessageBus()
        {
            // The setters are private, so these two subjects stay the same objects for the bus's
            // whole lifetime.
            InputMessages = new Subject<Message>();
            OutputMessages = new Subject<Message>();
        }

        #region IMessageBus Members

        public ISubject<Message> InputMessages
                    {
                        get { return _inputSubject; }
                        private set { _inputSubject = value; }
                    }

        public ISubject<Message> OutputMessages
                    {
                        get { return _outputSubject; }
                        private set { _outputSubject = value; }
                    }

        #endregion
    }
}
