// Stand-in for the JPush push-notification plug-in: no pushes here; it keeps what it was told (receiver, stopped or not).
namespace JPush
{
    public static class JPushBinding
    {
        public static string gameObjectName;
        public static void initJPush(string gameObject, string func) { gameObjectName = gameObject; }
    }

    public static class JPushTriggerManager
    {
        public static bool stopped;
        public static void triggerResumeJPush(string eventName) { stopped = false; }
        public static void triggerStopJPush(string eventName) { stopped = true; }
    }

    public static class CustomEventObj
    {
        public const string EVENT_RESUME_JPUSH = "resume_jpush";
        public const string EVENT_STOP_JPUSH = "stop_jpush";
    }
}
