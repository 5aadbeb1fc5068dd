/// <summary>
/// Version check answer: client version, forced-update flag, update and service URLs, status,
/// description and resource version.
/// </summary>
public class VersionResponse_1001
{
    public string clientVersion;
    public bool is_enforce_update;
    public string updateUrl;
    public bool status;
    public string description;
    public string verifyUrl;
    public string requestUrl;
    public string notifyUrl;
    public int resourceVersion;
}
