using System.Collections.Generic;
using System.Linq;
using Melrinex.Common.EDM;
using Melrinex.Common.Repositories;
using Melrinex.Common.Vem;

namespace Melrinex.Common.Bc
{
  public class LocalityBc
  {
    private readonly CommonEntities _satEntities;
    private readonly LocalityRepository _localityRepository;
    public LocalityBc()
    {
      _satEntities = new CommonEntities();
      _localityRepository = new LocalityRepository(_satEntities);
    }

    public LocalityVem GetLocalityById(long id)
    {
      return _localityRepository.GetLocalityById(id);
    }

    public List<LocalityVem> GetLocalityDescriptionByFullCode(string code)
    {
      return _localityRepository.GetLocalitiesByFullCode(code);
    }
    public Dictionary<string, string> GetLocalityByCode(string code)
    {
      var localities = _localityRepository.GetLocalityByCode(code);
      return localities.ToDictionary(locality => locality.Code, locality => locality.Description);
    }
    public LocalityVem GetLocalityCodeByName(string name)
    {
      return _localityRepository.GetLocalityCodeByName(name);
    }
    public List<LocalityVem> GetLocalitiesByName(string name)
    {
      return _localityRepository.GetLocalitiesByName(name);
    }

    public Dictionary<string, string> GetAllLocalities()
    {
      var localities = _localityRepository.GetAllELocalities();
      return localities.ToDictionary(locality => locality.Code, locality => locality.Description);
    }

  }
}
