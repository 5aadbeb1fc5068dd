/// <summary>
/// Stages of a loaded resource: loading, decompression, complete, or invalid.
/// </summary>
public enum LoadStatus
{
    Loading,
    Decompression,
    Complete,
    Invalid,
}
