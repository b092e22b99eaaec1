/*
 * Two Rx subjects carry messages in and out; each accepts OnNext pushes and Subscribe calls.
 */
using System.Reactive.Subjects;
using JalvoNix.Attributes;
using JalvoNix.Infrastructure.MessageBus.Messages;

namespace JalvoNix.Infrastructure.MessageBus
{
    [FunctionUnit]
    public interface IMessageBus
    {
        ISubject<Message> InputMessages { get; }
        ISubject<Message> OutputMessages { get; }
    }
}
