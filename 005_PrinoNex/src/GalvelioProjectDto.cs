/*
 * Data shapes for a project and one of its attributes; defaults give each new project a fresh GUID
 * string as its id and empty strings instead of null for the text fields.
 */
using System;

namespace PrinoNex
{
    public class GalvelioProjectDto
    {
        public string ProjectId { get; set; } = Guid.NewGuid().ToString();

        public string ProjectName { get; set; } = string.Empty;

        public string TableName { get; set; } = string.Empty;

        public string Description { get; set; } = string.Empty;
    }

    public class AttributeDto
    {
        public string Name { get; set; } = string.Empty;

        public string DatabaseName { get; set; } = string.Empty;

        public string ParentAttributeGroupName { get; set; }

        public bool IsFormulaOrAggregated { get; set; }

        public bool Checked { get; set; } = true;
    }
}
