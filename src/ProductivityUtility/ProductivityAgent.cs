/*
 * Wraps an IUtilityProvider supplied at construction and forwards the reset request to it,
 * returning false when no provider was given.
 */
namespace WeltaDor.ProductivityUtility
{
    public class ProductivityAgent
    {
        private readonly IUtilityProvider _utilProvider;
        public ProductivityAgent(IUtilityProvider utilityProvider)
        {
            if (_utilProvider == null)
            {
                _utilProvider = utilityProvider;
            }
        }

        public bool ResetSystem()
        {
            return _utilProvider == null ? false : _utilProvider.ResetSystem();
        }
    }
}
