/*
 * Collects result messages in one list and hands them back grouped as an OptimaLogs of
 * information, warnings and errors. Batches taken from another OptimaLogs are appended in that
 * order. The deduplicating variant skips messages whose text is already stored.
 */
using System.Collections.Generic;
using System.Linq;
using Optima.Results;
using Optima.Results.Abstraction;
using Optima.Results.Messages.Abstraction;

namespace Optima.Core.Common;

public class OptimaLogsService : IOptimaLogsService
{
    private readonly List<IOptimaResultMessage> _logs = [];
    
    public void Add(Optima.Results.Messages.Abstraction.OptimaResultMessageBase optimaResultResultMessageBase)
    {
        _logs.Add(optimaResultResultMessageBase);
    }

    public void Add(OptimaLogs optimaResult)
    {
        var logs = optimaResult.Information
            .Concat<IOptimaResultMessage>(optimaResult.Warnings)
            .Concat(optimaResult.Errors)
            .ToArray();

        _logs.AddRange(logs);
    }

    public void AddWithDeduplication(OptimaLogs optimaResult)
    {
        var newLogs = optimaResult.Information
            .Concat<IOptimaResultMessage>(optimaResult.Warnings)
            .Concat(optimaResult.Errors)
            .ToList();

        // A new message is dropped only when an already stored message has the same text;
        // duplicates within the new batch are all kept.
        var newUniqueLogs = newLogs.Where(x => _logs.TrueForAll(e => e.Message != x.Message)).ToList();

        _logs.AddRange(newUniqueLogs);
    }

    public OptimaLogs With(OptimaResultMessageBase optimaResultResultMessageBase)
    {
        _logs.Add(optimaResultResultMessageBase);
        return GetLogs();
    }

    public OptimaLogs GetLogs()
    {
        // Messages are split by concrete type, so a message that is none of InformationDto,
        // WarningDto or ErrorDto stays stored but is not returned.
        var infos = _logs.OfType<Optima.Results.Messages.InformationDto>().ToList();
        var warnings = _logs.OfType<Optima.Results.Messages.WarningDto>().ToList();
        var errors = _logs.OfType<Optima.Results.Messages.ErrorDto>().ToList();
        
        return new OptimaLogs(infos, warnings, errors);
    }
}
