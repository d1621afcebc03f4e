/*
 * Accepts only the very object stored, compared by reference and not by Equals, so a null
 * instance, as with static methods, matches only null.
 */
namespace InFlyMock.Core
{
    public class ObjRefChecker : IParamChecker
    {
        #region private variables
        private object val;
        #endregion private variables

        #region public functions
        public void setVal(object v)
        {
            val = v;
        }

        public bool check(object param)
        {
            return ReferenceEquals(val, param);
        }
        #endregion public functions
    }
}
