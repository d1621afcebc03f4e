/*
 * Holds an ordered array of checkers and accepts a call only if every checker accepts its value.
 */
namespace InFlyMock.Core
{
    public class SimpleParamConstraints
    {
        #region private variables
        private IParamChecker[] checkers;
        #endregion private variables

        #region public constructors
        public SimpleParamConstraints(IParamChecker[] pch)
        {
            checkers = pch;
        }
        #endregion public constructors

        #region public functions
        // checkers[0] is for the instance, the rest for the arguments
        public bool check(object instance, object[] args)
        {
            // Stops at the first rejection. An empty array accepts any call, args must hold at
            // least checkers.Length - 1 items, and any arguments beyond the checkers go unchecked.
            for (int i = 0; i < checkers.Length; i++)
                if (!checkers[i].check(i == 0 ? instance : args[i - 1]))
                    return false;
            return true;
        }
        #endregion public functions
    }
}
