using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.DataAnnotations;

namespace Optima.Results.Messages.Abstraction;

/// <summary>
/// Base for result messages: the text and metadata are fixed at construction and never change
/// afterwards.
/// </summary>
public abstract class OptimaResultMessageBase : IOptimaResultMessage
{
    private readonly ImmutableDictionary<string, object> metadata;
    private readonly string message;

    protected OptimaResultMessageBase() : this("")
    {
    }

    protected OptimaResultMessageBase(string message)
    {
        this.message = message;
        metadata = ImmutableDictionary<string, object>.Empty;
    }

    protected OptimaResultMessageBase(IDictionary<string, object> metadata) : this("", metadata)
    {
    }

    protected OptimaResultMessageBase(string message, params (string, object)[] metadata)
    {
        this.message = message;
        // ToImmutableDictionary throws on a duplicate key, so passing the same metadata name twice
        // fails construction.
        this.metadata = metadata.ToImmutableDictionary(tuple => tuple.Item1, tuple => tuple.Item2);
    }

    protected OptimaResultMessageBase(string message, IDictionary<string, object> metadata)
    {
        this.message = message;
        // Copies the caller's dictionary, so later changes to it are not seen here; a null
        // dictionary throws.
        this.metadata = metadata.ToImmutableDictionary(tuple => tuple.Key, tuple => tuple.Value);
    }

    /// <summary>
    /// Wraps this message in a successful result, so a warning or information can travel with
    /// success.
    /// </summary>
    public OptimaResult ToOk()
    {
        return OptimaResult.Ok(this);
    }

    public OptimaResult<T> ToOk<T>(T value)
    {
        return OptimaResult<T>.Ok(value, this);
    }

    public OptimaResult ToFail()
    {
        return OptimaResult.Fail(this);
    }

    /// <summary>
    /// The failed generic result carries no value, only this message.
    /// </summary>
    public OptimaResult<T> ToFail<T>()
    {
        return OptimaResult<T>.Fail(this);
    }

    private OptimaResultMessageBase(string message, IReadOnlyDictionary<string, object> metadata)
    {
        this.message = message;
        this.metadata = metadata.ToImmutableDictionary(tuple => tuple.Key, tuple => tuple.Value);
    }

    [Required]
    public abstract MessageType Type { get; }

    [Required]
    public string Message => message;

    [Required]
    public IReadOnlyDictionary<string, object> Metadata => metadata;
}
