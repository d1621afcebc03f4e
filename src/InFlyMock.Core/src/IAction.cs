/*
 * Produces the outcome of an intercepted call in place of its real body.
 */
namespace InFlyMock.Core
{
    public interface IAction
    {
        object execute();
    }
}
