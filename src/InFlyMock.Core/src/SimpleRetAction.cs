/*
 * Supplies the same value, fixed at construction, as the return value of every call it handles.
 */
namespace InFlyMock.Core
{
    public class SimpleRetAction : IAction
    {
        #region private variables
        private object val;
        #endregion private variables

        #region public constructors
        public SimpleRetAction(object v)
        {
            val = v;
        }
        #endregion public constructors

        #region public functions
        public object execute()
        {
            return val;
        }
        #endregion public functions
    }
}
