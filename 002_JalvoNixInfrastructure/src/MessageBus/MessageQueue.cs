/*
 * Keeps messages sorted ascending by MessageNumber, so the lowest number is always read and
 * removed from the front.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
  [ComVisible(false)]
  public class MessageQueue
  {
    private readonly IList<Message> _messages = new List<Message>();

    public void Add(Message message)
    {
      if (IsEmpty)
        _messages.Add(message);
      else
        InsertOrdered(message);
    }

    public bool IsEmpty
    {
      get
      {
        return _messages.Count < 1;
      }
    }

    /// <summary>
    /// This throws when the queue is empty, so callers check IsEmpty first.
    /// </summary>
    public int GetFirstMessageNumber()
    {
      return _messages[0].MessageNumber;
    }

    public Message ExtractFirstMessage()
    {
      Message message = _messages[0];
      _messages.RemoveAt(0);
      return message;
    }

    /// <summary>
    /// A linear scan finds the first entry whose number is not below the new one. For example, with
    /// 3,5,8 a new 6 goes in at index 2. A duplicate number lands before its equal, and a number
    /// above all is appended.
    /// </summary>
    private void InsertOrdered(Message message)
    {
      int index = 0;
      int num = _messages[0].MessageNumber;
      while (num < message.MessageNumber)
      {
        ++index;
        if (index >= _messages.Count)
          break;
        num = _messages[index].MessageNumber;
      }
      _messages.Insert(index, message);
    }
  }
}
