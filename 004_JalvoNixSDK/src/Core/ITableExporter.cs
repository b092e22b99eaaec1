using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Core
{
    /// <summary>
    /// Exports the records of an infoscape as typed records, its value lists and projections on
    /// some of its attributes.
    /// </summary>
    /// <typeparam name="TRecord">Data type of a single record of the table</typeparam>
    [ComVisible(true)]
    public interface ITableExporter<TRecord> where TRecord : new()
    {
        /// <summary>
        /// Exports all records; each one raises <see cref="RecordExported"/>
        /// </summary>
        /// <param name="userState">Handed back with every exported record</param>
        Task ExportRecords(object userState = null);

        /// <summary>
        /// Exports all records from their object values; each one raises <see cref="RecordExported"/>
        /// </summary>
        /// <param name="userState">Handed back with every exported record</param>
        Task ExportObjectRecords(object userState = null);

        /// <summary>
        /// Exports the selected records; each one raises <see cref="SelectedRecordExported"/>
        /// </summary>
        /// <param name="userState">Handed back with every exported record</param>
        Task ExportSelectedRecords(object userState = null);

        /// <summary>
        /// Exports the qualified records; each one raises <see cref="QualifiedRecordExported"/>
        /// </summary>
        /// <param name="userState">Handed back with every exported record</param>
        Task ExportQualifiedRecords(object userState = null);

        event EventHandler<ExportRecordsEventArgs<TRecord>> QualifiedRecordExported;
        event EventHandler<ExportRecordsEventArgs<TRecord>> RecordExported;
        event EventHandler<ExportRecordsEventArgs<TRecord>> SelectedRecordExported;

        /// <summary>
        /// Gets the distinct values of an attribute with their frequencies
        /// </summary>
        Task<IEnumerable<ValueListItem>> ExportValueList<TValue>(ILeafAttribute<TValue> attribute);

        /// <summary>
        /// Gets the distinct values of the attribute mapped to the selected member, with their frequencies
        /// </summary>
        Task<IEnumerable<ValueListItem>> ExportValueList<TValue>(Expression<Func<TRecord, TValue>> attribute);

        /// <summary>
        /// Gets the distinct values of an attribute with their frequencies
        /// </summary>
        Task<IEnumerable<ValueListItem>> ExportValueList(AttributeKey attributeKey);

        /// <summary>
        /// Gets the values of the given attributes for every record, one array per record in the
        /// order of the attributes
        /// </summary>
        Task<IEnumerable<object[]>> ProjectOn(params ILeafAttribute[] attributes);

        /// <summary>
        /// Gets the values of the given attributes for every record, made into a T by typeCreator
        /// </summary>
        Task<IEnumerable<T>> ProjectOn<V1, T>(ILeafAttribute<V1> attribute1, Func<V1, T> typeCreator);

        /// <summary>
        /// Gets the values of the given attributes for every record, made into a T by typeCreator
        /// </summary>
        Task<IEnumerable<T>> ProjectOn<V1, V2, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2, Func<V1, V2, T> typeCreator);

        /// <summary>
        /// Gets the values of the given attributes for every record, made into a T by typeCreator
        /// </summary>
        Task<IEnumerable<T>> ProjectOn<V1, V2, V3, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2, ILeafAttribute<V3> attribute3, Func<V1, V2, V3, T> typeCreator);

        /// <summary>
        /// Gets the values of the given attributes for every record, made into a T by typeCreator
        /// </summary>
        Task<IEnumerable<T>> ProjectOn<V1, V2, V3, V4, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2, ILeafAttribute<V3> attribute3, ILeafAttribute<V4> attribute4, Func<V1, V2, V3, V4, T> typeCreator);

        /// <summary>
        /// Gets the values of the given attributes for every record, made into a T by typeCreator
        /// </summary>
        Task<IEnumerable<T>> ProjectOn<V1, V2, V3, V4, V5, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2, ILeafAttribute<V3> attribute3, ILeafAttribute<V4> attribute4, ILeafAttribute<V5> attribute5, Func<V1, V2, V3, V4, V5, T> typeCreator);

        /// <summary>
        /// Gets the values of the given attributes for every record, made into a T by typeCreator
        /// </summary>
        Task<IEnumerable<T>> ProjectOn<V1, V2, V3, V4, V5, V6, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2, ILeafAttribute<V3> attribute3, ILeafAttribute<V4> attribute4, ILeafAttribute<V5> attribute5, ILeafAttribute<V6> attribute6, Func<V1, V2, V3, V4, V5, V6, T> typeCreator);

        /// <summary>
        /// Gets the values of the given attributes for every record, made into a T by typeCreator
        /// </summary>
        Task<IEnumerable<T>> ProjectOn<V1, V2, V3, V4, V5, V6, V7, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2, ILeafAttribute<V3> attribute3, ILeafAttribute<V4> attribute4, ILeafAttribute<V5> attribute5, ILeafAttribute<V6> attribute6, ILeafAttribute<V7> attribute7, Func<V1, V2, V3, V4, V5, V6, V7, T> typeCreator);

        /// <summary>
        /// Gets the values of the given attributes for every record, made into a T by typeCreator
        /// </summary>
        Task<IEnumerable<T>> ProjectOn<V1, V2, V3, V4, V5, V6, V7, V8, T>(ILeafAttribute<V1> attribute1, ILeafAttribute<V2> attribute2, ILeafAttribute<V3> attribute3, ILeafAttribute<V4> attribute4, ILeafAttribute<V5> attribute5, ILeafAttribute<V6> attribute6, ILeafAttribute<V7> attribute7, ILeafAttribute<V8> attribute8, Func<V1, V2, V3, V4, V5, V6, V7, V8, T> typeCreator);
    }

    /// <summary>
    /// Exports the records of an infoscape as object or string values, all or some attributes,
    /// and projects them.
    /// </summary>
    [ComVisible(true)]
    public interface ITableExporter
    {
        event EventHandler<ExportObjectRecordsEventArgs> RecordExported;
        event EventHandler<ExportObjectRecordsEventArgs> SelectedRecordExported;
        event EventHandler<ExportObjectRecordsEventArgs> QualifiedRecordExported;

        event EventHandler<ObjectRecordsEventArgs> ObjectRecordProjected;
        event EventHandler<StringRecordsEventArgs> StringRecordProjected;

        event EventHandler<ObjectRecordsEventArgs> ObjectRecordExported;
        event EventHandler<StringRecordsEventArgs> StringRecordExported;

        /// <summary>
        /// Exports all records; each one raises <see cref="RecordExported"/>
        /// </summary>
        Task ExportRecords(object userState = null);

        /// <summary>
        /// Exports the selected records; each one raises <see cref="SelectedRecordExported"/>
        /// </summary>
        Task ExportSelectedRecords(object userState = null);

        /// <summary>
        /// Exports the qualified records; each one raises <see cref="QualifiedRecordExported"/>
        /// </summary>
        Task ExportQualifiedRecords(object userState = null);

        /// <summary>
        /// Exports the chosen records with all leaf attributes; each one raises <see cref="ObjectRecordExported"/>
        /// </summary>
        Task ExportRecordsAsObjectArray(RecordChoiceType recordChoiceType, object userState = null);

        /// <summary>
        /// Exports the chosen records with the given attributes; each one raises <see cref="ObjectRecordExported"/>
        /// </summary>
        Task ExportRecordsAsObjectArray(IEnumerable<ILeafAttribute> attributes, RecordChoiceType recordChoiceType, object userState = null);

        /// <summary>
        /// Exports the chosen records with all leaf attributes; each one raises <see cref="StringRecordExported"/>
        /// </summary>
        Task ExportRecordsAsStringArray(RecordChoiceType recordChoiceType, object userState = null);

        /// <summary>
        /// Exports the chosen records with the given attributes; each one raises <see cref="StringRecordExported"/>
        /// </summary>
        Task ExportRecordsAsStringArray(IEnumerable<ILeafAttribute> attributes, RecordChoiceType recordChoiceType, object userState = null);

        /// <summary>
        /// Projects the chosen records on the given attributes; each row raises <see cref="ObjectRecordProjected"/>
        /// </summary>
        Task ProjectRecordsAsObjectArray(IEnumerable<ILeafAttribute> attributes, RecordChoiceType recordChoiceType, object userState = null);

        /// <summary>
        /// Projects the chosen records on the given attributes; each row raises <see cref="StringRecordProjected"/>
        /// </summary>
        Task ProjectRecordsAsStringArray(IEnumerable<ILeafAttribute> attributes, RecordChoiceType recordChoiceType, object userState = null);
    }
}
