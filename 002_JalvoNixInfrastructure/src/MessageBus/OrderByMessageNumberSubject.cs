/*
 * Releases incoming messages to subscribers in consecutive MessageNumber order. A message one past
 * the last dispatched number goes out at once, while later ones wait in a MessageQueue. Each
 * dispatch then drains any queued successors. OnNext calls are serialized by a lock, and errors,
 * completion and subscriptions pass straight to the inner subject.
 */
using System;
using System.Reactive.Subjects;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
  [ComVisible(false)]
  public class OrderByMessageNumberSubject : ISubject<Message>
  {
    private readonly ISubject<Message> _subject = new Subject<Message>();
    /// <summary>
    /// This is the last dispatched number. It starts at 0, so the first message expected is 1.
    /// </summary>
    internal volatile int _messageNumber;
    private readonly MessageQueue _messageQueue = new MessageQueue();
    private readonly object _syncRoot = new object();

    public void OnNext(Message value)
    {
      lock (_syncRoot)
      {
        int num = _messageNumber + 1;
        if (value.MessageNumber == num)
        {
          _messageNumber = num;
          DispatchMessage(value);
        }
        else
        {
          // A number at or below the last dispatched one is dropped.
          if (value.MessageNumber <= num)
            return;
          _messageQueue.Add(value);
        }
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

    private void DispatchMessage(Message value)
    {
      _subject.OnNext(value);
      if (_messageQueue.IsEmpty)
        return;
      // For example, if the last number was 4 and the queue holds 6 and 7, the arrival of 5
      // dispatches 5, 6 and 7 by recursion, one frame per message.
      int messageNumber1 = _messageQueue.GetFirstMessageNumber();
      int num = value.MessageNumber + 1;
      // At a gap, the remaining queued messages wait for a later arrival.
      if (messageNumber1 != num)
        return;
      Message message = _messageQueue.ExtractFirstMessage();
      _messageNumber = num;
      DispatchMessage(message);
    }
  }
}
