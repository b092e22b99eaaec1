/*
 * Declares SDK export and projection calls for an infoscape. Most of them return only a Task and
 * deliver records through events, one string[] or object[] per raise. Each streaming call takes a
 * Guid, and each record event also carries an InfoscapeKey and a Guid, which lets a subscriber
 * match records to the call that used that Guid. ExportValueList and GetProjection instead return
 * their results directly.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using JalvoNix.Infrastructure.Common;
using JalvoNix.Infrastructure.DataObjects;

namespace JalvoNix.Infrastructure.Services
{
    public interface ISDKExportService
    {
        Task ExportRecords(InfoscapeKey infoscapeKey, Guid exportId);

        Task ExportSelectedRecords(InfoscapeKey infoscapeKey, Guid exportId);

        Task ExportQualifiedRecords(InfoscapeKey infoscapeKey, Guid exportId);

        event Action<InfoscapeKey, Guid, string[]> RecordExported;

        Task ExportObjectRecords(InfoscapeKey infoscapeKey, Guid exportId);

        Task ExportSelectedObjectRecords(InfoscapeKey infoscapeKey, Guid exportId);

        Task ExportQualifiedObjectRecords(InfoscapeKey infoscapeKey, Guid exportId);

        /// <summary>
        /// The partial variants take the attribute list and a RecordChoiceType as parameters,
        /// whereas the methods above differ only by name.
        /// </summary>
        Task ExportPartialObjectRecords(
            InfoscapeKey infoscapeKey,
            IEnumerable<AttributeKey> attributes,
            RecordChoiceType recordChoiceType,
            Guid exportId);

        event Action<InfoscapeKey, Guid, object[]> ObjectRecordExported;

        Task ExportPartialStringRecords(
            InfoscapeKey infoscapeKey,
            IEnumerable<AttributeKey> attributes,
            RecordChoiceType recordChoiceType,
            Guid exportId);

        event Action<InfoscapeKey, Guid, string[]> StringRecordExported;

        Task<IEnumerable<ValueListItemDto>> ExportValueList(InfoscapeKey infoscapeKey, AttributeKey attributeKey);
        
        Task<IEnumerable<string[]>> GetProjection(InfoscapeKey infoscapeKey, IEnumerable<AttributeKey> attributeKeys);

        /// <summary>
        /// Event pairing crosses the declaration order: the string[] type used here matches
        /// StringRecordProjected, declared after GetObjectArrayProjection, while
        /// ObjectRecordProjected with object[] sits directly below.
        /// </summary>
        Task GetStringArrayProjection(
            InfoscapeKey infoscapeKey,
            IEnumerable<AttributeKey> attributeKeys,
            RecordChoiceType recordChoiceType,
            Guid projectionId);

        event Action<InfoscapeKey, Guid, object[]> ObjectRecordProjected;

        Task GetObjectArrayProjection(
            InfoscapeKey infoscapeKey,
            IEnumerable<AttributeKey> attributeKeys,
            RecordChoiceType recordChoiceType,
            Guid projectionId);

        event Action<InfoscapeKey, Guid, string[]> StringRecordProjected;
    }
}
