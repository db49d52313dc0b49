// Stand-in for Prime31's REST kit: HTTPVerb, the method of a request sent through the Facebook
// plug-in's graphRequest.

namespace Prime31
{
    public enum HTTPVerb
    {
        GET,
        POST,
        PUT,
        DELETE
    }
}
