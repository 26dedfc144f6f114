namespace Pit11.CheckResults
{
   /// <summary>
   /// Plain holder of two flags; both default to false.
   /// </summary>
   internal sealed class OthersPayoutCheckResult
   {
      public bool HasPayouts { get; set; }
      public bool HasAdvanceTax { get; set; }
   }
}
