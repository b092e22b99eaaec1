/*
 * Eighteen data-type names, numbered 0 to 17 in declaration order. String comes first and is the
 * default, and inserting a member renumbers every member after it.
 */
using System;

namespace JalvoNix.Infrastructure.Common
{
    public enum FormatDataType
    {
        String,
        Boolean,
        Byte,
        Short,
        Integer,
        Long,
        Sbyte,
        Ushort,
        Uinteger,
        Ulong,
        Single,
        Double,
        Decimal,
        Date,
        Time,
        DateAndTime,
        TimeSpan,
        BigInteger,
    }
}
