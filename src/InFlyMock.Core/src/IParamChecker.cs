/*
 * Decides whether one intercepted value, the instance or an argument, is accepted.
 */
namespace InFlyMock.Core
{
    public interface IParamChecker
    {
        bool check(object param);
    }
}
