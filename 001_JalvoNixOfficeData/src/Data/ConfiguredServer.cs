using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using JalvoNix.Infrastructure.Common;
using JalvoNix.SDK.Core;
using JalvoNix.SDK.Infrastructure;

namespace JalvoNix.Data
{
    /// <summary>
    /// The JalvoNix server the program's configuration names: the appSettings entry
    /// "JalvoNixServerAddress" holds its address, e.g. net.tcp://host:port/.
    /// </summary>
    internal static class ConfiguredServer
    {
        internal const string AddressSetting = "JalvoNixServerAddress";

        /// <summary>
        /// Connects to the server, does the work and disconnects again, also when the work fails.
        /// </summary>
        internal static T Run<T>(Func<IJalvoNixConnection, T> work)
        {
            string address = ConfigurationManager.AppSettings[AddressSetting];
            if (string.IsNullOrEmpty(address))
            {
                throw new ConfigurationErrorsException(string.Format("The setting {0} names no JalvoNix server.", AddressSetting));
            }

            var connection = new JalvoNixConnection(address);
            connection.Connect().GetAwaiter().GetResult();
            try
            {
                return work(connection);
            }
            finally
            {
                connection.Disconnect().GetAwaiter().GetResult();
            }
        }

        internal static ITable<StringArrayRecord> GetTable(IJalvoNixConnection connection, TableKey tableKey)
        {
            return connection.GetTable(tableKey).GetAwaiter().GetResult();
        }

        /// <summary>
        /// The fields of a table: its attributes that hold values (not the groups), in the server's
        /// order. A field's column name is the attribute's name behind the names of the groups that
        /// hold it ("Address.City"), so that attributes of one name in different groups stay apart;
        /// its import name is the name the attribute was created with.
        /// </summary>
        internal static IList<Field> GetFields(ITable<StringArrayRecord> table)
        {
            Dictionary<AttributeKey, AttributeInfo> groups = table.Attributes.Where(a => a.IsGroup).ToDictionary(a => a.Key);
            return table.Attributes.Where(a => !a.IsGroup)
                                   .Select(a => new Field(a, ColumnName(a, groups)))
                                   .ToList();
        }

        private static string ColumnName(AttributeInfo attribute, IDictionary<AttributeKey, AttributeInfo> groups)
        {
            string name = attribute.Name;
            AttributeInfo group;
            for (AttributeKey? parent = attribute.Parent; parent.HasValue && groups.TryGetValue(parent.Value, out group); parent = group.Parent)
            {
                name = group.Name + "." + name;
            }
            return name;
        }
    }

    /// <summary>
    /// An attribute of a table as a column of the Office data.
    /// </summary>
    internal class Field
    {
        public Field(AttributeInfo attribute, string columnName)
        {
            Attribute = attribute;
            ColumnName = columnName;
        }

        public AttributeInfo Attribute { get; private set; }

        public string ColumnName { get; private set; }

        public string ImportName
        {
            get { return Attribute.Name; }
        }
    }
}
