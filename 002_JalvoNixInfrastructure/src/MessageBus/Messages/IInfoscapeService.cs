/*
 * Defines bus messages for the infoscape service name, each a Message subclass with get/set
 * properties over private fields and a ToString naming every property. The messages without the
 * EventMessage suffix name their fields and take an infoscape key, a value-list key or a chart
 * view key; the one EventMessage class uses positional Arg1 and Arg2. Properties are neither
 * validated nor given defaults.
 */
using System;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using System.Collections.Generic;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IInfoscapeService_SwitchViewMessage : Message
    {
        InfoscapeKey _InfoscapeKey;
        public InfoscapeKey InfoscapeKey { get { return _InfoscapeKey; } set { _InfoscapeKey = value; } }

        /// <summary>
        /// ViewType is printed through its own ToString in the message text.
        /// </summary>
        ViewType _ViewType;
        public ViewType ViewType { get { return _ViewType; } set { _ViewType = value; } }

        public override string ToString() { return "IInfoscapeService_SwitchViewMessage { InfoscapeKey = " + InfoscapeKey + ", ViewType = " + ViewType + " }"; }
    }

    public class IInfoscapeService_CreateValueListMessage : Message
    {
        InfoscapeKey _InfoscapeKey;
        public InfoscapeKey InfoscapeKey { get { return _InfoscapeKey; } set { _InfoscapeKey = value; } }

        AttributeKey _AttributeKey;
        public AttributeKey AttributeKey { get { return _AttributeKey; } set { _AttributeKey = value; } }

        /// <summary>
        /// Kept as a plain String with no format check; a null or malformed value is stored and
        /// printed as given.
        /// </summary>
        String _ReferenceGuid;
        public String ReferenceGuid { get { return _ReferenceGuid; } set { _ReferenceGuid = value; } }

        public override string ToString() { return "IInfoscapeService_CreateValueListMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKey = " + AttributeKey + ", ReferenceGuid = " + ReferenceGuid + " }"; }
    }

    /// <summary>
    /// Identified only by its ValueListKey, with no infoscape or attribute key alongside.
    /// </summary>
    public class IInfoscapeService_RemoveValueListMessage : Message
    {
        ValueListKey _ValueListKey;
        public ValueListKey ValueListKey { get { return _ValueListKey; } set { _ValueListKey = value; } }

        public override string ToString() { return "IInfoscapeService_RemoveValueListMessage { ValueListKey = " + ValueListKey + " }"; }
    }

    public class IInfoscapeService_CreateChartViewMessage : Message
    {
        InfoscapeKey _InfoscapeKey;
        public InfoscapeKey InfoscapeKey { get { return _InfoscapeKey; } set { _InfoscapeKey = value; } }

        IEnumerable<AttributeKey> _Attributes;
        /// <summary>
        /// The attribute sequence is stored by reference as given; an empty or null sequence is
        /// accepted, and ToString prints the sequence object's text, not the keys in it.
        /// </summary>
        public IEnumerable<AttributeKey> Attributes { get { return _Attributes; } set { _Attributes = value; } }

        public override string ToString() { return "IInfoscapeService_CreateChartViewMessage { InfoscapeKey = " + InfoscapeKey + ", Attributes = " + Attributes + " }"; }
    }

    public class IInfoscapeService_RemoveChartViewMessage : Message
    {
        ChartViewKey _ChartViewKey;
        public ChartViewKey ChartViewKey { get { return _ChartViewKey; } set { _ChartViewKey = value; } }

        public override string ToString() { return "IInfoscapeService_RemoveChartViewMessage { ChartViewKey = " + ChartViewKey + " }"; }
    }

    /// <summary>
    /// Carries the same InfoscapeKey and ViewType pair as the switch-view message, but under the
    /// positional names Arg1 and Arg2.
    /// </summary>
    public class IInfoscapeService_InfoscapeViewSwitchedEventMessage : Message
    {
        InfoscapeKey _Arg1;
        public InfoscapeKey Arg1 { get { return _Arg1; } set { _Arg1 = value; } }

        ViewType _Arg2;
        public ViewType Arg2 { get { return _Arg2; } set { _Arg2 = value; } }

        public override string ToString() { return "IInfoscapeService_InfoscapeViewSwitchedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }"; }
    }
}
