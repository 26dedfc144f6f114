/*
 * Exposes an immutable set whose single member is the OptimaStamp type.
 */
using System.Collections.Immutable;
using Optima.Core.Common.OptimaStampObject;

namespace Optima.Core.Common.OptimaDbContext;

public static class ComplexTypes
{
    public static readonly ImmutableHashSet<Type> Types = ImmutableHashSet.Create( typeof( OptimaStamp ) );
}
