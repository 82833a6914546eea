namespace Batch
{
    /// <summary>
    /// An unlocked feature: an optional string value and a time-to-live.
    /// </summary>
    public class Feature : Item
    {
        /// <summary>
        /// Leaves Value null and Ttl 0, so such a feature reports no value and counts as lifetime.
        /// </summary>
        public Feature()
        {
        }

        public Feature(string reference, string bundleRef, string value, long ttl) : base(reference, bundleRef)
        {
            this.Value = value;
            this.Ttl = ttl;
        }

        /// <summary>
        /// Check if the <code>Value</code> has a value.
        /// </summary>
        /// <returns>True if the <code>Value</code> is not null, false otherwise.</returns>
        public bool HasValue()
        {
            // An empty string still counts as a value.
            return Value != null;
        }

        /// <summary>
        /// Check if the <code>Ttl</code> indicates that this is a lifetime feature.
        /// </summary>
        /// <returns>True if the <code>Ttl</code> is 0 or less, false otherwise.</returns>
        public bool IsLifetime()
        {
            // Ttl 0 or -1 means lifetime; Ttl 3600 means one hour.
            return Ttl <= 0;
        }

        /// <summary>
        /// The value of this feature.
        /// </summary>
        public string Value
        {
            get;
            protected set;
        }

        /// <summary>
        /// TTL (time-to-live) in seconds for this feature.
        /// </summary>
        public long Ttl
        {
            get;
            protected set;
        }
    }
}
