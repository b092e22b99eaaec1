/*
 * Defines bus messages for the compressed-view service name, each a Message subclass with get/set
 * properties over private fields and a ToString listing every property. Messages without the
 * EventMessage suffix use descriptive names and all lead with an InfoscapeKey, most adding an
 * AttributeKey and a section index; the EventMessage classes carry the same kinds of values under
 * positional names Arg1 to Arg4 or a single Obj. No property is checked or defaulted, so keys and
 * sequences stay null and Int32 or Boolean values stay 0 or false unless a caller sets them.
 */
using System;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using System.Collections.Generic;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Pairs an infoscape key with a count; nothing else is carried.
    /// </summary>
    public class ICompressedViewService_SetMaxSectionCountMessage : Message
    {
        InfoscapeKey _InfoscapeKey;
        public InfoscapeKey InfoscapeKey { get { return _InfoscapeKey; } set { _InfoscapeKey = value; } }

        /// <summary>
        /// Plain Int32 with no range check: 0 or a negative count is stored and printed as given.
        /// </summary>
        Int32 _MaxSectionCount;
        public Int32 MaxSectionCount { get { return _MaxSectionCount; } set { _MaxSectionCount = value; } }

        public override string ToString() { return "ICompressedViewService_SetMaxSectionCountMessage { InfoscapeKey = " + InfoscapeKey + ", MaxSectionCount = " + MaxSectionCount + " }"; }
    }

    /// <summary>
    /// Carries only the infoscape key, with no attribute or section index, unlike the select and
    /// deselect messages below.
    /// </summary>
    public class ICompressedViewService_ClearSelectionMessage : Message
    {
        InfoscapeKey _InfoscapeKey;
        public InfoscapeKey InfoscapeKey { get { return _InfoscapeKey; } set { _InfoscapeKey = value; } }

        public override string ToString() { return "ICompressedViewService_ClearSelectionMessage { InfoscapeKey = " + InfoscapeKey + " }"; }
    }

    public class ICompressedViewService_SelectSectionMessage : Message
    {
        InfoscapeKey _InfoscapeKey;
        public InfoscapeKey InfoscapeKey { get { return _InfoscapeKey; } set { _InfoscapeKey = value; } }

        AttributeKey _AttributeKey;
        public AttributeKey AttributeKey { get { return _AttributeKey; } set { _AttributeKey = value; } }

        /// <summary>
        /// Unset, this stays 0, which is indistinguishable in the message from an explicit choice
        /// of index 0.
        /// </summary>
        Int32 _SectionIndex;
        public Int32 SectionIndex { get { return _SectionIndex; } set { _SectionIndex = value; } }

        public override string ToString() { return "ICompressedViewService_SelectSectionMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKey = " + AttributeKey + ", SectionIndex = " + SectionIndex + " }"; }
    }

    /// <summary>
    /// Holds only the end index; the anchor it starts from is not part of the message, so it must
    /// come from whatever state the receiver keeps.
    /// </summary>
    public class ICompressedViewService_SelectSectionsFromAnchorPointMessage : Message
    {
        InfoscapeKey _InfoscapeKey;
        public InfoscapeKey InfoscapeKey { get { return _InfoscapeKey; } set { _InfoscapeKey = value; } }

        AttributeKey _AttributeKey;
        public AttributeKey AttributeKey { get { return _AttributeKey; } set { _AttributeKey = value; } }

        Int32 _ToSectionIndex;
        public Int32 ToSectionIndex { get { return _ToSectionIndex; } set { _ToSectionIndex = value; } }

        public override string ToString() { return "ICompressedViewService_SelectSectionsFromAnchorPointMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKey = " + AttributeKey + ", ToSectionIndex = " + ToSectionIndex + " }"; }
    }

    /// <summary>
    /// Same three fields and types as the select-section message, differing only in its class name.
    /// </summary>
    public class ICompressedViewService_DeselectSectionMessage : Message
    {
        InfoscapeKey _InfoscapeKey;
        public InfoscapeKey InfoscapeKey { get { return _InfoscapeKey; } set { _InfoscapeKey = value; } }

        AttributeKey _AttributeKey;
        public AttributeKey AttributeKey { get { return _AttributeKey; } set { _AttributeKey = value; } }

        Int32 _SectionIndex;
        public Int32 SectionIndex { get { return _SectionIndex; } set { _SectionIndex = value; } }

        public override string ToString() { return "ICompressedViewService_DeselectSectionMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKey = " + AttributeKey + ", SectionIndex = " + SectionIndex + " }"; }
    }

    /// <summary>
    /// Mirrors the anchor-point select message field for field, again carrying only the end index.
    /// </summary>
    public class ICompressedViewService_DeselectSectionsFromAnchorPointMessage : Message
    {
        InfoscapeKey _InfoscapeKey;
        public InfoscapeKey InfoscapeKey { get { return _InfoscapeKey; } set { _InfoscapeKey = value; } }

        AttributeKey _AttributeKey;
        public AttributeKey AttributeKey { get { return _AttributeKey; } set { _AttributeKey = value; } }

        Int32 _ToSectionIndex;
        public Int32 ToSectionIndex { get { return _ToSectionIndex; } set { _ToSectionIndex = value; } }

        public override string ToString() { return "ICompressedViewService_DeselectSectionsFromAnchorPointMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKey = " + AttributeKey + ", ToSectionIndex = " + ToSectionIndex + " }"; }
    }

    /// <summary>
    /// Carries only the infoscape key; the count itself is not included.
    /// </summary>
    public class ICompressedViewService_MaxSectionCountSetEventMessage : Message
    {
        InfoscapeKey _Obj;
        public InfoscapeKey Obj { get { return _Obj; } set { _Obj = value; } }

        public override string ToString() { return "ICompressedViewService_MaxSectionCountSetEventMessage { Obj = " + Obj + " }"; }
    }

    public class ICompressedViewService_SectionsEventMessage : Message
    {
        InfoscapeKey _Arg1;
        public InfoscapeKey Arg1 { get { return _Arg1; } set { _Arg1 = value; } }

        /// <summary>
        /// The setter keeps the reference it is given, so if the source is a deferred query or a
        /// collection changed later, readers see that later state; ToString never enumerates it.
        /// </summary>
        IEnumerable<CombinedSectionCollectionDto> _Arg2;
        public IEnumerable<CombinedSectionCollectionDto> Arg2 { get { return _Arg2; } set { _Arg2 = value; } }

        public override string ToString() { return "ICompressedViewService_SectionsEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }"; }
    }

    /// <summary>
    /// Same shape as the sections message, with AnimatedSectionCollectionDto items in place of
    /// CombinedSectionCollectionDto.
    /// </summary>
    public class ICompressedViewService_AnimatedSectionsEventMessage : Message
    {
        InfoscapeKey _Arg1;
        public InfoscapeKey Arg1 { get { return _Arg1; } set { _Arg1 = value; } }

        IEnumerable<AnimatedSectionCollectionDto> _Arg2;
        public IEnumerable<AnimatedSectionCollectionDto> Arg2 { get { return _Arg2; } set { _Arg2 = value; } }

        public override string ToString() { return "ICompressedViewService_AnimatedSectionsEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }"; }
    }

    /// <summary>
    /// Arg3 is a sequence of doubles tied to the attribute in Arg2, with a Boolean flag alongside.
    /// </summary>
    public class ICompressedViewService_NumericValueFactorsEventMessage : Message
    {
        InfoscapeKey _Arg1;
        public InfoscapeKey Arg1 { get { return _Arg1; } set { _Arg1 = value; } }

        AttributeKey _Arg2;
        public AttributeKey Arg2 { get { return _Arg2; } set { _Arg2 = value; } }

        IEnumerable<Double> _Arg3;
        public IEnumerable<Double> Arg3 { get { return _Arg3; } set { _Arg3 = value; } }

        /// <summary>
        /// Defaults to false when unset; ToString renders it as True or False.
        /// </summary>
        Boolean _Arg4;
        public Boolean Arg4 { get { return _Arg4; } set { _Arg4 = value; } }

        public override string ToString() { return "ICompressedViewService_NumericValueFactorsEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + ", Arg4 = " + Arg4 + " }"; }
    }

    public class ICompressedViewService_SelectionClearedEventMessage : Message
    {
        InfoscapeKey _Obj;
        public InfoscapeKey Obj { get { return _Obj; } set { _Obj = value; } }

        public override string ToString() { return "ICompressedViewService_SelectionClearedEventMessage { Obj = " + Obj + " }"; }
    }

    public class ICompressedViewService_SectionsSelectedEventMessage : Message
    {
        InfoscapeKey _Arg1;
        public InfoscapeKey Arg1 { get { return _Arg1; } set { _Arg1 = value; } }

        AttributeKey _Arg2;
        public AttributeKey Arg2 { get { return _Arg2; } set { _Arg2 = value; } }

        /// <summary>
        /// Stores the index sequence as given; neither duplicates nor order are checked, and
        /// ToString shows the sequence object's text rather than its indices.
        /// </summary>
        IEnumerable<Int32> _Arg3;
        public IEnumerable<Int32> Arg3 { get { return _Arg3; } set { _Arg3 = value; } }

        Boolean _Arg4;
        public Boolean Arg4 { get { return _Arg4; } set { _Arg4 = value; } }

        public override string ToString() { return "ICompressedViewService_SectionsSelectedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + ", Arg4 = " + Arg4 + " }"; }
    }

    /// <summary>
    /// Same key-plus-attribute pair as the selection message above, with a single Boolean in place
    /// of the index list and flag.
    /// </summary>
    public class ICompressedViewService_ValueSelectionChangedEventMessage : Message
    {
        InfoscapeKey _Arg1;
        public InfoscapeKey Arg1 { get { return _Arg1; } set { _Arg1 = value; } }

        AttributeKey _Arg2;
        public AttributeKey Arg2 { get { return _Arg2; } set { _Arg2 = value; } }

        Boolean _Arg3;
        public Boolean Arg3 { get { return _Arg3; } set { _Arg3 = value; } }

        public override string ToString() { return "ICompressedViewService_ValueSelectionChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + " }"; }
    }
}
