// Part of the stand-in for the analysis server: the tables, attributes, records and infoscapes of
// the SDK services, kept in memory for as long as the server runs. A row holds one text per data
// attribute (created by CreateAttribute or CreateFormattedAttribute) in creation order; the values
// of linked, summary and formula attributes are computed from the row when they are read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;
using JalvoNix.Infrastructure.Expressions;
using JalvoNix.Infrastructure.Layout;

namespace JalvoNixServer.Sdk
{
    internal enum SdkAttributeKind
    {
        Data,
        Group,
        Linked,
        Summary,
        Formula,
    }

    internal class SdkAttribute
    {
        public AttributeKey Key;
        public string Name;
        public SdkAttributeKind Kind;
        public AttributeKey? Parent;
        /// <summary>The data type of the values; a linked attribute reads its source's values with Format's type.</summary>
        public FormatDataType Type;
        public FormatDto Format;
        public bool EstimateFormat;
        /// <summary>The position of a data attribute's values in a row.</summary>
        public int Column;
        public AttributeKey? LinkSource;
        public SummaryParametersDto Summary;
        public string Formula;
    }

    internal class SdkRecord
    {
        public string[] Values;
    }

    internal class SdkTable
    {
        public TableKey Key;
        public string Name;
        public string Description;
        public string TableClass;
        public DateTime? PublicationTimestamp;
        public readonly List<SdkAttribute> Attributes = new List<SdkAttribute>();
        public readonly List<SdkRecord> Records = new List<SdkRecord>();

        public IEnumerable<SdkAttribute> DataAttributes
        {
            get { return Attributes.Where(a => a.Kind == SdkAttributeKind.Data); }
        }

        public SdkAttribute Attribute(AttributeKey key)
        {
            SdkAttribute attribute = Attributes.FirstOrDefault(a => a.Key == key);
            if (attribute == null)
                throw new ArgumentException(string.Format("The table {0} has no attribute {1}.", Name, key));
            return attribute;
        }

        /// <summary>The text of any attribute's value in a record.</summary>
        public string Text(SdkAttribute attribute, SdkRecord record)
        {
            switch (attribute.Kind)
            {
                case SdkAttributeKind.Data:
                    return record.Values[attribute.Column];
                case SdkAttributeKind.Linked:
                    return Linked(attribute, record);
                case SdkAttributeKind.Summary:
                    return Summarize(attribute, record);
                case SdkAttributeKind.Formula:
                    return Compute(attribute, record);
                default:
                    throw new ArgumentException(string.Format("The attribute {0} is a group and has no values.", attribute.Name));
            }
        }

        public string DisplayText(SdkAttribute attribute, SdkRecord record)
        {
            string text = Text(attribute, record);
            return attribute.Format == null || attribute.Kind == SdkAttributeKind.Linked
                ? text
                : SdkValues.Display(attribute.Type, attribute.Format.Pattern, attribute.Format.CultureName, text);
        }

        /// <summary>The source's value written with the linked attribute's pattern.</summary>
        private string Linked(SdkAttribute attribute, SdkRecord record)
        {
            SdkAttribute source = Attribute(attribute.LinkSource.Value);
            string text = Text(source, record);
            return attribute.Format == null ? text : SdkValues.Display(attribute.Format.FormatDataType, attribute.Format.Pattern, attribute.Format.CultureName, text);
        }

        /// <summary>
        /// The summary function over the source values of the records that share this record's
        /// value of the per attribute (all records without one), in table order.
        /// </summary>
        private string Summarize(SdkAttribute attribute, SdkRecord record)
        {
            SdkAttribute source = Attribute(attribute.Summary.SourceAttribute);
            SdkAttribute per = attribute.Summary.PerAttribute.HasValue ? Attribute(attribute.Summary.PerAttribute.Value) : null;
            List<SdkRecord> group = per == null ? Records : Records.Where(r => Text(per, r) == Text(per, record)).ToList();
            List<string> texts = group.Select(r => Text(source, r)).ToList();
            List<IComparable> values = texts.Where(t => t.Length > 0).Select(t => SdkValues.Comparable(source.Type, SdkValues.Parse(source.Type, t))).ToList();
            int position = group.IndexOf(record);
            switch (attribute.Summary.SummaryFunction)
            {
                case SummaryFunction.Count:
                    return SdkValues.ToText((long)values.Count);
                case SummaryFunction.Sum:
                    return SdkValues.ToText(values.Count == 0 ? 0m : values.Aggregate((a, b) => Add(a, b)));
                case SummaryFunction.Average:
                    return values.Count == 0 ? string.Empty : SdkValues.ToText(Divide(values.Aggregate((a, b) => Add(a, b)), values.Count));
                case SummaryFunction.Minimum:
                    return values.Count == 0 ? string.Empty : SdkValues.ToText(values.Aggregate((a, b) => SdkValues.Compare(a, b) <= 0 ? a : b));
                case SummaryFunction.Maximum:
                    return values.Count == 0 ? string.Empty : SdkValues.ToText(values.Aggregate((a, b) => SdkValues.Compare(a, b) >= 0 ? a : b));
                case SummaryFunction.Previous:
                    return position > 0 ? texts[position - 1] : string.Empty;
                case SummaryFunction.Next:
                    return position < texts.Count - 1 ? texts[position + 1] : string.Empty;
                default:
                    throw new NotSupportedException("Unknown summary function " + attribute.Summary.SummaryFunction + ".");
            }
        }

        private static IComparable Add(IComparable a, IComparable b)
        {
            if (a is double)
                return (double)a + (double)b;
            if (a is decimal)
                return (decimal)a + (decimal)b;
            throw new NotSupportedException("Only numbers can be summed.");
        }

        private static IComparable Divide(IComparable sum, int count)
        {
            return sum is double ? (IComparable)((double)sum / count) : (decimal)sum / count;
        }

        /// <summary>
        /// The formula with each [attribute name] replaced by the record's value, evaluated as an
        /// expression of System.Data; a formula that cannot be evaluated gives an empty value.
        /// </summary>
        private string Compute(SdkAttribute attribute, SdkRecord record)
        {
            string expression = Regex.Replace(attribute.Formula ?? string.Empty, @"\[([^\]]+)\]", match =>
            {
                SdkAttribute referenced = Attributes.FirstOrDefault(a => a.Name == match.Groups[1].Value && a != attribute);
                if (referenced == null)
                    throw new ArgumentException(string.Format("The formula of {0} names no attribute {1}.", attribute.Name, match.Value));
                return SdkValues.FormulaLiteral(referenced.Kind == SdkAttributeKind.Linked ? FormatDataType.String : referenced.Type, Text(referenced, record));
            });
            try
            {
                // The result in the formula attribute's own data type.
                return SdkValues.ToText(SdkValues.Parse(attribute.Type, SdkValues.Compute(expression)));
            }
            catch (Exception ex) when (ex is System.Data.EvaluateException || ex is System.Data.SyntaxErrorException || ex is FormatException)
            {
                return string.Empty;
            }
        }

        /// <summary>Whether the record satisfies a condition tree of the SDK.</summary>
        public bool Matches(ConditionDto condition, SdkRecord record)
        {
            var binary = condition as BinaryConditionDto;
            if (binary != null)
            {
                return binary.Type == BinaryConditionType.And
                    ? Matches(binary.Left, record) && Matches(binary.Right, record)
                    : Matches(binary.Left, record) || Matches(binary.Right, record);
            }
            var unary = condition as UnaryConditionDto;
            if (unary != null)
                return !Matches(unary.Child, record);
            var operation = condition as BooleanOperationConditionDto;
            if (operation == null)
                throw new NotSupportedException("Unknown condition " + (condition == null ? "null" : condition.GetType().Name) + ".");
            SdkAttribute attribute = Attribute(operation.AttributeKey);
            FormatDataType type = attribute.Kind == SdkAttributeKind.Linked ? FormatDataType.String : attribute.Type;
            string text = Text(attribute, record);
            switch (operation.Type)
            {
                case BooleanOperationConditionType.Contains:
                    return text.Contains(Convert.ToString(operation.Value, System.Globalization.CultureInfo.InvariantCulture));
                case BooleanOperationConditionType.StartsWith:
                    return text.StartsWith(Convert.ToString(operation.Value, System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal);
                case BooleanOperationConditionType.EndsWith:
                    return text.EndsWith(Convert.ToString(operation.Value, System.Globalization.CultureInfo.InvariantCulture), StringComparison.Ordinal);
            }
            IComparable value = SdkValues.Comparable(type, SdkValues.Parse(type, text));
            if (operation.Type == BooleanOperationConditionType.In)
            {
                var candidates = operation.Value as IEnumerable;
                if (candidates == null || operation.Value is string)
                    throw new ArgumentException("In takes a list of values.");
                return candidates.Cast<object>().Any(candidate => Equal(value, SdkValues.Comparable(type, candidate)));
            }
            IComparable other = SdkValues.Comparable(type, operation.Value);
            switch (operation.Type)
            {
                case BooleanOperationConditionType.Equals: return Equal(value, other);
                case BooleanOperationConditionType.NotEquals: return !Equal(value, other);
            }
            // An empty value is in no order with any other.
            if (value == null || other == null)
                return false;
            int order = SdkValues.Compare(value, other);
            switch (operation.Type)
            {
                case BooleanOperationConditionType.LessThan: return order < 0;
                case BooleanOperationConditionType.LessThanOrEqual: return order <= 0;
                case BooleanOperationConditionType.GreaterThan: return order > 0;
                case BooleanOperationConditionType.GreaterThanOrEqual: return order >= 0;
                default: throw new NotSupportedException("Unknown operation " + operation.Type + ".");
            }
        }

        private static bool Equal(IComparable value, IComparable other)
        {
            if (value == null || other == null)
                return value == null && other == null;
            return SdkValues.Compare(value, other) == 0;
        }
    }

    internal class SdkRestriction
    {
        public AttributeKey Attribute;
        public ConditionDto Condition;
        public bool Exclude;
    }

    internal class SdkInfoscape
    {
        public InfoscapeKey Key;
        public SdkTable Table;
        public readonly List<SdkRestriction> Restrictions = new List<SdkRestriction>();
        public readonly HashSet<SdkRecord> Selected = new HashSet<SdkRecord>();

        /// <summary>The records that every zoom restriction lets through.</summary>
        public List<SdkRecord> Qualified()
        {
            return Table.Records.Where(record => Restrictions.All(r => Table.Matches(r.Condition, record) != r.Exclude)).ToList();
        }

        /// <summary>The selected records among the qualified ones.</summary>
        public List<SdkRecord> SelectedRecords()
        {
            return Qualified().Where(Selected.Contains).ToList();
        }

        public List<SdkRecord> Records(RecordChoiceType choice)
        {
            switch (choice)
            {
                case RecordChoiceType.All: return Table.Records.ToList();
                case RecordChoiceType.Qualified: return Qualified();
                default: return SelectedRecords();
            }
        }

        /// <summary>
        /// Per data attribute: not restricted; restricted to one value when every qualified record
        /// holds the same value; restricted otherwise.
        /// </summary>
        public Dictionary<AttributeKey, AttributeRestrictionState> RestrictionStates()
        {
            List<SdkRecord> qualified = Qualified();
            var states = new Dictionary<AttributeKey, AttributeRestrictionState>();
            foreach (SdkAttribute attribute in Table.Attributes.Where(a => a.Kind != SdkAttributeKind.Group))
            {
                if (!Restrictions.Any(r => r.Attribute == attribute.Key))
                    states[attribute.Key] = AttributeRestrictionState.None;
                else if (qualified.Select(record => Table.Text(attribute, record)).Distinct().Count() == 1)
                    states[attribute.Key] = AttributeRestrictionState.RestrictedToConstant;
                else
                    states[attribute.Key] = AttributeRestrictionState.Restricted;
            }
            return states;
        }
    }

    /// <summary>Everything the SDK services of one server keep; callers hold SyncRoot.</summary>
    internal class SdkStore
    {
        public readonly object SyncRoot = new object();
        public readonly List<SdkTable> Tables = new List<SdkTable>();
        public readonly Dictionary<InfoscapeKey, SdkInfoscape> Infoscapes = new Dictionary<InfoscapeKey, SdkInfoscape>();

        /// <summary>The main window layout last set; before that, a normal window in the middle of the screen.</summary>
        public MainWindowLayoutDto MainWindowLayout = new MainWindowLayoutDto
        {
            WindowLayout = new WindowLayout
            {
                RelativeWindowPosition = new WindowPosition { Left = 0.1, Top = 0.1 },
                RelativeWindowSize = new WindowSize { Width = 0.8, Height = 0.8 }
            },
            WindowState = WindowState.Normal
        };

        public SdkTable Table(TableKey key)
        {
            SdkTable table = Tables.FirstOrDefault(t => t.Key == key);
            if (table == null)
                throw new ArgumentException(string.Format("There is no table {0}.", key));
            return table;
        }

        public SdkInfoscape Infoscape(InfoscapeKey key)
        {
            SdkInfoscape infoscape;
            if (!Infoscapes.TryGetValue(key, out infoscape))
                throw new ArgumentException(string.Format("There is no infoscape {0}.", key));
            return infoscape;
        }

        public SdkAttribute Attribute(AttributeKey key)
        {
            SdkAttribute attribute = Tables.SelectMany(t => t.Attributes).FirstOrDefault(a => a.Key == key);
            if (attribute == null)
                throw new ArgumentException(string.Format("There is no attribute {0}.", key));
            return attribute;
        }

        public TableKey CreateTable(string name, string description, string tableClass, string tableKeyGuid)
        {
            var key = new TableKey(string.IsNullOrEmpty(tableKeyGuid) ? Guid.NewGuid() : Guid.Parse(tableKeyGuid));
            if (Tables.Any(t => t.Key == key))
                throw new ArgumentException(string.Format("A table with the key {0} exists already.", tableKeyGuid));
            Tables.Add(new SdkTable { Key = key, Name = name, Description = description, TableClass = tableClass });
            return key;
        }

        public void RemoveTable(TableKey key)
        {
            SdkTable table = Table(key);
            Tables.Remove(table);
            foreach (InfoscapeKey infoscape in Infoscapes.Where(i => i.Value.Table == table).Select(i => i.Key).ToList())
                Infoscapes.Remove(infoscape);
        }

        /// <summary>
        /// Adds an attribute to a table. The key is the reference guid when one is given; a parent
        /// must be a group of the same table. A new data attribute gives every record an empty value.
        /// </summary>
        public AttributeKey AddAttribute(TableKey tableKey, SdkAttribute attribute, string referenceGuid)
        {
            SdkTable table = Table(tableKey);
            attribute.Key = new AttributeKey(string.IsNullOrEmpty(referenceGuid) ? Guid.NewGuid() : Guid.Parse(referenceGuid));
            if (Tables.Any(t => t.Attributes.Any(a => a.Key == attribute.Key)))
                throw new ArgumentException(string.Format("An attribute with the key {0} exists already.", referenceGuid));
            if (attribute.Parent.HasValue && table.Attribute(attribute.Parent.Value).Kind != SdkAttributeKind.Group)
                throw new ArgumentException(string.Format("The parent of {0} is not a group.", attribute.Name));
            if (attribute.LinkSource.HasValue)
                table.Attribute(attribute.LinkSource.Value);
            if (attribute.Summary != null)
            {
                table.Attribute(attribute.Summary.SourceAttribute);
                if (attribute.Summary.PerAttribute.HasValue)
                    table.Attribute(attribute.Summary.PerAttribute.Value);
            }
            if (attribute.Kind == SdkAttributeKind.Data)
            {
                attribute.Column = table.DataAttributes.Count();
                foreach (SdkRecord record in table.Records)
                    record.Values = record.Values.Concat(new[] { string.Empty }).ToArray();
            }
            table.Attributes.Add(attribute);
            return attribute.Key;
        }

        /// <summary>Checks rows against the table's data attributes: their number and each value's type.</summary>
        public List<SdkRecord> ToRecords(SdkTable table, IEnumerable<string[]> rows)
        {
            List<SdkAttribute> columns = table.DataAttributes.ToList();
            var records = new List<SdkRecord>();
            foreach (string[] row in rows)
            {
                if (row == null || row.Length != columns.Count)
                    throw new ArgumentException(string.Format("A record of {0} has {1} values; the table has {2} data attributes.", table.Name, row == null ? 0 : row.Length, columns.Count));
                for (int i = 0; i < row.Length; i++)
                {
                    if (!columns[i].EstimateFormat && !SdkValues.CanParse(columns[i].Type, row[i]))
                        throw new FormatException(string.Format("'{0}' is no value of type {1} for the attribute {2}.", row[i], columns[i].Type, columns[i].Name));
                }
                records.Add(new SdkRecord { Values = row.Select(v => v ?? string.Empty).ToArray() });
            }
            return records;
        }

        /// <summary>
        /// Ends an import: an attribute created with estimateFormat takes the narrowest data type
        /// that reads all its values, and the table is published.
        /// </summary>
        public void InitializeTable(TableKey key)
        {
            SdkTable table = Table(key);
            var candidates = new[] { FormatDataType.Boolean, FormatDataType.Integer, FormatDataType.Long, FormatDataType.Decimal, FormatDataType.DateAndTime };
            foreach (SdkAttribute attribute in table.DataAttributes.Where(a => a.EstimateFormat))
            {
                List<string> texts = table.Records.Select(r => r.Values[attribute.Column]).Where(t => t.Length > 0).ToList();
                if (texts.Count > 0)
                    attribute.Type = candidates.Concat(new[] { FormatDataType.String }).First(type => texts.All(t => SdkValues.CanParse(type, t)));
                attribute.EstimateFormat = false;
            }
            table.PublicationTimestamp = DateTime.Now;
        }

        public void UpdateRecords(TableKey key, ConditionDto condition, IList<AssigmentDto> assignments)
        {
            SdkTable table = Table(key);
            var columns = assignments.Select(a => new { Attribute = table.Attribute(a.AttributeKey), Text = a.Value ?? string.Empty }).ToList();
            foreach (var column in columns)
            {
                if (column.Attribute.Kind != SdkAttributeKind.Data)
                    throw new ArgumentException(string.Format("The attribute {0} is derived and cannot be assigned.", column.Attribute.Name));
                if (!SdkValues.CanParse(column.Attribute.Type, column.Text))
                    throw new FormatException(string.Format("'{0}' is no value of type {1} for the attribute {2}.", column.Text, column.Attribute.Type, column.Attribute.Name));
            }
            foreach (SdkRecord record in table.Records.Where(r => table.Matches(condition, r)).ToList())
            {
                foreach (var column in columns)
                    record.Values[column.Attribute.Column] = column.Text;
            }
        }

        public void DeleteRecords(TableKey key, ConditionDto condition)
        {
            SdkTable table = Table(key);
            table.Records.RemoveAll(r => table.Matches(condition, r));
        }

        /// <summary>
        /// Selects the qualified records with a matching value in any data attribute's display
        /// text. No match leaves the selection as it is.
        /// </summary>
        public SearchResult Search(SdkInfoscape infoscape, Func<string, bool> isMatch)
        {
            SdkTable table = infoscape.Table;
            List<SdkRecord> found = infoscape.Qualified()
                .Where(record => table.DataAttributes.Any(a => isMatch(table.DisplayText(a, record))))
                .ToList();
            if (found.Count == 0)
                return SearchResult.NoMatches;
            infoscape.Selected.Clear();
            infoscape.Selected.UnionWith(found);
            return SearchResult.Succeeded;
        }

        public static Func<string, bool> SearchPattern(string text, bool isRegex, SearchOptions options, bool ignoreCase)
        {
            string pattern = isRegex ? "(?:" + text + ")" : Regex.Escape(text);
            switch (options)
            {
                case SearchOptions.StartsWith: pattern = "^" + pattern; break;
                case SearchOptions.EndsWith: pattern = pattern + "$"; break;
                case SearchOptions.EntireWord: pattern = @"\b" + pattern + @"\b"; break;
                case SearchOptions.EntireCell: pattern = "^" + pattern + "$"; break;
            }
            var regex = new Regex(pattern, ignoreCase ? RegexOptions.IgnoreCase | RegexOptions.CultureInvariant : RegexOptions.CultureInvariant);
            return regex.IsMatch;
        }
    }
}
