/*
 * Stamps each outgoing message with the next consecutive number, starting at 1, and forwards it to
 * subscribers.
 */
using System;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
  [ComVisible(false)]
  public class SetMessageNumberSubject : ISubject<Message>
  {
    private readonly ISubject<Message> _subject = new Subject<Message>();
    internal volatile int _messageNumber;
    private readonly object _syncRoot = new object();

    public void OnNext(Message value)
    {
      // The lock keeps numbering and forwarding together, so concurrent senders get distinct
      // numbers and subscribers see them ascending.
      lock (_syncRoot)
      {
        int num = _messageNumber + 1;
        // Any number the message already carried is overwritten.
        value.MessageNumber = num;
        _messageNumber = num;
        _subject.OnNext(value);
      }
    }

    public void OnError(Exception error)
    {
      _subject.OnError(error);
    }

    public void OnCompleted()
    {
      _subject.OnCompleted();
    }

    public IDisposable Subscribe(IObserver<Message> observer)
    {
      return _subject.Subscribe(observer);
    }
  }
}
