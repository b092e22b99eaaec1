/*
 * Defines plain message types for export and projection requests and for per-record results. Every
 * class derives from Message and has no constructor of its own. Each keeps its data in private
 * fields behind public get/set properties, so a sender can fill the fields in any order and
 * nothing is validated or required. The request messages hold an InfoscapeKey, sometimes with
 * attribute keys, a RecordChoiceType and a Guid. The event messages hold a key, a Guid and a
 * string or object array under Arg1 to Arg3, and each ToString lists the class name and every
 * field.
 */
using System;
using System.Collections.Generic;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.Infrastructure.MessageBus.Messages
{
	/// <summary>
	/// Holds only an InfoscapeKey and an export Guid. The next five classes have exactly these two
	/// fields, so a receiver can tell the variants apart only by the message's type, never by its
	/// contents.
	/// </summary>
	public class ISDKExportService_ExportRecordsMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private Guid exportId;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        public Guid ExportId
        {
            get { return exportId; }
            set { exportId = value; }
        }

        /// <summary>
        /// Concatenation calls each value's ToString, so the Guid appears in its 36-character
        /// hyphenated form. A null value contributes an empty string, giving for example
        /// "InfoscapeKey = , ExportId = ...".
        /// </summary>
        public override string ToString()
        {
            return "ISDKExportService_ExportRecordsMessage { InfoscapeKey = " + InfoscapeKey + ", ExportId = " + ExportId + " }";
        }
    }

    /// <summary>
    /// Same fields as ISDKExportService_ExportRecordsMessage; only the class name, which ToString
    /// repeats, sets it apart.
    /// </summary>
    public class ISDKExportService_ExportSelectedRecordsMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private Guid exportId;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        public Guid ExportId
        {
            get { return exportId; }
            set { exportId = value; }
        }

        public override string ToString()
        {
            return "ISDKExportService_ExportSelectedRecordsMessage { InfoscapeKey = " + InfoscapeKey + ", ExportId = " + ExportId + " }";
        }
    }

    /// <summary>
    /// Again the key-plus-ExportId shape, distinguished from its siblings by type alone.
    /// </summary>
    public class ISDKExportService_ExportQualifiedRecordsMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private Guid exportId;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        public Guid ExportId
        {
            get { return exportId; }
            set { exportId = value; }
        }

        public override string ToString()
        {
            return "ISDKExportService_ExportQualifiedRecordsMessage { InfoscapeKey = " + InfoscapeKey + ", ExportId = " + ExportId + " }";
        }
    }

    /// <summary>
    /// Object variant of the key-plus-ExportId shape; the fields themselves do not differ from the
    /// string-named messages above.
    /// </summary>
    public class ISDKExportService_ExportObjectRecordsMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private Guid exportId;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        public Guid ExportId
        {
            get { return exportId; }
            set { exportId = value; }
        }

        public override string ToString()
        {
            return "ISDKExportService_ExportObjectRecordsMessage { InfoscapeKey = " + InfoscapeKey + ", ExportId = " + ExportId + " }";
        }
    }

    /// <summary>
    /// Same two fields as every message before it in this file.
    /// </summary>
    public class ISDKExportService_ExportSelectedObjectRecordsMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private Guid exportId;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        public Guid ExportId
        {
            get { return exportId; }
            set { exportId = value; }
        }

        public override string ToString()
        {
            return "ISDKExportService_ExportSelectedObjectRecordsMessage { InfoscapeKey = " + InfoscapeKey + ", ExportId = " + ExportId + " }";
        }
    }

    /// <summary>
    /// The last of the six identically shaped key-plus-ExportId messages.
    /// </summary>
    public class ISDKExportService_ExportQualifiedObjectRecordsMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private Guid exportId;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        public Guid ExportId
        {
            get { return exportId; }
            set { exportId = value; }
        }

        public override string ToString()
        {
            return "ISDKExportService_ExportQualifiedObjectRecordsMessage { InfoscapeKey = " + InfoscapeKey + ", ExportId = " + ExportId + " }";
        }
    }

    /// <summary>
    /// Adds a set of attribute keys and a RecordChoiceType to the key and export Guid.
    /// ISDKExportService_ExportPartialStringRecordsMessage below has exactly the same four fields,
    /// so only the type separates the two.
    /// </summary>
    public class ISDKExportService_ExportPartialObjectRecordsMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private IEnumerable<AttributeKey> attributes;
        private RecordChoiceType recordChoiceType;
        private Guid exportId;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        /// <summary>
        /// The setter keeps the caller's sequence reference rather than a copy. Later changes to a
        /// list passed here show through the message, and a deferred query runs again on every
        /// enumeration.
        /// </summary>
        public IEnumerable<AttributeKey> Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        public RecordChoiceType RecordChoiceType
        {
            get { return recordChoiceType; }
            set { recordChoiceType = value; }
        }

        public Guid ExportId
        {
            get { return exportId; }
            set { exportId = value; }
        }

        /// <summary>
        /// Attributes is printed through the sequence object's own ToString. For a
        /// List&lt;AttributeKey&gt; or an array this gives the type name, not the keys, and a null
        /// sequence prints as nothing.
        /// </summary>
        public override string ToString()
        {
            return "ISDKExportService_ExportPartialObjectRecordsMessage { InfoscapeKey = " + InfoscapeKey + ", Attributes = " + Attributes + ", RecordChoiceType = " + RecordChoiceType + ", ExportId = " + ExportId + " }";
        }
    }

    /// <summary>
    /// Field-for-field the same as the partial object-records message above.
    /// </summary>
    public class ISDKExportService_ExportPartialStringRecordsMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private IEnumerable<AttributeKey> attributes;
        private RecordChoiceType recordChoiceType;
        private Guid exportId;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        /// <summary>
        /// Stored by reference like Attributes in the object variant, so the same sharing and
        /// re-enumeration behaviour applies.
        /// </summary>
        public IEnumerable<AttributeKey> Attributes
        {
            get { return attributes; }
            set { attributes = value; }
        }

        public RecordChoiceType RecordChoiceType
        {
            get { return recordChoiceType; }
            set { recordChoiceType = value; }
        }

        public Guid ExportId
        {
            get { return exportId; }
            set { exportId = value; }
        }

        public override string ToString()
        {
            return "ISDKExportService_ExportPartialStringRecordsMessage { InfoscapeKey = " + InfoscapeKey + ", Attributes = " + Attributes + ", RecordChoiceType = " + RecordChoiceType + ", ExportId = " + ExportId + " }";
        }
    }

    /// <summary>
    /// Unlike the export messages above, it carries no Guid, only the InfoscapeKey and a single
    /// AttributeKey.
    /// </summary>
    public class ISDKExportService_ExportValueListMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private AttributeKey attributeKey;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        public AttributeKey AttributeKey
        {
            get { return attributeKey; }
            set { attributeKey = value; }
        }

        /// <summary>
        /// AttributeKey is rendered by its own ToString, which this code does not define.
        /// </summary>
        public override string ToString()
        {
            return "ISDKExportService_ExportValueListMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKey = " + AttributeKey + " }";
        }
    }

    /// <summary>
    /// Carries a key and attribute keys but neither a RecordChoiceType nor a Guid, unlike the two
    /// projection messages that follow.
    /// </summary>
    public class ISDKExportService_GetProjectionMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private IEnumerable<AttributeKey> attributeKeys;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        public IEnumerable<AttributeKey> AttributeKeys
        {
            get { return attributeKeys; }
            set { attributeKeys = value; }
        }

        public override string ToString()
        {
            return "ISDKExportService_GetProjectionMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKeys = " + AttributeKeys + " }";
        }
    }

    /// <summary>
    /// Same four field types as the partial export messages, with the Guid named ProjectionId
    /// instead of ExportId. The object-array variant below repeats this shape exactly.
    /// </summary>
    public class ISDKExportService_GetStringArrayProjectionMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private IEnumerable<AttributeKey> attributeKeys;
        private RecordChoiceType recordChoiceType;
        private Guid projectionId;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        /// <summary>
        /// Holds the caller's sequence as given, with no copy, null check or emptiness check.
        /// </summary>
        public IEnumerable<AttributeKey> AttributeKeys
        {
            get { return attributeKeys; }
            set { attributeKeys = value; }
        }

        public RecordChoiceType RecordChoiceType
        {
            get { return recordChoiceType; }
            set { recordChoiceType = value; }
        }

        public Guid ProjectionId
        {
            get { return projectionId; }
            set { projectionId = value; }
        }

        /// <summary>
        /// As with Attributes, AttributeKeys shows the collection's type name rather than its
        /// elements.
        /// </summary>
        public override string ToString()
        {
            return "ISDKExportService_GetStringArrayProjectionMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKeys = " + AttributeKeys + ", RecordChoiceType = " + RecordChoiceType + ", ProjectionId = " + ProjectionId + " }";
        }
    }

    /// <summary>
    /// Identical fields to the string-array projection message; only the type name differs.
    /// </summary>
    public class ISDKExportService_GetObjectArrayProjectionMessage : Message
    {
        private InfoscapeKey infoscapeKey;
        private IEnumerable<AttributeKey> attributeKeys;
        private RecordChoiceType recordChoiceType;
        private Guid projectionId;
        public InfoscapeKey InfoscapeKey
        {
            get { return infoscapeKey; }
            set { infoscapeKey = value; }
        }

        public IEnumerable<AttributeKey> AttributeKeys
        {
            get { return attributeKeys; }
            set { attributeKeys = value; }
        }

        public RecordChoiceType RecordChoiceType
        {
            get { return recordChoiceType; }
            set { recordChoiceType = value; }
        }

        public Guid ProjectionId
        {
            get { return projectionId; }
            set { projectionId = value; }
        }

        public override string ToString()
        {
            return "ISDKExportService_GetObjectArrayProjectionMessage { InfoscapeKey = " + InfoscapeKey + ", AttributeKeys = " + AttributeKeys + ", RecordChoiceType = " + RecordChoiceType + ", ProjectionId = " + ProjectionId + " }";
        }
    }

    /// <summary>
    /// Positional payload: Arg1 is an InfoscapeKey, Arg2 a Guid and Arg3 a string array. The class
    /// gives these fields no meaning beyond their types, so sender and receiver must read them in
    /// the same way.
    /// </summary>
    public class ISDKExportService_RecordExportedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private Guid arg2;
        private string[] arg3;
        public InfoscapeKey Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }

        public Guid Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }

        /// <summary>
        /// The array reference is stored as given, so a caller that refills the same array after
        /// setting it changes what the message holds.
        /// </summary>
        public string[] Arg3
        {
            get { return arg3; }
            set { arg3 = value; }
        }

        /// <summary>
        /// Arg3 prints as the array's type name, "System.String[]", rather than its elements, so
        /// the text never shows the record's values.
        /// </summary>
        public override string ToString()
        {
            return "ISDKExportService_RecordExportedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + " }";
        }
    }

    /// <summary>
    /// Like the record-exported event, but Arg3 is object[], so its elements may be of any type,
    /// boxed values or null.
    /// </summary>
    public class ISDKExportService_ObjectRecordExportedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private Guid arg2;
        private object[] arg3;
        public InfoscapeKey Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }

        public Guid Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }

        public object[] Arg3
        {
            get { return arg3; }
            set { arg3 = value; }
        }

        /// <summary>
        /// Here Arg3 appears as "System.Object[]".
        /// </summary>
        public override string ToString()
        {
            return "ISDKExportService_ObjectRecordExportedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + " }";
        }
    }

    /// <summary>
    /// Field-for-field identical to ISDKExportService_RecordExportedEventMessage; only the type
    /// name differs.
    /// </summary>
    public class ISDKExportService_StringRecordExportedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private Guid arg2;
        private string[] arg3;
        public InfoscapeKey Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }

        public Guid Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }

        public string[] Arg3
        {
            get { return arg3; }
            set { arg3 = value; }
        }

        public override string ToString()
        {
            return "ISDKExportService_StringRecordExportedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + " }";
        }
    }

    /// <summary>
    /// Same field types as ISDKExportService_ObjectRecordExportedEventMessage, separated from it
    /// only by type.
    /// </summary>
    public class ISDKExportService_ObjectRecordProjectedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private Guid arg2;
        private object[] arg3;
        public InfoscapeKey Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }

        public Guid Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }

        public object[] Arg3
        {
            get { return arg3; }
            set { arg3 = value; }
        }

        public override string ToString()
        {
            return "ISDKExportService_ObjectRecordProjectedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + " }";
        }
    }

    /// <summary>
    /// Same field types as the string exported events, with string[] in Arg3.
    /// </summary>
    public class ISDKExportService_StringRecordProjectedEventMessage : Message
    {
        private InfoscapeKey arg1;
        private Guid arg2;
        private string[] arg3;
        public InfoscapeKey Arg1
        {
            get { return arg1; }
            set { arg1 = value; }
        }

        public Guid Arg2
        {
            get { return arg2; }
            set { arg2 = value; }
        }

        public string[] Arg3
        {
            get { return arg3; }
            set { arg3 = value; }
        }

        /// <summary>
        /// As in the other events, the array's elements are not included in this text.
        /// </summary>
        public override string ToString()
        {
            return "ISDKExportService_StringRecordProjectedEventMessage { Arg1 = " + Arg1 + ", Arg2 = " + Arg2 + ", Arg3 = " + Arg3 + " }";
        }
    }
}
