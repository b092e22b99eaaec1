/*
 * Pairs an output subject that stamps consecutive numbers on messages with an input subject that
 * releases messages in number order.
 */
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
  [ComVisible(false)]
  public class OrderedMessageBus : IMessageBus
  {
    /// <summary>
    /// Neither subject reads this field; each keeps its own counter.
    /// </summary>
    private volatile int _messageNumber;

    public OrderedMessageBus()
    {
      OutputMessages = new SetMessageNumberSubject();
      InputMessages = new OrderByMessageNumberSubject();
    }

    public ISubject<Message> InputMessages { get; private set; }

    public ISubject<Message> OutputMessages { get; private set; }

    public int MessageNumber
    {
      get
      {
        return _messageNumber;
      }
      set
      {
        _messageNumber = value;
      }
    }
  }
}
