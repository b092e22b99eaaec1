/*
 * COM-visible table summary whose values are copied from a TableDto by ToTableInfos and cannot be
 * set outside this assembly; the publication timestamp may be null.
 */
using System;
using System.Runtime.InteropServices;
using JalvoNix.Infrastructure.Common;

namespace JalvoNix.SDK.Infrastructure
{
    [ComVisible(true)]
    public class TableInfo
    {
        public TableKey Key { get; internal set; }
        public string Name { get; internal set; }
        public string Description { get; internal set; }
        public string TableClass { get; internal set; }
        public DateTime? PublicationTimestamp { get; internal set; }
    }
}
