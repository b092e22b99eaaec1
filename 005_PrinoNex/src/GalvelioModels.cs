/*
 * Data shapes exchanged with the remote API: a content result made of attribute groups, attribute
 * names and rows of string values, a content request pairing attributes with a project, and a
 * group descriptor.
 */
using System.Collections.Generic;

namespace PrinoNex
{
    public class JalvoNixContentDto
    {
        public List<JalvoNixAttributeGroupDto> AttributeGroups { get; set; } = new List<JalvoNixAttributeGroupDto>();

        public List<string> Attributes { get; set; } = new List<string>();

        public List<string[]> Values { get; set; } = new List<string[]>();
    }
    public class ContentRequestDto
    {
        public List<AttributeDto> Attributes { get; set; }
        public GalvelioProjectDto Project { get; set; }
    }
    public class JalvoNixAttributeGroupDto
    {
        public string Name { get; set; }

        public string ParentAttributeGroupName { get; set; }

        public AttributeGroupType Type { get; set; }
    }
}
