using System.Collections.Generic;
using System.Threading.Tasks;

namespace PrinoNex
{
    /// <summary>
    /// The calls of the Galvelio web API that IZGalvelioApiDatabase makes.
    /// </summary>
    public interface IApiProxy
    {
        Task<List<GalvelioProjectDto>> GetProjects();

        Task<List<AttributeDto>> GetAttributes(GalvelioProjectDto projectDto);

        Task<List<JalvoNixAttributeGroupDto>> GetAttributeGroups(GalvelioProjectDto projectDto);

        Task<JalvoNixContentDto> GetContents(ContentRequestDto contentRequestDto);

        Task<bool> TestConnection();

        Task<int> GetNumberOfRecords(string projectId);
    }
}
