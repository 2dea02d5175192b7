/*
 * Holds a year, two optional start/end date pairs and two free-form strings as a serializable data
 * object, with members matching cysalinOpenEstimateSetting one for one. Every property reads and
 * writes its backing field directly, with no checks between values.
 */
namespace norreVel.Domain.DTOs
{
    using System;

    /// <summary>
    /// Serializable marks the private fields for runtime serialization, so renaming a field can
    /// break reading data written earlier by field-based serializers.
    /// </summary>
    [Serializable]
    public class cysalinOpenEstimateSettingDTO
    {
        private int _cysalinYear;
        /// <summary>
        /// The date fields are nullable and default to null; nothing requires an end to follow its
        /// start, or both ends of a pair to be set together.
        /// </summary>
        private DateTime? _cysalinMidYStart;
        private DateTime? _cysalinMidYEnd;
        private DateTime? _cysalinLastYStart;
        private DateTime? _cysalinLastYEnd;
        /// <summary>
        /// Both strings start as null and accept any text; any meaning of their contents is left to
        /// callers.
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
