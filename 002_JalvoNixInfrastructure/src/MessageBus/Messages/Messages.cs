/*
 * Defines the payload classes passed over the message bus, one class per call or event, each
 * deriving from Message. A sender creates an instance, assigns its properties and hands it to the
 * bus. A receiver reads the properties back. No constructor, validation or required order exists:
 * every property is a plain read/write pair over a private field, so any unset value keeps its
 * type's default. Classes whose names end in EventMessage name their payload positionally as Obj
 * or Arg1 to Arg4, while the others use descriptive property names. Every class overrides ToString
 * to produce a one-line "TypeName { Prop = value, ... }" text, with properties in declaration
 * order.
 */
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Options;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Holds a single InfoscapeKey under the positional name Obj. No constructor sets it, so a new
    /// instance carries the field's default until the sender assigns Obj.
    /// </summary>
    public class IInfoscapeService_ZoomCompletedEventMessage : Message
    {
        private InfoscapeKey obj;
        public InfoscapeKey Obj
        {
            get => this.obj;
            set => this.obj = value;
        }

        /// <summary>
        /// The (object) cast makes the concatenation call the key's own ToString. A null Obj prints
        /// as empty text instead of throwing, which gives
        /// "IInfoscapeService_ZoomCompletedEventMessage { Obj =  }".
        /// </summary>
        public override string ToString()
        {
            return
                "IInfoscapeService_ZoomCompletedEventMessage { Obj = " + (object) this.Obj + " }";
        }
    }

    /// <summary>
    /// Has the same shape as the zoom message, with only the type name and the ToString label
    /// differing. Receivers must therefore tell the two apart by type, not by payload.
    /// </summary>
    public class IInfoscapeService_ResetCompletedEventMessage : Message
    {
        private InfoscapeKey obj;
        public InfoscapeKey Obj
        {
            get => this.obj;
            set => this.obj = value;
        }

        public override string ToString()
        {
            return
                "IInfoscapeService_ResetCompletedEventMessage { Obj = " + (object) this.Obj + " }";
        }
    }

    /// <summary>
    /// Its payload is again just the key in Obj. Nothing in this message says what was selected.
    /// </summary>
    public class IInfoscapeService_SelectionCompletedEventMessage : Message
    {
        private InfoscapeKey obj;
        public InfoscapeKey Obj
        {
            get => this.obj;
            set => this.obj = value;
        }

        public override string ToString()
        {
            return
                "IInfoscapeService_SelectionCompletedEventMessage { Obj = " + (object) this.Obj + " }";
        }
    }

    /// <summary>
    /// This is the fourth Obj-only completion message. Its ToString label matches the class name,
    /// so log lines can be traced back to the type.
    /// </summary>
    public class IInfoscapeService_SwitchViewCompletedEventMessage : Message
    {
        private InfoscapeKey obj;
        public InfoscapeKey Obj
        {
            get => this.obj;
            set => this.obj = value;
        }

        public override string ToString()
        {
            return
                "IInfoscapeService_SwitchViewCompletedEventMessage { Obj = " + (object) this.Obj + " }";
        }
    }

    /// <summary>
    /// Carries one MainWindowLayoutDto. The setter accepts null and performs no checks.
    /// </summary>
    public class ILayoutService_SetMainWindowLayoutMessage : Message
    {
        private MainWindowLayoutDto mainWindowLayoutDto;
        public MainWindowLayoutDto MainWindowLayoutDto
        {
            get => this.mainWindowLayoutDto;
            set => this.mainWindowLayoutDto = value;
        }

        public override string ToString()
        {
            // Renders the DTO through its own ToString. If that type does not override ToString,
            // the output shows its type name instead of its contents.
            return
                "ILayoutService_SetMainWindowLayoutMessage { MainWindowLayoutDto = " +
                (object) this.MainWindowLayoutDto + " }";
        }
    }

    /// <summary>
    /// This message has no payload, and its type alone expresses the request. The fixed ToString
    /// text with two spaces inside the braces matches the other payload-free messages.
    /// </summary>
    public class ILayoutService_GetMainWindowLayoutMessage : Message
    {
        public override string ToString()
        {
            return "ILayoutService_GetMainWindowLayoutMessage {  }";
        }
    }

    /// <summary>
    /// The layout travels as a plain string, and nothing here parses or checks its format.
    /// </summary>
    public class ILayoutService_SetWorkspaceLayoutMessage : Message
    {
        private string layout;
        public string Layout
        {
            get => this.layout;
            set => this.layout = value;
        }

        public override string ToString()
        {
            // No cast is needed because Layout is already a string. It is inserted unquoted, so
            // null and empty both print as nothing after "Layout = ".
            return "ILayoutService_SetWorkspaceLayoutMessage { Layout = " + this.Layout + " }";
        }
    }

    /// <summary>
    /// This message is payload-free, like the main window get message.
    /// </summary>
    public class ILayoutService_GetWorkspaceLayoutMessage : Message
    {
        public override string ToString()
        {
            return "ILayoutService_GetWorkspaceLayoutMessage {  }";
        }
    }

    /// <summary>
    /// The key and the layout DTO are independent fields. Either can be left unset, and the message
    /// still builds and prints.
    /// </summary>
    public class ILayoutService_SetInfoscapeLayoutMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private InfoscapeLayoutDto infoscapeLayoutDto;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public InfoscapeLayoutDto InfoscapeLayoutDto
        {
            get => this.infoscapeLayoutDto;
            set => this.infoscapeLayoutDto = value;
        }

        public override string ToString()
        {
            // Lists both properties separated by ", ". For example, key k and DTO d give
            // "ILayoutService_SetInfoscapeLayoutMessage { InfoscapeKey = k, InfoscapeLayoutDto = d
            // }", with each part shown through its own ToString.
            return
                "ILayoutService_SetInfoscapeLayoutMessage { InfoscapeKey = " + (object) this.InfoscapeKey +
                ", InfoscapeLayoutDto = " + (object) this.InfoscapeLayoutDto + " }";
        }
    }

    /// <summary>
    /// Only the key is carried, and no layout data travels in this message.
    /// </summary>
    public class ILayoutService_GetInfoscapeLayoutMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public override string ToString()
        {
            return
                "ILayoutService_GetInfoscapeLayoutMessage { InfoscapeKey = " + (object) this.InfoscapeKey +
                " }";
        }
    }

    /// <summary>
    /// This message has no payload, so its type alone carries the request.
    /// </summary>
    public class ILayoutService_SaveLayoutsMessage : Message
    {
        public override string ToString()
        {
            return "ILayoutService_SaveLayoutsMessage {  }";
        }
    }

    /// <summary>
    /// Although the name mentions collapsed groups, the message holds only the InfoscapeKey. No
    /// group list is part of the payload.
    /// </summary>
    public class ILayoutService_SetCollapsedGroupsMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public override string ToString()
        {
            return
                "ILayoutService_SetCollapsedGroupsMessage { InfoscapeKey = " + (object) this.InfoscapeKey +
                " }";
        }
    }

    /// <summary>
    /// Mirrors the set message, with the key as its only payload.
    /// </summary>
    public class ILayoutService_LoadCollapsedGroupsMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public override string ToString()
        {
            return
                "ILayoutService_LoadCollapsedGroupsMessage { InfoscapeKey = " + (object) this.InfoscapeKey +
                " }";
        }
    }

    /// <summary>
    /// Pairs a key with an int step count.
    /// </summary>
    public class INavigationService_NavigateForwardMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        /// <summary>
        /// This defaults to 0 when never assigned. No range check exists, so zero or negative
        /// values pass unchanged to whatever handles the message.
        /// </summary>
        private int step;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public int Step
        {
            get => this.step;
            set => this.step = value;
        }

        public override string ToString()
        {
            // The int is boxed by the cast and printed with its own ToString. For example, Step =
            // 2 yields "... , Step = 2 }".
            return
                "INavigationService_NavigateForwardMessage { InfoscapeKey = " + (object) this.InfoscapeKey +
                ", Step = " + (object) this.Step + " }";
        }
    }

    /// <summary>
    /// Has the same fields as the forward message, and only the type distinguishes direction. Step
    /// is likewise unchecked and defaults to 0.
    /// </summary>
    public class INavigationService_NavigateBackMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private int step;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public int Step
        {
            get => this.step;
            set => this.step = value;
        }

        public override string ToString()
        {
            return
                "INavigationService_NavigateBackMessage { InfoscapeKey = " + (object) this.InfoscapeKey +
                ", Step = " + (object) this.Step + " }";
        }
    }

    /// <summary>
    /// Arg1 and Arg2 are positional names. Arg1 is the key and Arg2 the NavigationHistoryDto,
    /// matching the order they appear in ToString.
    /// </summary>
    public class INavigationService_ForwardHistoryChangedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private NavigationHistoryDto arg2;
        public InfoscapeKey Arg1
        {
            get => this.arg1;
            set => this.arg1 = value;
        }

        public NavigationHistoryDto Arg2
        {
            get => this.arg2;
            set => this.arg2 = value;
        }

        public override string ToString()
        {
            return
                "INavigationService_ForwardHistoryChangedEventMessage { Arg1 = " + (object) this.Arg1 +
                ", Arg2 = " + (object) this.Arg2 + " }";
        }
    }

    /// <summary>
    /// Has the same positional pair as the forward history message: the key in Arg1 and the history
    /// DTO in Arg2.
    /// </summary>
    public class INavigationService_BackwardHistoryChangedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private NavigationHistoryDto arg2;
        public InfoscapeKey Arg1
        {
            get => this.arg1;
            set => this.arg1 = value;
        }

        public NavigationHistoryDto Arg2
        {
            get => this.arg2;
            set => this.arg2 = value;
        }

        public override string ToString()
        {
            return
                "INavigationService_BackwardHistoryChangedEventMessage { Arg1 = " + (object) this.Arg1 +
                ", Arg2 = " + (object) this.Arg2 + " }";
        }
    }

    /// <summary>
    /// This completion message carries only the key in Obj.
    /// </summary>
    public class INavigationService_NavigationCompletedEventMessage : Message
    {
        private InfoscapeKey obj;
        public InfoscapeKey Obj
        {
            get => this.obj;
            set => this.obj = value;
        }

        public override string ToString()
        {
            return
                "INavigationService_NavigationCompletedEventMessage { Obj = " + (object) this.Obj + " }";
        }
    }

    /// <summary>
    /// Carries a whole OptionCollection in a single property.
    /// </summary>
    public class IOptionService_SetOptionsMessage : Message
    {
        private OptionCollection options;
        public OptionCollection Options
        {
            get => this.options;
            set => this.options = value;
        }

        public override string ToString()
        {
            // The collection prints through its own ToString. If OptionCollection does not
            // override it, the log line shows a type name rather than the options.
            return
                "IOptionService_SetOptionsMessage { Options = " + (object) this.Options + " }";
        }
    }

    /// <summary>
    /// This message has no payload.
    /// </summary>
    public class IOptionService_GetDefaultOptionsMessage : Message
    {
        public override string ToString()
        {
            return "IOptionService_GetDefaultOptionsMessage {  }";
        }
    }

    /// <summary>
    /// This message is also payload-free and is separate from the default options request above.
    /// </summary>
    public class IOptionService_GetChartOptionMessage : Message
    {
        public override string ToString()
        {
            return "IOptionService_GetChartOptionMessage {  }";
        }
    }

    /// <summary>
    /// Carries one ChartOption under a descriptive name. There is no key, so the payload does not
    /// name an infoscape.
    /// </summary>
    public class IOptionService_SetChartOptionMessage : Message
    {
        private ChartOption chartOption;
        public ChartOption ChartOption
        {
            get => this.chartOption;
            set => this.chartOption = value;
        }

        public override string ToString()
        {
            return
                "IOptionService_SetChartOptionMessage { ChartOption = " + (object) this.ChartOption + " }";
        }
    }

    /// <summary>
    /// Pairs a key with an int limit. MaxSectionCount defaults to 0 and accepts any int, including
    /// negatives, without complaint.
    /// </summary>
    public class IOverviewService_SetMaxSectionCountMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private int maxSectionCount;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public int MaxSectionCount
        {
            get => this.maxSectionCount;
            set => this.maxSectionCount = value;
        }

        public override string ToString()
        {
            return
                "IOverviewService_SetMaxSectionCountMessage { InfoscapeKey = " + (object) this.InfoscapeKey +
                ", MaxSectionCount = " + (object) this.MaxSectionCount + " }";
        }
    }

    /// <summary>
    /// Only the key is needed, because nothing in the payload names individual sections.
    /// </summary>
    public class IOverviewService_ClearSelectionMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public override string ToString()
        {
            return
                "IOverviewService_ClearSelectionMessage { InfoscapeKey = " + (object) this.InfoscapeKey +
                " }";
        }
    }

    /// <summary>
    /// Identifies one section by three coordinates: the key, the AttributeKey, and an int index.
    /// The index is not checked against any range here, and when left unset it is 0.
    /// </summary>
    public class IOverviewService_SelectSectionMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private AttributeKey attributeKey;
        private int sectionIndex;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public AttributeKey AttributeKey
        {
            get => this.attributeKey;
            set => this.attributeKey = value;
        }

        public int SectionIndex
        {
            get => this.sectionIndex;
            set => this.sectionIndex = value;
        }

        public override string ToString()
        {
            // Prints all three values in declaration order. For example, key k, attribute a and
            // index 3 give "{ InfoscapeKey = k, AttributeKey = a, SectionIndex = 3 }".
            return
                "IOverviewService_SelectSectionMessage { InfoscapeKey = " + (object) this.InfoscapeKey +
                ", AttributeKey = " + (object) this.AttributeKey + ", SectionIndex = " +
                (object) this.SectionIndex + " }";
        }
    }

    /// <summary>
    /// Carries a single target index named ToSectionIndex rather than a start and end pair.
    /// </summary>
    public class IOverviewService_SelectSectionsFromAnchorPointMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private AttributeKey attributeKey;
        /// <summary>
        /// Defaults to 0 like the other int payloads, and no bounds are enforced here.
        /// </summary>
        private int toSectionIndex;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public AttributeKey AttributeKey
        {
            get => this.attributeKey;
            set => this.attributeKey = value;
        }

        public int ToSectionIndex
        {
            get => this.toSectionIndex;
            set => this.toSectionIndex = value;
        }

        public override string ToString()
        {
            return
                "IOverviewService_SelectSectionsFromAnchorPointMessage { InfoscapeKey = " +
                (object) this.InfoscapeKey + ", AttributeKey = " + (object) this.AttributeKey +
                ", ToSectionIndex = " + (object) this.ToSectionIndex + " }";
        }
    }

    /// <summary>
    /// Has the same three fields as the select message and differs only by type. A handler that
    /// switches on type must list both.
    /// </summary>
    public class IOverviewService_DeselectSectionMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private AttributeKey attributeKey;
        private int sectionIndex;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public AttributeKey AttributeKey
        {
            get => this.attributeKey;
            set => this.attributeKey = value;
        }

        public int SectionIndex
        {
            get => this.sectionIndex;
            set => this.sectionIndex = value;
        }

        public override string ToString()
        {
            return
                "IOverviewService_DeselectSectionMessage { InfoscapeKey = " + (object) this.InfoscapeKey +
                ", AttributeKey = " + (object) this.AttributeKey + ", SectionIndex = " +
                (object) this.SectionIndex + " }";
        }
    }

    /// <summary>
    /// Mirrors the anchor-point selection message with a single ToSectionIndex target.
    /// </summary>
    public class IOverviewService_DeselectSectionsFromAnchorPointMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private AttributeKey attributeKey;
        private int toSectionIndex;
        public InfoscapeKey InfoscapeKey
        {
            get => this.infoscapeKey;
            set => this.infoscapeKey = value;
        }

        public AttributeKey AttributeKey
        {
            get => this.attributeKey;
            set => this.attributeKey = value;
        }

        public int ToSectionIndex
        {
            get => this.toSectionIndex;
            set => this.toSectionIndex = value;
        }

        public override string ToString()
        {
            return
                "IOverviewService_DeselectSectionsFromAnchorPointMessage { InfoscapeKey = " +
                (object) this.InfoscapeKey + ", AttributeKey = " + (object) this.AttributeKey +
                ", ToSectionIndex = " + (object) this.ToSectionIndex + " }";
        }
    }

    /// <summary>
    /// The event payload is the key alone, in Obj. The new count itself is not included.
    /// </summary>
    public class IOverviewService_MaxSectionCountSetEventMessage : Message
    {
        private InfoscapeKey obj;
        public InfoscapeKey Obj
        {
            get => this.obj;
            set => this.obj = value;
        }

        public override string ToString()
        {
            return
                "IOverviewService_MaxSectionCountSetEventMessage { Obj = " + (object) this.Obj + " }";
        }
    }

    /// <summary>
    /// Arg2 stores the sequence reference as given. A deferred LINQ query assigned here runs only
    /// when a receiver enumerates it, and it may run again on each enumeration.
    /// </summary>
    public class IOverviewService_SectionsEventMessage : Message
    {
        private InfoscapeKey arg1;
        private IEnumerable<CombinedSectionCollectionDto> arg2;
        public InfoscapeKey Arg1
        {
            get => this.arg1;
            set => this.arg1 = value;
        }

        public IEnumerable<CombinedSectionCollectionDto> Arg2
        {
            get => this.arg2;
            set => this.arg2 = value;
        }

        public override string ToString()
        {
            // Object.ToString on a sequence does not enumerate it. Unless the runtime type
            // overrides ToString, which List<T> and arrays do not, the text shows the collection's
            // type name instead of its sections.
            return
                "IOverviewService_SectionsEventMessage { Arg1 = " + (object) this.Arg1 + ", Arg2 = " +
                (object) this.Arg2 + " }";
        }
    }

    /// <summary>
    /// Has the same shape as the sections event, but with AnimatedSectionCollectionDto elements in
    /// Arg2.
    /// </summary>
    public class IOverviewService_AnimatedSectionsEventMessage : Message
    {
        private InfoscapeKey arg1;
        private IEnumerable<AnimatedSectionCollectionDto> arg2;
        public InfoscapeKey Arg1
        {
            get => this.arg1;
            set => this.arg1 = value;
        }

        public IEnumerable<AnimatedSectionCollectionDto> Arg2
        {
            get => this.arg2;
            set => this.arg2 = value;
        }

        public override string ToString()
        {
            return
                "IOverviewService_AnimatedSectionsEventMessage { Arg1 = " + (object) this.Arg1 + ", Arg2 = " +
                (object) this.Arg2 + " }";
        }
    }

    /// <summary>
    /// Carries four positional values: a key, an attribute key, a sequence of doubles and a flag,
    /// in that order.
    /// </summary>
    public class IOverviewService_NumericValueFactorsEventMessage : Message
    {
        private InfoscapeKey arg1;
        private AttributeKey arg2;
        /// <summary>
        /// Only the reference is held, so the doubles are not copied.
        /// </summary>
        private IEnumerable<double> arg3;
        private bool arg4;
        public InfoscapeKey Arg1
        {
            get => this.arg1;
            set => this.arg1 = value;
        }

        public AttributeKey Arg2
        {
            get => this.arg2;
            set => this.arg2 = value;
        }

        public IEnumerable<double> Arg3
        {
            get => this.arg3;
            set => this.arg3 = value;
        }

        public bool Arg4
        {
            get => this.arg4;
            set => this.arg4 = value;
        }

        public override string ToString()
        {
            // A bool prints as "True" or "False", and the double sequence prints as its type name
            // rather than its values.
            return
                "IOverviewService_NumericValueFactorsEventMessage { Arg1 = " + (object) this.Arg1 +
                ", Arg2 = " + (object) this.Arg2 + ", Arg3 = " + (object) this.Arg3 + ", Arg4 = " +
                (object) this.Arg4 + " }";
        }
    }

    /// <summary>
    /// The key in Obj is the entire payload.
    /// </summary>
    public class IOverviewService_SelectionClearedEventMessage : Message
    {
        private InfoscapeKey obj;
        public InfoscapeKey Obj
        {
            get => this.obj;
            set => this.obj = value;
        }

        public override string ToString()
        {
            return
                "IOverviewService_SelectionClearedEventMessage { Obj = " + (object) this.Obj + " }";
        }
    }

    /// <summary>
    /// Carries a key, an attribute key, a sequence of int section indexes and a flag, positionally
    /// named Arg1 to Arg4.
    /// </summary>
    public class IOverviewService_SectionsSelectedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private AttributeKey arg2;
        /// <summary>
        /// The indexes are neither checked nor copied. An empty sequence is accepted as-is.
        /// </summary>
        private IEnumerable<int> arg3;
        private bool arg4;
        public InfoscapeKey Arg1
        {
            get => this.arg1;
            set => this.arg1 = value;
        }

        public AttributeKey Arg2
        {
            get => this.arg2;
            set => this.arg2 = value;
        }

        public IEnumerable<int> Arg3
        {
            get => this.arg3;
            set => this.arg3 = value;
        }

        public bool Arg4
        {
            get => this.arg4;
            set => this.arg4 = value;
        }

        public override string ToString()
        {
            // Arg3 prints as a type name, and Arg4 prints as "True" or "False". For example, k, a,
            // a List<int> and true give "... Arg3 =
            // System.Collections.Generic.List`1[System.Int32], Arg4 = True }".
            return
                "IOverviewService_SectionsSelectedEventMessage { Arg1 = " + (object) this.Arg1 +
                ", Arg2 = " + (object) this.Arg2 + ", Arg3 = " + (object) this.Arg3 + ", Arg4 = " +
                (object) this.Arg4 + " }";
        }
    }

    /// <summary>
    /// Carries a key, an attribute key and one flag. When Arg3 is never set, it is false.
    /// </summary>
    public class IOverviewService_ValueSelectionChangedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private AttributeKey arg2;
        private bool arg3;
        public InfoscapeKey Arg1
        {
            get => this.arg1;
            set => this.arg1 = value;
        }

        public AttributeKey Arg2
        {
            get => this.arg2;
            set => this.arg2 = value;
        }

        public bool Arg3
        {
            get => this.arg3;
            set => this.arg3 = value;
        }

        public override string ToString()
        {
            // Prints three positional values, with the bool as "True" or "False".
            return
                "IOverviewService_ValueSelectionChangedEventMessage { Arg1 = " + (object) this.Arg1 +
                ", Arg2 = " + (object) this.Arg2 + ", Arg3 = " + (object) this.Arg3 + " }";
        }
    }
}
