/*
 * Makes each handled call throw the exception given at construction. Every call throws the same
 * exception object, so its stack trace is replaced each time it is thrown.
 */
using System;

namespace InFlyMock.Core
{
    public class SimpleThrowAction : IAction
    {
        #region private variables
        private Exception exception;
        #endregion private variables

        #region public constructors
        public SimpleThrowAction(Exception e)
        {
            exception = e;
        }
        #endregion public constructors

        #region public functions
        public object execute()
        {
            throw exception;
        }
        #endregion public functions
    }
}
