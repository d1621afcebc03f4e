/*
 * Accepts a value that object.Equals finds equal to the stored one, so overridden Equals and equal
 * boxed values match, and null matches null.
 */
namespace InFlyMock.Core
{
    public class ObjChecker : IParamChecker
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
            return Equals(val, param);
        }
        #endregion public functions
    }
}
