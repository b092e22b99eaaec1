/*
 * Defines bus messages that only add data to Message: private backing fields behind plain get/set
 * properties, and a ToString that writes the class name with each property's name and value.
 * Nothing validates or initialises the properties, so a reference-typed one stays null and a
 * double or Boolean stays 0 or false until set. Classes ending in EventMessage name their payload
 * positionally as Arg1, Arg2 and so on, or as a single Obj; the other class uses descriptive
 * names.
 */
using System;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using System.Collections.Generic;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Bundles a chart view key, an attribute key and a tick value; the setters are independent, so
    /// the three can be filled in any order.
    /// </summary>
    public class IChartService_GetFormattedAxisTextMessage : Message
    {
        ChartViewKey _ChartViewKey;
        public ChartViewKey ChartViewKey { get { return _ChartViewKey; } set { _ChartViewKey = value; } }

        AttributeKey _AttributeKey;
        public AttributeKey AttributeKey { get { return _AttributeKey; } set { _AttributeKey = value; } }

        /// <summary>
        /// Unset, this reads 0; in ToString the double is formatted with the current culture, so
        /// 1.5 may print as 1,5 under a comma-decimal culture.
        /// </summary>
        double _AxisTickValue;
        public double AxisTickValue { get { return _AxisTickValue; } set { _AxisTickValue = value; } }

        /// <summary>
        /// String concatenation treats a null property as an empty string, so an unset key prints
        /// as "ChartViewKey = ," instead of throwing.
        /// </summary>
        public override string ToString() { return "IChartService_GetFormattedAxisTextMessage { ChartViewKey = " + ChartViewKey + ", AttributeKey = " + AttributeKey + ", AxisTickValue = " + AxisTickValue + " }"; }
    }

    public class IChartService_ChartTitleChangedEventMessage : Message
    {
        ChartViewKey _Arg1;
        public ChartViewKey Arg1 { get { return _Arg1; } set { _Arg1 = value; } }

        String _Arg2;
        public String Arg2 { get { return _Arg2; } set { _Arg2 = value; } }

        public override string ToString() { return "IChartService_ChartTitleChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }"; }
    }

    public class IChartService_ProjectionForChartValuesEventMessage : Message
    {
        ChartViewKey _Arg1;
        public ChartViewKey Arg1 { get { return _Arg1; } set { _Arg1 = value; } }

        IList<String> _Arg2;
        public IList<String> Arg2 { get { return _Arg2; } set { _Arg2 = value; } }

        IList<ChartDataDto[]> _Arg3;
        public IList<ChartDataDto[]> Arg3 { get { return _Arg3; } set { _Arg3 = value; } }

        /// <summary>
        /// Arg2 and Arg3 go through their own ToString, so the text shows the list object's string
        /// (for List&lt;T&gt;, its type name), not the strings or arrays inside.
        /// </summary>
        public override string ToString() { return "IChartService_ProjectionForChartValuesEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + " }"; }
    }

    public class IChartService_AttributeFrequencyValuesEventMessage : Message
    {
        ChartViewKey _Arg1;
        public ChartViewKey Arg1 { get { return _Arg1; } set { _Arg1 = value; } }

        String _Arg2;
        public String Arg2 { get { return _Arg2; } set { _Arg2 = value; } }

        IList<ChartDataDto[]> _Arg3;
        public IList<ChartDataDto[]> Arg3 { get { return _Arg3; } set { _Arg3 = value; } }

        public override string ToString() { return "IChartService_AttributeFrequencyValuesEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + " }"; }
    }

    public class IChartService_DataCountLimitReachedEventMessage : Message
    {
        ChartViewKey _Obj;
        public ChartViewKey Obj { get { return _Obj; } set { _Obj = value; } }

        public override string ToString() { return "IChartService_DataCountLimitReachedEventMessage { Obj = " + Obj + " }"; }
    }

    public class IChartService_SelectionHasToBeClearedEventMessage : Message
    {
        ChartViewKey _Obj;
        public ChartViewKey Obj { get { return _Obj; } set { _Obj = value; } }

        public override string ToString() { return "IChartService_SelectionHasToBeClearedEventMessage { Obj = " + Obj + " }"; }
    }

    public class IChartService_ZoomOutAllowedChangedEventMessage : Message
    {
        ChartViewKey _Arg1;
        public ChartViewKey Arg1 { get { return _Arg1; } set { _Arg1 = value; } }

        Boolean _Arg2;
        public Boolean Arg2 { get { return _Arg2; } set { _Arg2 = value; } }

        public override string ToString() { return "IChartService_ZoomOutAllowedChangedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + " }"; }
    }

    public class IChartService_ZoomCompletedEventMessage : Message
    {
        /// <summary>
        /// Unlike every other message in this file, this one carries an InfoscapeKey rather than a
        /// ChartViewKey.
        /// </summary>
        InfoscapeKey _Obj;
        public InfoscapeKey Obj { get { return _Obj; } set { _Obj = value; } }

        public override string ToString() { return "IChartService_ZoomCompletedEventMessage { Obj = " + Obj + " }"; }
    }
}
