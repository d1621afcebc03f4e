/*
 * Returns null, standing in for a void method's body.
 */
namespace InFlyMock.Core
{
    public class SimpleVoidAction : IAction
    {
        #region public functions
        public object execute()
        {
            return null;
        }
        #endregion public functions
    }
}
