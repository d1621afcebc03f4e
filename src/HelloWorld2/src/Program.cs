/*
 * Runs four console self-checks of the InFlyMock mocking library against TestClass2 and prints a
 * pass or fail line for each. Each test case returns true when any of its checks failed, so Main
 * treats a true result as failure. The cases share the static Controller. They clear its
 * expectations, register call cases with addCallCase, make the calls inside a Controller.Record
 * block, then repeat them inside Controller.Replay and check verifyExpectation. The checks expect
 * recorded calls to yield the mocked result during replay, while calls with other arguments or on
 * other objects run the real method.
 */
using System;
using InFlyMock.Core;

namespace HelloWorld2
{
    class Program
    {
        #region private_functions

        /// <summary>
        /// Mocks the eight static TestClass2 methods that return primitive types. It first checks
        /// their real results, then registers one SimpleRetAction per method. Replayed calls with
        /// the recorded arguments must yield the mocked values, while calls with new arguments must
        /// keep the real ones. Returns true if any check failed.
        /// </summary>
        private static bool testCase1()
        {
            Console.WriteLine(" >>>> testCase1 <<<< ");
            // Any failing check sets this to true; false means every check passed.
            bool ret = false;
            // The real result of !true is false, so a true return here means the unmocked method
            // misbehaved.
            if (TestClass2.testMethodBoolean(true))
            {
                Console.WriteLine(" Error in testMethodBoolean");
                ret = true;
            }
            if (TestClass2.testMethodChar('a') != 'b')
            {
                Console.WriteLine(" Error in testMethodChar");
                ret = true;
            }
            // The real values before mocking are 100 - 101 = -1 and 101 + 100 = 201.
            if (TestClass2.testMethodInt(100) != -1)
            {
                Console.WriteLine(" Error in testMethodInt");
                ret = true;
            }
            if (TestClass2.testMethodUInt(100) != 201)
            {
                Console.WriteLine(" Error in testMethodUInt");
                ret = true;
            }
            // (float)(0.5f + 0.1) rounds to the same float as 0.6f, so exact equality holds here.
            if (TestClass2.testMethodFloat(0.5f) != 0.6f)
            {
                Console.WriteLine(" Error in testMethodFloat");
                ret = true;
            }
            // -1 - 9000000000000 gives -9000000000001; the ulong case below adds instead, so 1
            // gives 9000000000001.
            if (TestClass2.testMethodLong(-1) != -9000000000001)
            {
                Console.WriteLine(" Error in testMethodLong");
                ret = true;
            }
            if (TestClass2.testMethodUlong(1) != 9000000000001)
            {
                Console.WriteLine(" Error in testMethodULong");
                ret = true;
            }
            if (TestClass2.testMethodDouble(0.3) != 0.4)
            {
                Console.WriteLine(" Error in testMethodDouble");
                ret = true;
            }

            // Starts from an empty expectation set so that no earlier call case can match these
            // calls.
            Controller.clearExpectation();
            // Both the constraints and the limit are null for every case here. The eight cases are
            // added in the same order as the eight calls made in the Record block below.
            Controller.addCallCase(new SimpleRetAction((bool) true), null, null);
            Controller.addCallCase(new SimpleRetAction((char) 'c'), null, null);
            Controller.addCallCase(new SimpleRetAction((int) -2), null, null);
            Controller.addCallCase(new SimpleRetAction((uint) 2), null, null);
            Controller.addCallCase(new SimpleRetAction((float) 1.6), null, null);
            Controller.addCallCase(new SimpleRetAction((long) -7000000000000), null, null);
            Controller.addCallCase(new SimpleRetAction((ulong) 7000000000000), null, null);
            Controller.addCallCase(new SimpleRetAction((double) 1.1), null, null);
            
            // Even inside Record the calls are expected to return the mocked values already.
            using (Controller.Record)
            {
                if (!TestClass2.testMethodBoolean(true))
                {
                    Console.WriteLine(" Error in testMethodBoolean");
                    ret = true;
                }
                if (TestClass2.testMethodChar('a') != 'c')
                {
                    Console.WriteLine(" Error in testMethodChar");
                    ret = true;
                }
                if (TestClass2.testMethodInt(100) != -2)
                {
                    Console.WriteLine(" Error in testMethodInt");
                    ret = true;
                }
                if (TestClass2.testMethodUInt(100) != 2)
                {
                    Console.WriteLine(" Error in testMethodUInt");
                    ret = true;
                }
                // f and d are kept in locals so that a wrong value can be printed with the error.
                float f = TestClass2.testMethodFloat(0.5f);
                if (f != 1.6f)
                {
                    Console.WriteLine(" Error in testMethodFloat" + f);
                    ret = true;
                }
                if (TestClass2.testMethodLong(-1) != -7000000000000)
                {
                    Console.WriteLine(" Error in testMethodLong");
                    ret = true;
                }
                if (TestClass2.testMethodUlong(1) != 7000000000000)
                {
                    Console.WriteLine(" Error in testMethodULong");
                    ret = true;
                }
                double d = TestClass2.testMethodDouble(0.3);
                if (d != 1.1)
                {
                    Console.WriteLine(" Error in testMethodDouble" + d);
                    ret = true;
                }
            }

            // Right after recording, before any replay, verification is expected to fail, so a
            // true result counts as an error.
            if(Controller.verifyExpectation())
            {
                Console.WriteLine(" Error in verifyExpectation ");
                ret = true;
            }

            // These are the same calls with the same arguments as during recording, so each should
            // return its mocked value again.
            using (Controller.Replay)
            {
                if (!TestClass2.testMethodBoolean(true))
                {
                    Console.WriteLine(" Error in testMethodBoolean");
                    ret = true;
                }
                if (TestClass2.testMethodChar('a') != 'c')
                {
                    Console.WriteLine(" Error in testMethodChar");
                    ret = true;
                }
                if (TestClass2.testMethodInt(100) != -2)
                {
                    Console.WriteLine(" Error in testMethodInt");
                    ret = true;
                }
                if (TestClass2.testMethodUInt(100) != 2)
                {
                    Console.WriteLine(" Error in testMethodUInt");
                    ret = true;
                }
                float f = TestClass2.testMethodFloat(0.5f);
                if (f != 1.6f)
                {
                    Console.WriteLine(" Error in testMethodFloat" + f);
                    ret = true;
                }
                if (TestClass2.testMethodLong(-1) != -7000000000000)
                {
                    Console.WriteLine(" Error in testMethodLong");
                    ret = true;
                }
                if (TestClass2.testMethodUlong(1) != 7000000000000)
                {
                    Console.WriteLine(" Error in testMethodULong");
                    ret = true;
                }
                double d = TestClass2.testMethodDouble(0.3);
                if (d != 1.1)
                {
                    Console.WriteLine(" Error in testMethodDouble" + d);
                    ret = true;
                }

                {
                    // These arguments were never recorded, so the test expects the real results to
                    // come through, e.g. !false is true.
                    if (!TestClass2.testMethodBoolean(false))
                    {
                        Console.WriteLine(" Error in not recorded testMethodBoolean");
                        ret = true;
                    }
                    if (TestClass2.testMethodChar('d') != 'e')
                    {
                        Console.WriteLine(" Error in not recorded testMethodChar");
                        ret = true;
                    }
                    // The real results are 5 - 101 = -96 and 101 + 101 = 202.
                    if (TestClass2.testMethodInt(5) != -96)
                    {
                        Console.WriteLine(" Error in not recorded testMethodInt");
                        ret = true;
                    }
                    if (TestClass2.testMethodUInt(101) != 202)
                    {
                        Console.WriteLine(" Error in not recorded testMethodUInt");
                        ret = true;
                    }
                    // 9.8f widened to double is slightly above 9.8, so adding 0.1 and narrowing
                    // lands on the float printed as 9.900001 rather than on 9.9f.
                    f = TestClass2.testMethodFloat(9.8f);
                    if (f != 9.900001f)
                    {
                        Console.WriteLine(" Error in not recorded testMethodFloat" + f);
                        ret = true;
                    }
                    if (TestClass2.testMethodLong(-8) != -9000000000008)
                    {
                        Console.WriteLine(" Error in not recorded testMethodLong");
                        ret = true;
                    }
                    if (TestClass2.testMethodUlong(8) != 9000000000008)
                    {
                        Console.WriteLine(" Error in not recorded testMethodULong");
                        ret = true;
                    }
                    // In double arithmetic 10.7 + 0.1 is 10.799999999999999, not 10.8, so the real
                    // result is compared with that exact value.
                    d = TestClass2.testMethodDouble(10.7);
                    if (d != 10.799999999999999)
                    {
                        Console.WriteLine(" Error in not recorded testMethodDouble" + d);
                        ret = true;
                    }
                }
            } 

            // After every recorded call has been replayed, verification must succeed.
            if (!Controller.verifyExpectation())
            {
                Console.WriteLine(" Error in verifyExpectation ");
                ret = true;
            }
            return ret;
        }

        /// <summary>
        /// Covers instance methods: reference, string and array returns, void calls with parameter
        /// constraints, and the Once limit. Each block clears expectations, records, replays and
        /// verifies. Returns true if any check failed.
        /// </summary>
        private static bool testCase2()
        {
            bool ret = false;
            Console.WriteLine(" >>>> testCase2 <<<< ");


            // h and eh are the exact instances that the mock hands back later.
            Helper h = new Helper();
            ExtendedHelper eh = new ExtendedHelper();
            h.name = "helper";
            eh.name = "extendedHelper";
            eh.val = 1;
            TestClass2 tc = new TestClass2("ala");
            int[] tab = new int[10];
            int[,] mtab = new int[10, 10];

            // The real results are checked first: testString appends "::testString", and
            // testHelper returns a new Helper named "testHelper".
            if (!tc.testString("testCase2").Equals("testCase2::testString"))
            {
                Console.WriteLine(" Error in testString");
                ret = true;
            }
            
            if (!tc.testHelper(1).name.Equals("testHelper"))
            {
                Console.WriteLine(" Error in testHelper");
                ret = true;
            }
            
            // testSZArray returns a copy in which element i holds i, so tab2[3] is 3.
            int[] tab2 = tc.testSZArray(tab);
            for (int i = 0; i < 10; i++)
            {
                if (tab2[i] != i)
                {
                    Console.WriteLine(" Error in testHelper");
                    ret = true;
                    break;
                }
            }
            // testArray sets element [i, j] to 10 * i + j, so mtab2[2, 3] is 23.
            int[,] mtab2 = tc.testArray(mtab);

            bool arrayError = false;
            // arrayError ends the outer loop after the inner break has reported the first
            // mismatch.
            for (int i = 0; i < 10 && !arrayError; i++)
                for (int j = 0; j < 10; j++)
                    if (mtab2[i, j] != 10 * i + j)
                    {
                        Console.WriteLine(" Error in testHelper");
                        ret = true;
                        arrayError = true;
                        break;
                    }

            // These are the parameter checkers for the second void case: one holds the tc instance
            // and the other holds the value 5.
            ObjRefChecker check1 = new ObjRefChecker();
            check1.setVal(tc);
            ObjChecker check2 = new ObjChecker();
            check2.setVal(5);
            IParamChecker[] pch = { check1, check2 };
            
            Controller.clearExpectation();
            // The first case has no action and no constraints, and is listed for the first
            // recorded call, testVoid(10). The second case, listed for testVoid(5), uses the two
            // checkers. Both cases carry Once.
            Controller.addCallCase(null, null, new Once());
            Controller.addCallCase(new SimpleVoidAction(), new SimpleParamConstraints(pch), new Once());
            using (Controller.Record)
            {
                tc.testVoid(10);
                tc.testVoid(5);
            }
            using (Controller.Replay)
            {
                tc.testVoid(10);
                tc.testVoid(5);
                // testVoid(1) was never recorded, yet verification afterwards is still expected to
                // succeed.
                tc.testVoid(1);
            }

            if (!Controller.verifyExpectation())
            {
                Console.WriteLine(" Error in verifyExpectation void");
                ret = true;
            }
            
            Controller.clearExpectation();
            // The mocked returns are the instances h and eh themselves. Helper does not override
            // Equals, so the checks below need the very same objects.
            Controller.addCallCase(new SimpleRetAction(h), null, new Once());
            Controller.addCallCase(new SimpleRetAction(eh), null, new Once());

            using (Controller.Record)
            {
                Helper h2 = tc.testHelper(1);
                if (!h2.Equals(h) || h2 == null)
                {
                    Console.WriteLine(" Error in testHelper 1");
                    ret = true;
                }
                Helper eh2 = tc.testHelper(2);
                // eh2 must also keep its runtime type ExtendedHelper, even though testHelper is
                // declared to return Helper.
                if (!eh2.Equals(eh) || !(eh2 is ExtendedHelper))
                {
                    Console.WriteLine(" Error in testHelper 2");
                    ret = true;
                }
            }
            using (Controller.Replay)
            {
                Helper h2 = tc.testHelper(1);
                if (!h2.Equals(h) || h2 == null)
                {
                    Console.WriteLine(" Error in testHelper 1");
                    ret = true;
                }
                Helper eh2 = tc.testHelper(2);
                if (!eh2.Equals(eh) || !(eh2 is ExtendedHelper))
                {
                    Console.WriteLine(" Error in testHelper 2");
                    ret = true;
                }
               // Argument 3 was never recorded, so the real method builds a fresh Helper.
               Helper h3 =tc.testHelper(3);
               if (!h3.name.Equals("testHelper"))
                {  Console.WriteLine(" Error in testHelper 3");
                  ret = true;
                }
            }

            if (!Controller.verifyExpectation())
            {
                Console.WriteLine(" Error in verifyExpectation object");
                ret = true;
            }

            Controller.clearExpectation();
            // A single string case limited by Once, recorded against testString("test").
            Controller.addCallCase(new SimpleRetAction("testCase2"), null, new Once());

            using (Controller.Record)
            {
                if (!tc.testString("test").Equals("testCase2"))
                {
                    Console.WriteLine(" Error in testString");
                    ret = true;
                }
            }
            using (Controller.Replay)
            {
                if (!tc.testString("test").Equals("testCase2"))
                {
                    Console.WriteLine(" Error in testString 1");
                    ret = true;
                }
                // "test diff" is a different argument, so the real method runs and appends its
                // suffix.
                if (!tc.testString("test diff").Equals("test diff::testString"))
                {
                    Console.WriteLine(" Error in testString 2");
                    ret = true;
                }
            }

            if (!Controller.verifyExpectation())
            {
                Console.WriteLine(" Error in verifyExpectation string");
                ret = true;
            }

            // The Once case was used up in the previous replay, so a further matching call is
            // expected to throw; reaching the error lines means no exception was thrown.
            using (Controller.Replay)
            {
                try
                {
                    if (!tc.testString("test").Equals("testCase2"))
                    {
                        Console.WriteLine(" Error in testString 1");
                        ret = true;
                    }
                    Console.WriteLine(" Error in Once expectation");
                    ret = true;
                }
                catch (Exception)
                { }
            }

            // Small arrays whose references, not their contents, are checked after replay.
            int[] tabres = {1,1,1};
            int[,] mtabres ={{1,1,1},{1,1,1}};

            Controller.clearExpectation();
            Controller.addCallCase(new SimpleRetAction(tabres), null, new Once());
            Controller.addCallCase(new SimpleRetAction(mtabres), null, new Once());

            using (Controller.Record)
            {
                tc.testSZArray(tab);
                tc.testArray(mtab);
            }
            using (Controller.Replay)
            {
                // != on arrays compares references, so the mock must return the very objects
                // tabres and mtabres. The replay here calls the two methods in the reverse of
                // their recording order.
                if (tc.testArray(mtab) != mtabres)
                {
                    Console.WriteLine(" Error in testArray");
                    ret = true;
                }
                if (tc.testSZArray(tab) != tabres)
                {
                    Console.WriteLine(" Error in testSZArray");
                    ret = true;
                }
            }

            if (!Controller.verifyExpectation())
            {
                Console.WriteLine(" Error in verifyExpectation string");
                ret = true;
            }
            
            return ret;
        }

        /// <summary>
        /// Checks SimpleThrowAction: the mocked exception must come out of the recorded call, while
        /// other arguments keep the real behaviour. Returns true if any check failed.
        /// </summary>
        public static bool testCase3()
        {
            Console.WriteLine(" >>>> testCase3 <<<< ");
            bool ret = false;
            TestClass2 tc = new TestClass2("tc");

            Controller.addCallCase(new SimpleThrowAction(new TestException("mock exception")), null, null);
            using (Controller.Record)
            {
                try
                {
                    // The real testException(2) computes 1/2 without throwing, so a TestException
                    // here can only come from the mock.
                    tc.testException(2);
                    ret = true;
                    Console.WriteLine("Error in exception recording");
                }
                catch (TestException e)
                { }
            }
            using (Controller.Replay)
            {
                try
                {
                    // 0 reaches 1/i and throws DivideByZeroException, which the general catch
                    // accepts.
                    tc.testException(0);
                    ret = true;
                    Console.WriteLine("Error in exception divide by 0");
                }
                catch (Exception)
                { }

                try
                {
                    // 1 was never recorded, so the real method throws TestException with the
                    // message "testException".
                    tc.testException(1);
                    ret = true;
                    Console.WriteLine("Error in exception throwed");
                }
                catch (TestException e)
                { }

                try
                {
                    tc.testException(2);
                    ret = true;
                    Console.WriteLine("Error in exception mocked");
                }
                catch (TestException e)
                {
                    // The message tells the mocked exception apart from the real one thrown for
                    // argument 1.
                    if (!e.Message.Equals("mock exception"))
                    {
                        ret = true;
                        Console.WriteLine("Error in exception mocked - wrong message");
                    }
                }
            }
            return ret;
            
        }

        /// <summary>
        /// Checks that call matching depends on the target object and the argument rather than on
        /// Equals. h1 and h2 are equal by message, yet only h1.testMethod(1) is recorded, with a
        /// return of 1000.
        /// </summary>
        public static bool testCase4()
        {
            bool ret = false;
            Console.WriteLine(" >>>> testCase4 <<<< ");
            TestClass2 h1 = new TestClass2("Helper");
            TestClass2 h2 = new TestClass2("Helper");
            if (!h1.Equals(h2))
            {
                ret = true;
                Console.WriteLine("Error - Objects not equal");
            }

            Controller.clearExpectation();
            Controller.addCallCase(new SimpleRetAction(1000), null, null);
            using (Controller.Record)
            {
                h1.testMethod(1);
            }
            using (Controller.Replay)
            {
                // h2 equals h1 but is a different instance, so the recorded case is expected to
                // stay unsatisfied.
                h2.testMethod(1);
            }
            // A true result would mean the call on h2 was taken as the recorded one.
            if (Controller.verifyExpectation())
            {
                ret = true;
                Console.WriteLine("Error in verifyExpectation. Different objects recognized as the same");
            }

            using (Controller.Replay)
            {
                // Same object but argument 2, which the recorded case should not match.
                h1.testMethod(2);
            }
            if (Controller.verifyExpectation())
            {
                ret = true;
                Console.WriteLine("Error in verifyExpectation. Different call case recognized as the same");
            }
            int result;
            // The case has no Once limit and is expected to serve three identical calls; the last
            // one must return 1000 instead of the real 2.
            using (Controller.Replay)
            {
                h1.testMethod(1);
                h1.testMethod(1);
                result = h1.testMethod(1);
            }
            if (!Controller.verifyExpectation())
            {
                ret = true;
                Console.WriteLine("Error in mocking testMethod");
            }

            if (result != 1000)
            {
                ret = true;
                Console.WriteLine("Error for return value for mocking method");
            }
            return ret;
        }
        #endregion private_functions

        /// <summary>
        /// Runs the cases in order and prints a pass or fail line for each, where a case returning
        /// true means failure. It then prints an overall line and waits for a line of console input
        /// before returning.
        /// </summary>
        static void Main(string[] args)
        {
            bool result = true;
            if(testCase1()){
                Console.WriteLine(" >>>> testCase1 Fail <<<< ");
                result = false;
            }
            else{
                Console.WriteLine(" >>>> testCase1 Pass <<<< ");
            }
            if (testCase2())
            {
                Console.WriteLine(" >>>> testCase2 Fail <<<< ");
                result = false;
            }
            else
            {
                Console.WriteLine(" >>>> testCase2 Pass <<<< ");
            }
            if (testCase3())
            {
                Console.WriteLine(" >>>> testCase3 Fail <<<< ");
                result = false;
            }
            else
            {
                Console.WriteLine(" >>>> testCase3 Pass <<<< ");
            }
            if (testCase4())
            {
                Console.WriteLine(" >>>> testCase4 Fail <<<< ");
                result = false;
            }
            else
            {
                Console.WriteLine(" >>>> testCase4 Pass <<<< ");
            }
            Console.WriteLine("");
            if (result)
            {
                Console.WriteLine(" >>>> Everything ok <<<< ");
            }
            else
            {
                Console.WriteLine(" >>>> Something gone wrong <<<< ");
            }

            Console.ReadLine();
        }
    }
}
