// Stand-in for the Android side of the game (the engine's Java bridge and the platform's sign-in and billing
// services behind it). Not a real SDK: every call is recorded in `calls`; Init, login and Pay answer on a
// later frame with SendMessage to the GameObject "SDKListener", as the device does. Pay answers unpaid ("1")
// unless a test sets `payCode`.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();
        public static string initCode = "0";
        public static string loginCode = "0";
        public static string payCode = "1";
        public static string channelName = "default";
        public static int operators = -1;
        static bool s_LoggedIn;
        readonly string m_ClassName;

        public AndroidJavaObject(string className)
        {
            m_ClassName = className;
        }

        public T GetStatic<T>(string fieldName)
        {
            // Every static field reads as a new object named after the class and field, where
            // Unity reads the Java field; here any T that such an object is not, such as int or
            // AndroidJavaClass, throws InvalidCastException.
            return (T)(object)new AndroidJavaObject(m_ClassName + "." + fieldName);
        }

        public void Call(string methodName, params object[] args)
        {
            Answer(methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            object result = Answer(methodName, args);
            // A method that Answer does not handle gives default(T) here, where Unity would call
            // the Java method.
            return result == null ? default(T) : (T)result;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Answer(methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            object result = Answer(methodName, args);
            return result == null ? default(T) : (T)result;
        }

        /// <summary>
        /// Empty here; Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose()
        {
        }

        static object Answer(string method, object[] args)
        {
            List<string> text = new List<string>();
            foreach (object a in args ?? new object[0])
            {
                text.Add(Convert.ToString(a, CultureInfo.InvariantCulture));
            }
            calls.Add(method + " " + string.Join(",", text));
            switch (method)
            {
                case "Init":
                    Reply("OnInitHandler", initCode);
                    break;
                case "Login":
                case "login":
                case "FBLogin":
                case "googleLogin":
                    Reply("OnLoginHandler", loginCode);
                    break;
                case "Pay":
                case "pay":
                    Reply("OnPayHandler", payCode);
                    break;
                case "Exit":
                case "exit":
                    Reply("OnExitHandler", "0");
                    break;
                case "GetSid":
                    return s_LoggedIn ? "sid-" + SystemInfo.deviceUniqueIdentifier : string.Empty;
                case "GetChannelName":
                    return channelName;
                case "GetOperators":
                    return operators;
                case "IsOnline":
                    return s_LoggedIn ? 1 : 0;
            }
            return null;
        }

        static void Reply(string handler, string code)
        {
            Player.Later(() =>
            {
                if (handler == "OnLoginHandler")
                {
                    s_LoggedIn = code == "0";
                }
                GameObject listener = GameObject.Find("SDKListener");
                if (listener != null)
                {
                    listener.SendMessage(handler, code);
                }
            });
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
