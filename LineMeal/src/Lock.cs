/*
 * An empty class, whose instances carry no state beyond their identity.
 */
namespace LineMeal
{
    public class Lock
    {
        public Lock()
        {
        }
    }
}
