// Stand-in for Prime31's Facebook plug-in: Facebook, the Graph API client. The device is offline
// and not logged in to Facebook, so every request fails: the completion handler (if any) is called
// at once with an error and no result.
using System;
using System.Collections.Generic;

namespace Prime31
{
    public class Facebook
    {
        private static readonly Facebook _instance = new Facebook();

        public static Facebook instance
        {
            get { return _instance; }
        }

        public void graphRequest(string path, HTTPVerb httpMethod, Dictionary<string, object> parameters, Action<string, object> completionHandler)
        {
            if (completionHandler != null)
                completionHandler("The user is not logged in to Facebook", null);
        }
    }
}
