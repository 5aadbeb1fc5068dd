// Stand-in for the JPush push-notification plug-in: no pushes here, so its calls do nothing.
namespace JPush
{
    public static class JPushBinding
    {
        public static void initJPush(string gameObject, string func) { }
    }

    public static class JPushTriggerManager
    {
        public static void triggerResumeJPush(string eventName) { }
        public static void triggerStopJPush(string eventName) { }
    }

    public static class CustomEventObj
    {
        public const string EVENT_RESUME_JPUSH = "resume_jpush";
        public const string EVENT_STOP_JPUSH = "stop_jpush";
    }
}
