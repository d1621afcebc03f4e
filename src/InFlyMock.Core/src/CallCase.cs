/*
 * Keeps one expected call: the method and argument checks taken during recording, the action to
 * run when a replayed call matches, and how many times it has matched. Controller fills a case
 * with record, and during replay finds it with matches and then calls count.
 */
using System;
using System.Reflection;

namespace InFlyMock.Core
{
    class CallCase
    {
        #region public variables
        public IAction action;
        public MethodBase method;
        public int callCount;
        #endregion public variables

        #region private variables
        private SimpleParamConstraints paramConstraints;
        private Once repeatConstraint;
        #endregion private variables

        #region public constructors
        public CallCase(IAction a, SimpleParamConstraints pc, Once rc)
        {
            action = a;
            paramConstraints = pc;
            repeatConstraint = rc;
        }
        #endregion public constructors

        #region public functions
        /// <summary>
        /// Ties the case to the intercepted method. Only when no constraints were supplied does it
        /// build them from this call: a reference check on the instance in slot 0, then an equality
        /// check for each argument, so a two-argument call gives three checkers.
        /// </summary>
        public void record(MethodBase m, object instance, object[] args)
        {
            method = m;
            if (paramConstraints != null)
                return;
            IParamChecker[] pch = new IParamChecker[args.Length + 1];
            ObjRefChecker refChecker = new ObjRefChecker();
            refChecker.setVal(instance);
            pch[0] = refChecker;
            for (int i = 0; i < args.Length; i++)
            {
                ObjChecker checker = new ObjChecker();
                checker.setVal(args[i]);
                pch[i + 1] = checker;
            }
            paramConstraints = new SimpleParamConstraints(pch);
        }

        public bool matches(MethodBase m, object instance, object[] args)
        {
            // A case whose method is still null has not been recorded, so it never matches.
            return method != null && method.Equals(m) && paramConstraints.check(instance, args);
        }

        public void count()
        {
            // Tests the count the call would reach before incrementing, so with Once the second
            // matching call throws and callCount stays at 1.
            if (repeatConstraint != null && !repeatConstraint.check(callCount + 1))
                throw new InvalidOperationException("Too many calls of " + method.Name);
            callCount++;
        }
        #endregion public functions
    }
}
