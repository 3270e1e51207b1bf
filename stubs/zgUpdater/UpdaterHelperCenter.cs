// Stand-in for the maker's zgUpdater.dll: lists the settings it is given.
using System;
using System.Collections.Generic;

namespace zgUpdater
{
    public static class UpdaterHelperCenter
    {
        public static void Start(Dictionary<string, object> dics)
        {
            foreach (var dic in dics)
            {
                Console.WriteLine(dic.Key + ": " + dic.Value);
            }
        }
    }
}
