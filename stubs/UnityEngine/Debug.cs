// Stand-in for the Unity engine's Debug (logging to the console) and UnityEngine.Assertions.Assert: a failed
// check logs an error, or throws an AssertionException when Assert.raiseExceptions is true.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.Out.WriteLine(message);
        }

        public static void LogWarning(object message)
        {
            Console.Out.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine("Error: " + message);
        }

        /// <summary>
        /// Internal here, whereas Unity's Debug.LogException is public.
        /// </summary>
        internal static void LogException(Exception exception)
        {
            Console.Error.WriteLine("Exception: " + exception);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        /// <summary>
        /// The context argument is ignored here and in the LogErrorFormat overload below; in Unity
        /// it names the object to highlight when the message is selected in the Editor console.
        /// </summary>
        public static void LogFormat(Object context, string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogErrorFormat(Object context, string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }
    }
}

namespace UnityEngine.Assertions
{
    public class AssertionException : Exception
    {
        public AssertionException(string message, string userMessage)
            : base(userMessage == null ? message : message + "\n" + userMessage)
        {
        }
    }

    public static class Assert
    {
        public static bool raiseExceptions = false;

        static void Fail(string message, string userMessage)
        {
            if (raiseExceptions)
            {
                throw new AssertionException(message, userMessage);
            }
            Debug.LogError(userMessage == null ? message : message + "\n" + userMessage);
        }

        public static void IsTrue(bool condition)
        {
            IsTrue(condition, null);
        }

        public static void IsTrue(bool condition, string message)
        {
            if (!condition)
            {
                Fail("Assertion failed. Value was False", message);
            }
        }

        public static void IsFalse(bool condition, string message)
        {
            if (condition)
            {
                Fail("Assertion failed. Value was True", message);
            }
        }

        // A destroyed engine object counts as null.
        static bool IsNullValue(object value)
        {
            Object o = value as Object;
            return !ReferenceEquals(o, null) ? o == null : value == null;
        }

        public static void IsNull(object value)
        {
            IsNull(value, null);
        }

        public static void IsNull(object value, string message)
        {
            if (!IsNullValue(value))
            {
                Fail("Assertion failed. Value was not Null", message);
            }
        }

        public static void IsNotNull(object value)
        {
            IsNotNull(value, null);
        }

        public static void IsNotNull(object value, string message)
        {
            if (IsNullValue(value))
            {
                Fail("Assertion failed. Value was Null", message);
            }
        }
    }
}
