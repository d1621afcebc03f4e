/*
 * Supplies the methods that the mock tests target, each with a simple, predictable result so a
 * mocked value is easy to tell apart. There are static methods over primitive types, and instance
 * methods that return strings, Helper objects and arrays or that throw exceptions. Instances
 * compare equal, and hash alike, by their message string.
 */
using System;
using InFlyMock.Core;

namespace HelloWorld2
{
    class TestClass2
    {
        #region public variables
        public String message;
        #endregion public variables
        #region public functions
        /// <summary>
        /// Two TestClass2 objects are equal when their messages are equal; an object of any other
        /// type falls back to object.Equals.
        /// </summary>
        public override bool Equals(object obj)
        {
            if(obj is TestClass2)
                return message.Equals(((TestClass2)obj).message);
            return base.Equals(obj);
        }

        /// <summary>
        /// Hashes the message so that equal instances share a hash code, in line with Equals.
        /// </summary>
        public override int GetHashCode()
        {
            return message.GetHashCode();
        }

        public int testMethod(int i)
        {
            i++;
            return i;
        }
        #endregion public functions

        #region public constructors
        public TestClass2(String m)
        {
            message = m;
        }
        #endregion public constructors

        #region test methods
        /// <summary>
        /// 1 throws TestException("testException"). 0 makes 1/i throw DivideByZeroException, which
        /// the bare throw passes on unchanged. Any other value returns normally.
        /// </summary>
        public void testException(int i)
        {
            if (i == 1)
            {
                throw new TestException("testException");
            }
            try
            {
                int a = 1/i;
            }
            catch (Exception)
            {
                throw;
            }

        }

        public String testString(String s)
        {
            return s + "::testString";
        }

        public void testVoid(int i)
        {
            return;
        }

        public Helper testHelper(int i)
        {
            Helper h = new Helper();
            h.name = "testHelper";
            return h;
        }

        public int[,] testArray(int[,] tab)
        {
            // Clone gives a new array with the same dimensions, so the caller's array is left
            // unchanged. Each cell becomes 10 * i + j; for example, [1, 2] becomes 12.
            int[,] retTab = (int[,]) tab.Clone();
            for (int i = 0; i < tab.GetLength(0); i++)
                for (int j = 0; j < tab.GetLength(1); j++)
                    retTab[i, j] = 10 * i + j;
            return retTab;
        }

        public int[] testSZArray(int[] tab)
        {
            // Returns a copy of the input in which element i is set to i, leaving the input
            // unchanged.
            int[] retTab = (int[])tab.Clone();
            for (int i = 0; i < tab.Length; i++)
                retTab[i] = i;
            return retTab;
        }

        #endregion test methods

        #region static test methods

        public static char testMethodChar(char c)
        {
            // Adding to a char yields an int, so the cast turns 'a' + 1 back into 'b'.
            return (char)(c + 1);
        }

        public static bool testMethodBoolean(bool b)
        {
            return !b;
        }

        public static int testMethodInt(int i)
        {
            return i - 101;
        }

        public static uint testMethodUInt(uint i)
        {
            return 101 + i;
        }

        public static long testMethodLong(long l)
        {
            return l - 9000000000000L;
        }

        public static ulong testMethodUlong(ulong l)
        {
            // The non-negative long constant converts to ulong, so the sum is ulong and 8 gives
            // 9000000000008.
            return 9000000000000L + l;
        }

        public static float testMethodFloat(float f)
        {
            // 0.1 is a double literal, so the sum is computed in double and then narrowed back to
            // float.
            return (float)(f + 0.1);
        }

        public static double testMethodDouble(double d)
        {
            return d + 0.1;
        }

        public static char testMethod7()
        {
            return 'a';
        }

        public static String testMethod6()
        {
            return "testMethod6";
        }

        public static TestClass2 testMethod5()
        {
            return new TestClass2("testMethod5");
        }

        #endregion static test methods
    }
}
