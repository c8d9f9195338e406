/*
 * Holds a neighborhood's identifier, code, name and postal code as plain data.
 */
namespace Melrinex.Common.Vem
{
    public class NeighborhoodVem
  {
    public long Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public string PostalCode { get; set; }
  }
}
