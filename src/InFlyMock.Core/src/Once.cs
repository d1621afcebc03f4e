/*
 * Allows a call count of at most one, and CallCase checks it before incrementing.
 */
namespace InFlyMock.Core
{
    public class Once
    {
        #region public functions
        public bool check(int callCount)
        {
            return callCount <= 1;
        }
        #endregion public functions
    }
}
