/*
 * Plain data holder that identifies one declaration by its type, version, period, employee,
 * correction flag and date range, with no behaviour of its own.
 */
using CDNDeklaracje;
using Optima.Core.Common;
using System;

namespace Optima.Core.DeclarationsService.Models.DeclarationObject;

public class DeclarationHeader
{
    public TypDeklarEnum Type { get; set; }
    public int Version { get; set; }
    public YearMonth YearMonth { get; set; }
    public int EmployeeId { get; set; }
    public bool IsCorrection { get; set; }
    public DateTime DateFrom { get; set; }
    public DateTime DateTo { get; set; }
}
