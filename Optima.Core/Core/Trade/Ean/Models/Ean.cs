/*
 * Builds EAN strings ending in a check digit, at the length its EanType selects. Callers first
 * shape a number to Size - 1 digits with AdjustToEanLength. Create then weights those digits with
 * alternating factors of 1 and 3 and appends the check digit. MaxUlongValue gives the largest
 * number with Size digits.
 */
using Optima.Core.Trade.Ean.Enums;
using Optima.Core.Trade.Exceptions;
using System;

namespace Optima.Core.Trade.Ean.Models
{
    public class Ean
    {
        private readonly EanType _eanType;

        public Ean(EanType eanType)
        {
            _eanType = eanType;
        }
        public string Create(ulong barCode)
        {
            var checkSum = CalculateCheckSum(barCode);


            // A null checksum compares false here, so input that is too short yields an empty
            // string.
            return checkSum >= 0 ? $"{barCode}{checkSum}" : string.Empty;
        }

        public int Size
        {
            get
            {
                return _eanType switch
                {
                    EanType.E8 => 8,
                    EanType.E13 => 13,
                    EanType.E14 => 14,
                    _ => 0,
                };
            }
        }

        public ulong MaxUlongValue
        {
            // Size 0, from an undefined EanType value, gives 0.
            get { return (ulong)Math.Pow(10, Size) - 1; }
        }
        /// <summary>
        /// Returns a base of Size - 1 digits. A full-length value loses its last digit, and a
        /// shorter one is padded with trailing zeros, so E13 with 123 gives 123000000000. A longer
        /// value throws EanConfigurationException.
        /// </summary>
        public ulong AdjustToEanLength(ulong value)
        {
            var adjustedVal = value;
            var digitsNeeded = Size - value.ToString().Length;

            if (digitsNeeded == 0)
            {
                adjustedVal = Convert.ToUInt64(Math.Floor(adjustedVal / 10.0));
            }
            else if (digitsNeeded < 0)
            {
                throw new EanConfigurationException();
            }
            else
            {
                for (int times = 1; times < digitsNeeded; times++)
                {
                    adjustedVal *= 10;
                }
            }

            return adjustedVal;
        }

        private int? CalculateCheckSum(ulong a)
        {
            var maxPossibleLength = Size - 1;

            var aStr = a.ToString();
            if (string.IsNullOrEmpty(aStr) || aStr.Length < maxPossibleLength)
            {
                return null;
            }

            int checkSum = 0;

            // Only the first Size - 1 digits are weighted, and E13 puts the factor 3 on odd
            // indices. For example, 123456789012 sums to 92 and gets check digit 8.
            for (int i = 0; i < maxPossibleLength; i++)
            {
                var currentNumber = int.Parse(aStr[i].ToString());
                if (_eanType == EanType.E14 || _eanType == EanType.E8)
                {
                    checkSum += (i % 2 == 0) ? (currentNumber * 3) : (currentNumber);
                }
                else
                {
                    checkSum += (i % 2 == 0) ? (currentNumber) : (currentNumber * 3);
                }
            }

            return (10 - (checkSum % 10)) % 10;
        }
    }
}
