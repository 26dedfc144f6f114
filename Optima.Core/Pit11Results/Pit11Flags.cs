/*
 * Holds eight independent boolean flags, each read through a Has method and written through its
 * Set method. All start false, because bool fields default to false. Pit11PayoutAnalyzer sets
 * seven of them once after scanning all rows. Pit11PayoutCalculator reads the counted-payouts,
 * social-benefit, advance-tax-counted and retirement flags to decide whether a row's advance tax
 * goes to employment or retirement income. The setters overwrite the value with no checks.
 */
namespace Pit11Results
{
    internal sealed class Pit11Flags
    {
        private bool _hasCountedPayouts;
        private bool _hasUnder26Exemption;
        private bool _hasRetirementAgeExemption;
        private bool _hasAdvanceTaxCounted;
        private bool _hasUnexemptedAdvanceTax;
        private bool _hasInsuranceTitle;
        private bool _hasSocialBenefitCode;
        /// <summary>
        /// Pit11PayoutAnalyzer never sets this flag, and the calculator never reads it.
        /// </summary>
        private bool _hasAdditionalFlag;

        public bool HasCountedPayouts()
        {
            return _hasCountedPayouts;
        }

        public void SetHasCountedPayouts(bool value)
        {
            _hasCountedPayouts = value;
        }

        public bool HasUnder26Exemption()
        {
            return _hasUnder26Exemption;
        }

        public void SetHasUnder26Exemption(bool value)
        {
            _hasUnder26Exemption = value;
        }

        public bool HasRetirementAgeExemption()
        {
            return _hasRetirementAgeExemption;
        }

        public void SetHasRetirementAgeExemption(bool value)
        {
            _hasRetirementAgeExemption = value;
        }

        public bool HasAdvanceTaxCounted()
        {
            return _hasAdvanceTaxCounted;
        }

        public void SetHasAdvanceTaxCounted(bool value)
        {
            _hasAdvanceTaxCounted = value;
        }

        public bool HasUnexemptedAdvanceTax()
        {
            return _hasUnexemptedAdvanceTax;
        }

        public void SetHasUnexemptedAdvanceTax(bool value)
        {
            _hasUnexemptedAdvanceTax = value;
        }

        public bool HasInsuranceTitle()
        {
            return _hasInsuranceTitle;
        }

        public void SetHasInsuranceTitle(bool value)
        {
            _hasInsuranceTitle = value;
        }

        public bool HasSocialBenefitCode()
        {
            return _hasSocialBenefitCode;
        }

        public void SetHasSocialBenefitCode(bool value)
        {
            _hasSocialBenefitCode = value;
        }

        /// <summary>
        /// Returns false until SetHasAdditionalFlag is called with true.
        /// </summary>
        public bool HasAdditionalFlag()
        {
            return _hasAdditionalFlag;
        }

        public void SetHasAdditionalFlag(bool value)
        {
            _hasAdditionalFlag = value;
        }
    }
}
