namespace Batch
{
    using System;

    /// <summary>
    /// Base for unlocked features and resources, identified by Reference.
    /// </summary>
    public class Item
    {
        /// <summary>
        /// This constructor skips the null check, so Reference stays null.
        /// </summary>
        public Item()
        {
        }

        public Item(string reference, string bundleRef)
        {
            // Reference is required, but bundleRef may be null.
            if (reference == null)
            {
                throw new ArgumentNullException();
            }
            Reference = reference;
            BundleReference = bundleRef;
        }

        /// <summary>
        /// Check if the <code>BundleReference</code> is set.
        /// </summary>
        /// <returns>True if the <code>BundleReference</code> is not null, false otherwise.</returns>
        public bool IsInBundle()
        {
            // Null marks an item that was granted on its own rather than as part of a bundle.
            return BundleReference != null;
        }

        /// <summary>
        /// Reference of this item.
        /// </summary>
        public string Reference
        {
            get;
            protected set;
        }

        /// <summary>
        /// Reference for the bundle this item was part of.
        /// This value will be null if this item was not part of a bundle.
        /// </summary>
        public string BundleReference
        {
            get;
            protected set;
        }
    }
}
