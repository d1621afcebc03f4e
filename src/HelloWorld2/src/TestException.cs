/*
 * Exception type that the tests throw and catch; it carries only a message.
 */
using System;

namespace HelloWorld2
{
    class TestException : Exception
    {
        #region public constructors
        public TestException(String txt) : base(txt) { }
        #endregion public constructors
    }
}
