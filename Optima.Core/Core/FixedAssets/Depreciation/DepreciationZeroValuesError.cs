using System.Collections.Generic;
using CDNSrtb;
using Optima.Core.FixedAssets.Resources;
using Optima.Results.Messages;

namespace Optima.Core.FixedAssets.Depreciation
{
    /// <summary>
    /// A depreciation document came out with zero amounts on both sides.
    /// </summary>
    public class DepreciationZeroValuesError : ErrorDto
    {
        public DepreciationZeroValuesError(ISrodekTrwaly asset, IDictionary<string, object> metadata)
            : base(string.Format(Resource.DepreciationZeroValuesError, asset.FullDisplayIdent), metadata)
        {
        }
    }
}
