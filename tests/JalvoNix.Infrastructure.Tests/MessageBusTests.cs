/*
 * Checks the bus without a network. OrderedMessageBus renumbers outgoing messages and releases
 * incoming ones in sequence, and a proxy call is matched to its response or error by
 * CorrelationId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.Exceptions;
using JalvoNix.Infrastructure.MessageBus;
using JalvoNix.Infrastructure.MessageBus.Messages;
using JalvoNix.Infrastructure.MessageBus.Proxies;
using Xunit;

namespace JalvoNix.Infrastructure.Tests
{
    public class MessageBusTests
    {
        [Fact]
        public void OrderedBusNumbersOutgoingAndReleasesIncomingInOrder()
        {
            var bus = new OrderedMessageBus();
            var sent = new List<int>();
            bus.OutputMessages.Subscribe(m => sent.Add(m.MessageNumber));
            bus.Send(new Request());
            // The preset 42 is overwritten, because numbering counts the sends: 1, 2, 3.
            bus.Send(new Request { MessageNumber = 42 });
            bus.Send(new Request());
            Assert.Equal(new[] { 1, 2, 3 }, sent);

            var received = new List<int>();
            bus.Subscribe<Response>(m => received.Add(m.MessageNumber));
            // Trace: 3 is held, 1 is released, 4 is held, the repeated 1 is dropped, and 2 then
            // releases the held 3 and 4, giving 1, 2, 3, 4.
            foreach (int number in new[] { 3, 1, 4, 1, 2 })
                bus.InputMessages.OnNext(new Response { MessageNumber = number });
            Assert.Equal(new[] { 1, 2, 3, 4 }, received);
        }

        [Fact]
        public void ProxyCallCompletesOnItsResponseAndFaultsOnAnError()
        {
            var bus = new MessageBus.MessageBus();
            var requests = new List<ISDKService_CreateTableRequest>();
            bus.OutputMessages.Subscribe(m => requests.Add((ISDKService_CreateTableRequest)m));
            var proxy = new SDKProxy(bus);

            Task<TableKey> first = proxy.CreateTable("Cars", "", "", null);
            Task<TableKey> second = proxy.CreateTable("Cars", "", "", null);
            var key = new TableKey(Guid.NewGuid());
            // A response with an unknown CorrelationId leaves both calls pending.
            bus.InputMessages.OnNext(new ISDKService_CreateTableResponse { CorrelationId = Guid.NewGuid(), Result = new TableKey(Guid.NewGuid()) });
            Assert.False(first.IsCompleted);
            // Matched by the first request's MessageId, so only the first call completes, with the
            // given key.
            bus.InputMessages.OnNext(new ISDKService_CreateTableResponse { CorrelationId = requests[0].MessageId, Result = key });
            Assert.Equal(key, first.Result);

            // An error message for the second request faults that call with a
            // JalvoNixServerException holding the Error.
            bus.InputMessages.OnNext(new ResponseErrorMessage { CorrelationId = requests[1].MessageId, Error = new Error { Message = "table exists" } });
            var error = Assert.IsType<JalvoNixServerException>(Assert.Throws<AggregateException>(() => second.Wait()).InnerException);
            Assert.Equal("table exists", error.Error.Message);
        }
    }
}
