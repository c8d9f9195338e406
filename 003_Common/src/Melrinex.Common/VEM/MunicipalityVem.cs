/*
 * Plain data carrier for a municipality, its code, state code and description.
 */
namespace Melrinex.Common.Vem
{
    public class MunicipalityVem
  {
    public long Id { get; set; }
    public string Code { get; set; }
    public string StateCode { get; set; }
    public string Description { get; set; }
  }
}
