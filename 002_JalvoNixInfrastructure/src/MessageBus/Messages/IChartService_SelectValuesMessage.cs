/*
 * Holds a chart view key, an attribute key and a list of distinct value indices, as a Message
 * subclass. Its properties read and write private fields with no validation, so any value, null
 * included, is stored as given.
 */
using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    public class IChartService_SelectValuesMessage : Message
    {
        private ChartViewKey chartViewKey;
        private AttributeKey attributeKey;
        private IList<Int32> distinctValueIndices;

        public ChartViewKey ChartViewKey
        {
            get { return chartViewKey; }
            set { chartViewKey = value; }
        }

        public AttributeKey AttributeKey
        {
            get { return attributeKey; }
            set { attributeKey = value; }
        }

        /// <summary>
        /// The setter keeps the caller's list reference, so later changes to that list show through
        /// this property.
        /// </summary>
        public IList<Int32> DistinctValueIndices
        {
            get { return distinctValueIndices; }
            set { distinctValueIndices = value; }
        }

        /// <summary>
        /// The index list is concatenated as an object, so this text relies on that list's own
        /// ToString.
        /// </summary>
        public override String ToString() => "IChartService_SelectValuesMessage { ChartViewKey = " + ChartViewKey + ", AttributeKey = "
                                           + AttributeKey + ", DistinctValueIndices = " + DistinctValueIndices + " }";
    }
}
