using System;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Reactive;
using System.Windows;

using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
    /// <summary>
    /// Request for invoking the service ISDKImportService.SetDerivedAttributeReferences1.
    /// </summary>
    public class ISDKImportService_SetDerivedAttributeReferences1Request : Request
    {
        /// <summary>
        /// The setters store whatever they are given, with no null or equality check. The same key
        /// may be set as both the derived and the source attribute.
        /// </summary>
        AttributeKey derivedAttribute;
        AttributeKey sourceAttribute;

        /// <summary>Parameter for service ISDKImportService.SetDerivedAttributeReferences1.</summary>
        public AttributeKey DerivedAttribute { get { return derivedAttribute; } set { derivedAttribute = value; } }

        /// <summary>Parameter for service ISDKImportService.SetDerivedAttributeReferences1.</summary>
        public AttributeKey SourceAttribute { get { return sourceAttribute; } set { sourceAttribute = value; } }

        public override string ToString()
        {
            // Null parameters concatenate as empty text, so an unset request logs as
            // "ISDKImportService_SetDerivedAttributeReferences1Request { DerivedAttribute =
            // ,SourceAttribute = }". Fields are joined by a bare comma with no space, and no space
            // comes before the closing brace. A log reader that splits on ", " will not find the
            // field boundaries.
            return "ISDKImportService_SetDerivedAttributeReferences1Request { " + "DerivedAttribute = " + DerivedAttribute + "," + "SourceAttribute = " + SourceAttribute + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKImportService.SetDerivedAttributeReferences2.
    /// </summary>
    public class ISDKImportService_SetDerivedAttributeReferences2Request : Request
    {
        /// <summary>
        /// This carries the same two keys as SetDerivedAttributeReferences1 plus PerAttribute. None
        /// of the three is checked here, so any may still be null when the request is sent.
        /// </summary>
        AttributeKey derivedAttribute;
        AttributeKey sourceAttribute;
        AttributeKey perAttribute;

        /// <summary>Parameter for service ISDKImportService.SetDerivedAttributeReferences2.</summary>
        public AttributeKey DerivedAttribute { get { return derivedAttribute; } set { derivedAttribute = value; } }

        /// <summary>Parameter for service ISDKImportService.SetDerivedAttributeReferences2.</summary>
        public AttributeKey SourceAttribute { get { return sourceAttribute; } set { sourceAttribute = value; } }

        /// <summary>Parameter for service ISDKImportService.SetDerivedAttributeReferences2.</summary>
        public AttributeKey PerAttribute { get { return perAttribute; } set { perAttribute = value; } }

        public override string ToString()
        {
            return "ISDKImportService_SetDerivedAttributeReferences2Request { " + "DerivedAttribute = " + DerivedAttribute + "," + "SourceAttribute = " + SourceAttribute + "," + "PerAttribute = " + PerAttribute + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKImportService.SetDerivedAttributeReferences3.
    /// </summary>
    public class ISDKImportService_SetDerivedAttributeReferences3Request : Request
    {
        AttributeKey derivedAttribute;
        /// <summary>
        /// The setter keeps the caller's list instance rather than a copy. Adding or removing keys
        /// after assignment changes what this request carries.
        /// </summary>
        IList<AttributeKey> referencedAttributeKeys;

        /// <summary>Parameter for service ISDKImportService.SetDerivedAttributeReferences3.</summary>
        public AttributeKey DerivedAttribute { get { return derivedAttribute; } set { derivedAttribute = value; } }

        /// <summary>Parameter for service ISDKImportService.SetDerivedAttributeReferences3.</summary>
        public IList<AttributeKey> ReferencedAttributeKeys { get { return referencedAttributeKeys; } set { referencedAttributeKeys = value; } }

        public override string ToString()
        {
            // A list is printed through its own ToString, so the log shows whatever that returns
            // rather than each key. For the common collection types this is the type name, which
            // hides both count and contents. An empty list and a full one can log alike, and a
            // null list logs as empty text.
            return "ISDKImportService_SetDerivedAttributeReferences3Request { " + "DerivedAttribute = " + DerivedAttribute + "," + "ReferencedAttributeKeys = " + ReferencedAttributeKeys + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKImportService.SetFormulaAlwaysToCompute.
    /// </summary>
    public class ISDKImportService_SetFormulaAlwaysToComputeRequest : Request
    {
        /// <summary>
        /// The derived attribute is the only parameter. An unset key logs as empty text.
        /// </summary>
        AttributeKey derivedAttribute;

        /// <summary>Parameter for service ISDKImportService.SetFormulaAlwaysToCompute.</summary>
        public AttributeKey DerivedAttribute { get { return derivedAttribute; } set { derivedAttribute = value; } }

        public override string ToString()
        {
            return "ISDKImportService_SetFormulaAlwaysToComputeRequest { " + "DerivedAttribute = " + DerivedAttribute + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKImportService.AddRecords.
    /// </summary>
    public class ISDKImportService_AddRecordsRequest : Request
    {
        /// <summary>
        /// TableKey and Records are independent. Neither setter validates the other, so rows are
        /// not matched against the table here.
        /// </summary>
        TableKey tableKey;
        /// <summary>
        /// The sequence is kept unevaluated, and nothing in this class enumerates it. A lazy query
        /// runs only when the receiver reads it, and it runs again on every further enumeration.
        /// </summary>
        IEnumerable<string[]> records;

        /// <summary>Parameter for service ISDKImportService.AddRecords.</summary>
        public TableKey TableKey { get { return tableKey; } set { tableKey = value; } }

        /// <summary>Parameter for service ISDKImportService.AddRecords.</summary>
        public IEnumerable<string[]> Records { get { return records; } set { records = value; } }

        public override string ToString()
        {
            // Concatenation calls Records.ToString, which does not enumerate the sequence. Logging
            // therefore never consumes a single-pass source and never prints any row values.
            return "ISDKImportService_AddRecordsRequest { " + "TableKey = " + TableKey + "," + "Records = " + Records + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKImportService.InitializeTable.
    /// </summary>
    public class ISDKImportService_InitializeTableRequest : Request
    {
        TableKey tableKey;

        /// <summary>Parameter for service ISDKImportService.InitializeTable.</summary>
        public TableKey TableKey { get { return tableKey; } set { tableKey = value; } }

        public override string ToString()
        {
            return "ISDKImportService_InitializeTableRequest { " + "TableKey = " + TableKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKRecordService.InsertRecords.
    /// </summary>
    public class ISDKRecordService_InsertRecordsRequest : Request
    {
        TableKey tableKey;
        /// <summary>
        /// Unlike AddRecords, this takes an IList, so the rows exist as a list before the request
        /// is built. That list is still the caller's instance and is not copied here.
        /// </summary>
        IList<string[]> records;

        /// <summary>Parameter for service ISDKRecordService.InsertRecords.</summary>
        public TableKey TableKey { get { return tableKey; } set { tableKey = value; } }

        /// <summary>Parameter for service ISDKRecordService.InsertRecords.</summary>
        public IList<string[]> Records { get { return records; } set { records = value; } }

        public override string ToString()
        {
            // As with AddRecords, only the list's own ToString reaches the log, not the row
            // values.
            return "ISDKRecordService_InsertRecordsRequest { " + "TableKey = " + TableKey + "," + "Records = " + Records + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKRecordService.DeleteRecords.
    /// </summary>
    public class ISDKRecordService_DeleteRecordsRequest : Request
    {
        TableKey tableKey;
        /// <summary>
        /// The condition is stored as given, with no null check. A null condition stays null until
        /// the receiver reads it.
        /// </summary>
        Infrastructure.Expressions.ConditionDto condition;

        /// <summary>Parameter for service ISDKRecordService.DeleteRecords.</summary>
        public TableKey TableKey { get { return tableKey; } set { tableKey = value; } }

        /// <summary>Parameter for service ISDKRecordService.DeleteRecords.</summary>
        public Infrastructure.Expressions.ConditionDto Condition { get { return condition; } set { condition = value; } }

        public override string ToString()
        {
            // Condition is rendered through ConditionDto.ToString. A null condition logs as empty
            // text, the same as an unset one.
            return "ISDKRecordService_DeleteRecordsRequest { " + "TableKey = " + TableKey + "," + "Condition = " + Condition + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKRecordService.UpdateRecords.
    /// </summary>
    public class ISDKRecordService_UpdateRecordsRequest : Request
    {
        /// <summary>
        /// The three parameters are stored independently. A null Condition or a null or empty
        /// Assigments list is carried as it is.
        /// </summary>
        TableKey tableKey;
        Infrastructure.Expressions.ConditionDto condition;
        IList<Infrastructure.Expressions.AssigmentDto> assigments;

        /// <summary>Parameter for service ISDKRecordService.UpdateRecords.</summary>
        public TableKey TableKey { get { return tableKey; } set { tableKey = value; } }

        /// <summary>Parameter for service ISDKRecordService.UpdateRecords.</summary>
        public Infrastructure.Expressions.ConditionDto Condition { get { return condition; } set { condition = value; } }

        /// <summary>Parameter for service ISDKRecordService.UpdateRecords.</summary>
        public IList<Infrastructure.Expressions.AssigmentDto> Assigments { get { return assigments; } set { assigments = value; } }

        public override string ToString()
        {
            // Condition and Assigments are rendered through their own ToString. If a type does not
            // override it, the log shows only the type name, and the list shows no assignment
            // values.
            return "ISDKRecordService_UpdateRecordsRequest { " + "TableKey = " + TableKey + "," + "Condition = " + Condition + "," + "Assigments = " + Assigments + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKSelectionService.ClearSelection.
    /// </summary>
    public class ISDKSelectionService_ClearSelectionRequest : Request
    {
        InfoscapeKey infoscapeKey;

        /// <summary>Parameter for service ISDKSelectionService.ClearSelection.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        public override string ToString()
        {
            return "ISDKSelectionService_ClearSelectionRequest { " + "InfoscapeKey = " + InfoscapeKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKSelectionService.Select.
    /// </summary>
    public class ISDKSelectionService_SelectRequest : Request
    {
        InfoscapeKey infoscapeKey;
        AttributeKey attributeKey;
        /// <summary>
        /// InfoscapeKey, AttributeKey and Condition are each stored without checks. Any of them may
        /// be null when the request is sent.
        /// </summary>
        Infrastructure.Expressions.ConditionDto condition;

        /// <summary>Parameter for service ISDKSelectionService.Select.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        /// <summary>Parameter for service ISDKSelectionService.Select.</summary>
        public AttributeKey AttributeKey { get { return attributeKey; } set { attributeKey = value; } }

        /// <summary>Parameter for service ISDKSelectionService.Select.</summary>
        public Infrastructure.Expressions.ConditionDto Condition { get { return condition; } set { condition = value; } }

        public override string ToString()
        {
            return "ISDKSelectionService_SelectRequest { " + "InfoscapeKey = " + InfoscapeKey + "," + "AttributeKey = " + AttributeKey + "," + "Condition = " + Condition + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKService.CreateTable.
    /// </summary>
    public class ISDKService_CreateTableRequest : Request
    {
        String tableName;
        String description;
        String tableClass;
        /// <summary>
        /// TableKeyGuid is a plain string, so no GUID format check happens here. Any text,
        /// including null or empty, is carried as it is.
        /// </summary>
        String tableKeyGuid;

        /// <summary>Parameter for service ISDKService.CreateTable.</summary>
        public String TableName { get { return tableName; } set { tableName = value; } }

        /// <summary>Parameter for service ISDKService.CreateTable.</summary>
        public String Description { get { return description; } set { description = value; } }

        /// <summary>Parameter for service ISDKService.CreateTable.</summary>
        public String TableClass { get { return tableClass; } set { tableClass = value; } }

        /// <summary>Parameter for service ISDKService.CreateTable.</summary>
        public String TableKeyGuid { get { return tableKeyGuid; } set { tableKeyGuid = value; } }

        public override string ToString()
        {
            // All four strings are printed raw without quotes. A null and an empty value log
            // identically, and a value containing "," or "}" blurs the field boundaries in the
            // log.
            return "ISDKService_CreateTableRequest { " + "TableName = " + TableName + "," + "Description = " + Description + "," + "TableClass = " + TableClass + "," + "TableKeyGuid = " + TableKeyGuid + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKService.RemoveTable.
    /// </summary>
    public class ISDKService_RemoveTableRequest : Request
    {
        TableKey tableKey;

        /// <summary>Parameter for service ISDKService.RemoveTable.</summary>
        public TableKey TableKey { get { return tableKey; } set { tableKey = value; } }

        public override string ToString()
        {
            return "ISDKService_RemoveTableRequest { " + "TableKey = " + TableKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKService.GetTableClasses.
    /// </summary>
    public class ISDKService_GetTableClassesRequest : Request
    {

        public override string ToString()
        {
            // With no parameters, the text reduces to "ISDKService_GetTableClassesRequest { }".
            return "ISDKService_GetTableClassesRequest { " + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKService.GetTables.
    /// </summary>
    public class ISDKService_GetTablesRequest : Request
    {

        public override string ToString()
        {
            // With no parameters, the text reduces to "ISDKService_GetTablesRequest { }". Every
            // instance logs identically.
            return "ISDKService_GetTablesRequest { " + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKService.GetAttributes.
    /// </summary>
    public class ISDKService_GetAttributesRequest : Request
    {
        TableKey tableKey;

        /// <summary>Parameter for service ISDKService.GetAttributes.</summary>
        public TableKey TableKey { get { return tableKey; } set { tableKey = value; } }

        public override string ToString()
        {
            return "ISDKService_GetAttributesRequest { " + "TableKey = " + TableKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKService.GetRecordCount.
    /// </summary>
    public class ISDKService_GetRecordCountRequest : Request
    {
        InfoscapeKey infoscapeKey;

        /// <summary>Parameter for service ISDKService.GetRecordCount.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        public override string ToString()
        {
            return "ISDKService_GetRecordCountRequest { " + "InfoscapeKey = " + InfoscapeKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKService.GetQualifiedRecordCount.
    /// </summary>
    public class ISDKService_GetQualifiedRecordCountRequest : Request
    {
        InfoscapeKey infoscapeKey;

        /// <summary>Parameter for service ISDKService.GetQualifiedRecordCount.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        public override string ToString()
        {
            return "ISDKService_GetQualifiedRecordCountRequest { " + "InfoscapeKey = " + InfoscapeKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKService.GetSelectedRecordCount.
    /// </summary>
    public class ISDKService_GetSelectedRecordCountRequest : Request
    {
        InfoscapeKey infoscapeKey;

        /// <summary>Parameter for service ISDKService.GetSelectedRecordCount.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        public override string ToString()
        {
            return "ISDKService_GetSelectedRecordCountRequest { " + "InfoscapeKey = " + InfoscapeKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKService.CreateInfoscape.
    /// </summary>
    public class ISDKService_CreateInfoscapeRequest : Request
    {
        TableKey tableKey;

        /// <summary>Parameter for service ISDKService.CreateInfoscape.</summary>
        public TableKey TableKey { get { return tableKey; } set { tableKey = value; } }

        public override string ToString()
        {
            return "ISDKService_CreateInfoscapeRequest { " + "TableKey = " + TableKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISDKService.RemoveInfoscape.
    /// </summary>
    public class ISDKService_RemoveInfoscapeRequest : Request
    {
        InfoscapeKey infoscapeKey;

        /// <summary>Parameter for service ISDKService.RemoveInfoscape.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        public override string ToString()
        {
            return "ISDKService_RemoveInfoscapeRequest { " + "InfoscapeKey = " + InfoscapeKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISearchService.Search.
    /// </summary>
    public class ISearchService_SearchRequest : Request
    {
        InfoscapeKey infoscapeKey;
        String searchText;
        SearchOptions searchOptions;
        /// <summary>
        /// Boolean fields default to false, so a request whose IgnoreCase is never set carries
        /// false.
        /// </summary>
        Boolean ignoreCase;

        /// <summary>Parameter for service ISearchService.Search.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        /// <summary>Parameter for service ISearchService.Search.</summary>
        public String SearchText { get { return searchText; } set { searchText = value; } }

        /// <summary>Parameter for service ISearchService.Search.</summary>
        public SearchOptions SearchOptions { get { return searchOptions; } set { searchOptions = value; } }

        /// <summary>Parameter for service ISearchService.Search.</summary>
        public Boolean IgnoreCase { get { return ignoreCase; } set { ignoreCase = value; } }

        public override string ToString()
        {
            // SearchText is printed without quotes, so null and empty text log the same. Text
            // containing "," or "}" makes the logged fields ambiguous. IgnoreCase prints as "True"
            // or "False".
            return "ISearchService_SearchRequest { " + "InfoscapeKey = " + InfoscapeKey + "," + "SearchText = " + SearchText + "," + "SearchOptions = " + SearchOptions + "," + "IgnoreCase = " + IgnoreCase + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ISearchService.SearchWithRegEx.
    /// </summary>
    public class ISearchService_SearchWithRegExRequest : Request
    {
        InfoscapeKey infoscapeKey;
        /// <summary>
        /// The field is named regEx, while the property and the logged label use Regex. The pattern
        /// is stored as given and is not compiled or checked here, so any text reaches the receiver
        /// unchanged.
        /// </summary>
        String regEx;
        SearchOptions searchOptions;
        Boolean ignoreCase;

        /// <summary>Parameter for service ISearchService.SearchWithRegEx.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        /// <summary>Parameter for service ISearchService.SearchWithRegEx.</summary>
        public String Regex { get { return regEx; } set { regEx = value; } }

        /// <summary>Parameter for service ISearchService.SearchWithRegEx.</summary>
        public SearchOptions SearchOptions { get { return searchOptions; } set { searchOptions = value; } }

        /// <summary>Parameter for service ISearchService.SearchWithRegEx.</summary>
        public Boolean IgnoreCase { get { return ignoreCase; } set { ignoreCase = value; } }

        public override string ToString()
        {
            // The label "Regex = " matches the property name, not the field name.
            return "ISearchService_SearchWithRegExRequest { " + "InfoscapeKey = " + InfoscapeKey + "," + "Regex = " + Regex + "," + "SearchOptions = " + SearchOptions + "," + "IgnoreCase = " + IgnoreCase + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ITableSortService.RequestSortInfos.
    /// </summary>
    public class ITableSortService_RequestSortInfosRequest : Request
    {
        InfoscapeKey infoscapeKey;

        /// <summary>Parameter for service ITableSortService.RequestSortInfos.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        public override string ToString()
        {
            return "ITableSortService_RequestSortInfosRequest { " + "InfoscapeKey = " + InfoscapeKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ITableSortService.SortTableByAttribute.
    /// </summary>
    public class ITableSortService_SortTableByAttributeRequest : Request
    {
        InfoscapeKey infoscapeKey;
        AttributeKey attributeKey;
        /// <summary>
        /// The sort order is stored as given, and an unset field holds its type's default value.
        /// </summary>
        SortOrder sortOrder;

        /// <summary>Parameter for service ITableSortService.SortTableByAttribute.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        /// <summary>Parameter for service ITableSortService.SortTableByAttribute.</summary>
        public AttributeKey AttributeKey { get { return attributeKey; } set { attributeKey = value; } }

        /// <summary>Parameter for service ITableSortService.SortTableByAttribute.</summary>
        public SortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; } }

        public override string ToString()
        {
            return "ITableSortService_SortTableByAttributeRequest { " + "InfoscapeKey = " + InfoscapeKey + "," + "AttributeKey = " + AttributeKey + "," + "SortOrder = " + SortOrder + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service ITableSortService.SortCoupledGroupByAttribute.
    /// </summary>
    public class ITableSortService_SortCoupledGroupByAttributeRequest : Request
    {
        /// <summary>
        /// This holds the same three parameters as SortTableByAttributeRequest. None of them is
        /// checked here.
        /// </summary>
        InfoscapeKey infoscapeKey;
        AttributeKey attributeKey;
        SortOrder sortOrder;

        /// <summary>Parameter for service ITableSortService.SortCoupledGroupByAttribute.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        /// <summary>Parameter for service ITableSortService.SortCoupledGroupByAttribute.</summary>
        public AttributeKey AttributeKey { get { return attributeKey; } set { attributeKey = value; } }

        /// <summary>Parameter for service ITableSortService.SortCoupledGroupByAttribute.</summary>
        public SortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; } }

        public override string ToString()
        {
            // This text has the same layout as SortTableByAttribute. Only the leading class name
            // tells the two kinds of request apart in a log.
            return "ITableSortService_SortCoupledGroupByAttributeRequest { " + "InfoscapeKey = " + InfoscapeKey + "," + "AttributeKey = " + AttributeKey + "," + "SortOrder = " + SortOrder + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service IValueListService.Initialize.
    /// </summary>
    public class IValueListService_InitializeRequest : Request
    {
        ValueListKey valueListKey;

        /// <summary>Parameter for service IValueListService.Initialize.</summary>
        public ValueListKey ValueListKey { get { return valueListKey; } set { valueListKey = value; } }

        public override string ToString()
        {
            return "IValueListService_InitializeRequest { " + "ValueListKey = " + ValueListKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service IValueListService.GetValueListItemsCount.
    /// </summary>
    public class IValueListService_GetValueListItemsCountRequest : Request
    {
        ValueListKey valueListKey;

        /// <summary>Parameter for service IValueListService.GetValueListItemsCount.</summary>
        public ValueListKey ValueListKey { get { return valueListKey; } set { valueListKey = value; } }

        public override string ToString()
        {
            return "IValueListService_GetValueListItemsCountRequest { " + "ValueListKey = " + ValueListKey + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service IValueListService.GetValueListItems.
    /// </summary>
    public class IValueListService_GetValueListItemsRequest : Request
    {
        ValueListKey valueListKey;
        /// <summary>
        /// Both Int32 fields default to 0, and neither setter checks the range. Negative values and
        /// a zero count are carried unchanged.
        /// </summary>
        Int32 firstVisibleItem;
        Int32 itemCount;

        /// <summary>Parameter for service IValueListService.GetValueListItems.</summary>
        public ValueListKey ValueListKey { get { return valueListKey; } set { valueListKey = value; } }

        /// <summary>Parameter for service IValueListService.GetValueListItems.</summary>
        public Int32 FirstVisibleItem { get { return firstVisibleItem; } set { firstVisibleItem = value; } }

        /// <summary>Parameter for service IValueListService.GetValueListItems.</summary>
        public Int32 ItemCount { get { return itemCount; } set { itemCount = value; } }

        public override string ToString()
        {
            // Numbers print in decimal, for example FirstVisibleItem = 20 and ItemCount = 10 log
            // as "FirstVisibleItem = 20,ItemCount = 10}".
            return "IValueListService_GetValueListItemsRequest { " + "ValueListKey = " + ValueListKey + "," + "FirstVisibleItem = " + FirstVisibleItem + "," + "ItemCount = " + ItemCount + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service IValueListService.Sort.
    /// </summary>
    public class IValueListService_SortRequest : Request
    {
        ValueListKey valueListKey;
        /// <summary>
        /// SortMode and SortOrder are separate parameters. Each one keeps its type's default until
        /// it is set.
        /// </summary>
        ValueListSortMode sortMode;
        SortOrder sortOrder;

        /// <summary>Parameter for service IValueListService.Sort.</summary>
        public ValueListKey ValueListKey { get { return valueListKey; } set { valueListKey = value; } }

        /// <summary>Parameter for service IValueListService.Sort.</summary>
        public ValueListSortMode SortMode { get { return sortMode; } set { sortMode = value; } }

        /// <summary>Parameter for service IValueListService.Sort.</summary>
        public SortOrder SortOrder { get { return sortOrder; } set { sortOrder = value; } }

        public override string ToString()
        {
            return "IValueListService_SortRequest { " + "ValueListKey = " + ValueListKey + "," + "SortMode = " + SortMode + "," + "SortOrder = " + SortOrder + "" + "}"; 
        }
    }

    /// <summary>
    /// Request for invoking the service IValueListService.ClearSelection.
    /// </summary>
    public class IValueListService_ClearSelectionRequest : Request
    {
        /// <summary>
        /// Unlike the other IValueListService requests, this one is keyed by an InfoscapeKey rather
        /// than a ValueListKey.
        /// </summary>
        InfoscapeKey infoscapeKey;

        /// <summary>Parameter for service IValueListService.ClearSelection.</summary>
        public InfoscapeKey InfoscapeKey { get { return infoscapeKey; } set { infoscapeKey = value; } }

        public override string ToString()
        {
            return "IValueListService_ClearSelectionRequest { " + "InfoscapeKey = " + InfoscapeKey + "" + "}"; 
        }
    }
}
