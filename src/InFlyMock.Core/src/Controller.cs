/*
 * Intercepts the entry assembly's methods and, depending on a shared static mode, records expected
 * calls or replays them with prepared actions. The static constructor patches the methods once, on
 * first use of the class, and every patched call passes through call. In Record mode each call
 * fills the next unrecorded case, in the order the cases were added. In Replay mode the first case
 * matching the method, instance and arguments is counted, and its action stands in for the body.
 * Record and Replay set the mode, and disposing the returned scope sets it back to None.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using HarmonyLib;

namespace InFlyMock.Core
{
    public static class Controller
    {
        /// <summary>
        /// In None every patched method runs its real body unchanged.
        /// </summary>
        private enum Mode { None, Record, Replay }

        #region private variables
        private static List<CallCase> callCases = new List<CallCase>();
        private static Mode mode = Mode.None;
        #endregion private variables

        #region public properties
        /// <summary>
        /// Reading the property switches the mode as a side effect, so dispose the returned scope,
        /// for example with using.
        /// </summary>
        public static IDisposable Record
        {
            get
            {
                mode = Mode.Record;
                return new ModeScope();
            }
        }

        public static IDisposable Replay
        {
            get
            {
                mode = Mode.Replay;
                return new ModeScope();
            }
        }
        #endregion public properties

        #region public functions
        public static void clearExpectation()
        {
            callCases.Clear();
        }

        public static void addCallCase(IAction action, SimpleParamConstraints paramConstraints, Once repeatConstraint)
        {
            callCases.Add(new CallCase(action, paramConstraints, repeatConstraint));
        }

        public static bool verifyExpectation()
        {
            // Cases never recorded count as met, and each recorded case needs at least one
            // matching replayed call.
            return callCases.TrueForAll(c => c.method == null || c.callCount > 0);
        }
        #endregion public functions

        #region private functions
        // every method with a body in the entry assembly's types goes through Controller,
        // but generic ones and those with ref returns or ref struct parameters or returns, which Harmony can't patch
        static Controller()
        {
            Harmony harmony = new Harmony("InFlyMock.Core");
            // Harmony binds the prefix parameters by their names __originalMethod, __instance,
            // __args and __result, so those names must stay as written.
            HarmonyMethod retPrefix = new HarmonyMethod(typeof(Controller).GetMethod("retPrefix", BindingFlags.NonPublic | BindingFlags.Static));
            HarmonyMethod voidPrefix = new HarmonyMethod(typeof(Controller).GetMethod("voidPrefix", BindingFlags.NonPublic | BindingFlags.Static));
            BindingFlags flags = BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            foreach (Type type in Assembly.GetEntryAssembly().GetTypes())
                foreach (MethodInfo method in type.GetMethods(flags))
                    if (method.GetMethodBody() != null && !method.ContainsGenericParameters && !method.ReturnType.IsByRef && !method.ReturnType.IsByRefLike
                        && !Array.Exists(method.GetParameters(), p => (p.ParameterType.GetElementType() ?? p.ParameterType).IsByRefLike))
                        harmony.Patch(method, method.ReturnType == typeof(void) ? voidPrefix : retPrefix);
        }

        internal static void endMode()
        {
            mode = Mode.None;
        }

        private static bool retPrefix(MethodBase __originalMethod, object __instance, object[] __args, ref object __result)
        {
            // When call returns false, Harmony skips the original body and the method returns
            // __result.
            return call(__originalMethod, __instance, __args, ref __result);
        }

        private static bool voidPrefix(MethodBase __originalMethod, object __instance, object[] __args)
        {
            // Void methods have no result slot, so a local takes the action's value and drops it.
            object result = null;
            return call(__originalMethod, __instance, __args, ref result);
        }

        // returns true when the real body has to run
        private static bool call(MethodBase method, object instance, object[] args, ref object result)
        {
            CallCase callCase = null;
            if (mode == Mode.Record)
            {
                // When every case is recorded, nothing is found and the call runs normally.
                callCase = callCases.Find(c => c.method == null);
                if (callCase != null)
                    callCase.record(method, instance, args);
            }
            else if (mode == Mode.Replay)
            {
                // The first match wins, so earlier cases take precedence over later overlapping
                // ones. count may throw InvalidOperationException out of the patched method.
                callCase = callCases.Find(c => c.matches(method, instance, args));
                if (callCase != null)
                    callCase.count();
            }
            // With no case or no action the real body runs. Otherwise the action's value replaces
            // the body, in Record mode too, and a throwing action's exception comes out of the
            // call.
            if (callCase == null || callCase.action == null)
                return true;
            result = callCase.action.execute();
            return false;
        }
        #endregion private functions
    }
}
