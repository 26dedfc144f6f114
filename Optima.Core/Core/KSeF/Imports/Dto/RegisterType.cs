/*
 * Register kinds, where Purchase has the explicit value 1 and Sales the explicit value 2.
 */
namespace Optima.Core.KSeF.Imports.Dto;

public enum RegisterType
{
    Purchase = 1,
    Sales = 2
}
