// Stand-in for Unity's Android bridge. The Java side (the Aldenia, Baidu, Qihoo, Wandoujia and carrier
// billing SDKs) is not rebuilt: each call is printed as "[java] Class.method(args)" and recorded, and a
// call that wants an answer gets the one that the host or a test put in the table, else default(T).
// Replies from Java are sent by SendMessage to the AldeniaManager object.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<string> calls = new List<string>();
        public static readonly Dictionary<string, string> answers = new Dictionary<string, string>();

        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void CallStatic(string methodName, params object[] args)
        {
            string call = className + "." + methodName + "(" + string.Join(", ", args.Select(a => a is string ? "\"" + a + "\"" : a)) + ")";
            calls.Add(call);
            Console.WriteLine("[java] " + call);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            CallStatic(methodName, args);
            string answer;
            return answers.TryGetValue(methodName, out answer) ? (T)Convert.ChangeType(answer, typeof(T)) : default(T);
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject
        {
            return (T)new AndroidJavaObject(className + "." + fieldName);
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return className;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
