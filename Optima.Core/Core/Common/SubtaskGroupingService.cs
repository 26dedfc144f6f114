/*
 * Supplies a group label that falls back to the signed-in company's database name until a label is
 * set.
 */
using Optima.Core.Abstractions;

namespace Optima.Core.Common;

public class SubtaskGroupingService : ISubtaskGroupingService
{
    private readonly IOptimaApplication _optimaApplication;
    private string? _groupLabel;
    public SubtaskGroupingService(IOptimaApplication optimaApplication)
    {
        _optimaApplication = optimaApplication;
    }

    public string GroupLabel
    {
        get
        {
            // The fallback is read on each get, so it throws while no login exists; setting null
            // restores the fallback.
            return _groupLabel ?? _optimaApplication.GetCompanyDatabaseName();
        }
        set
        {
            _groupLabel = value;
        }
    }
}
