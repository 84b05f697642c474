namespace Telbeno.Lmo.Common
{
    /// <summary>
    /// The ribbon's view of a user entitlement.
    /// </summary>
    public class RibbonEntitlement
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonEntitlement"/> class.
        /// </summary>
        /// <param name="entitlement">The user entitlement, or null.</param>
        public RibbonEntitlement(UserEntitlement entitlement)
        {
        }
    }
}
