// Stand-in for the Umeng analytics SDK: nothing is reported; each call is printed.
using System;

namespace Umeng
{
    public static class Analytics
    {
        public static void Start()
        {
            Console.WriteLine("Umeng.Analytics.Start");
        }

        public static void SetLogEnabled(bool value)
        {
            Console.WriteLine("Umeng.Analytics.SetLogEnabled(" + value + ")");
        }
    }
}
