/*
 * Hands out helpers that connect a COM object to the shared progress sink and logs service. The
 * object's runtime type is written to the console first, so a null object throws at GetType.
 */
using Optima.Core.Abstractions.Progress;
using Optima.Results.Abstraction;

namespace Optima.Core.Common.Progress;

public class ProgressService : IProgressService
{
    private readonly IComProgress _comProgress;
    private readonly IOptimaLogsService _optimaLogsService;

    public ProgressService(IComProgress comProgress, IOptimaLogsService optimaLogsService)
    {
        _optimaLogsService = optimaLogsService;
        _comProgress = comProgress;
    }

    public ProgressAdvisingHelper AdviseComObject(object comObject)
    {
        Console.WriteLine( $"Advising {comObject.GetType()}" );
        return new ProgressAdvisingHelper( comObject, _comProgress, _optimaLogsService );
    }
}
