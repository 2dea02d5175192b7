/*
 * Carries the same seven values as cysalinOpenEstimateSettingDTO: a year, two start/end date pairs
 * that may be null, and two strings. Each property passes straight through to its private field,
 * so any combination of values is accepted.
 */
namespace norreVel.Domain
{
    using System;

    /// <summary>
    /// Serializable keeps this type usable with field-based serializers, which makes its private
    /// field names part of the serialized shape.
    /// </summary>
    [Serializable]
    public class cysalinOpenEstimateSetting
    {
        /// <summary>
        /// The year is a plain int defaulting to 0 with no range check, so an unset year reads as 0
        /// rather than null, unlike the dates.
        /// </summary>
        private int _cysalinYear;
        private DateTime? _cysalinMidYStart;
        private DateTime? _cysalinMidYEnd;
        private DateTime? _cysalinLastYStart;
        private DateTime? _cysalinLastYEnd;
        /// <summary>
        /// Strings default to null and are stored as given; no trimming, case handling or check
        /// against a set of allowed values happens here.
        /// </summary>
        private string _IsOpenEstimate;
        private string _IsMidOrLast;

        // Properties

        public int cysalinYear
        {
            get => _cysalinYear;
            set => _cysalinYear = value;
        }

        public DateTime? cysalinMidYStart
        {
            get => _cysalinMidYStart;
            set => _cysalinMidYStart = value;
        }

        public DateTime? cysalinMidYEnd
        {
            get => _cysalinMidYEnd;
            set => _cysalinMidYEnd = value;
        }

        public DateTime? cysalinLastYStart
        {
            get => _cysalinLastYStart;
            set => _cysalinLastYStart = value;
        }

        public DateTime? cysalinLastYEnd
        {
            get => _cysalinLastYEnd;
            set => _cysalinLastYEnd = value;
        }

        public string IsOpenEstimate
        {
            get => _IsOpenEstimate;
            set => _IsOpenEstimate = value;
        }

        public string IsMidOrLast
        {
            get => _IsMidOrLast;
            set => _IsMidOrLast = value;
        }
    }
}
