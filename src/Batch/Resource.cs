/*
 * Adds an integer quantity to an item, stored as given, while the base constructor still rejects a
 * null reference.
 */
namespace Batch
{
    public class Resource : Item
    {
        public Resource()
        {
        }

        public Resource(string reference, string bundleRef, int quantity) : base(reference, bundleRef)
        {
            this.Quantity = quantity;
        }

        /// <summary>
        /// The quantity of this resource.
        /// </summary>
        public int Quantity
        {
            get;
            protected set;
        }
    }
}
