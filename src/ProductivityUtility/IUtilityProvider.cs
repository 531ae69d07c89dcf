/*
 * Declares one system reset operation that returns a boolean result.
 */
namespace WeltaDor.ProductivityUtility
{
    public interface IUtilityProvider
    {
        bool ResetSystem();
    }
}
