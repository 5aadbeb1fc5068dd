/// <summary>
/// Result record; flags start false and file names start empty.
/// </summary>
public class VersioAnalysisData
{
  public bool NeedUpdateBundle = false;
  public bool NeedUpdateSrc = false;
  public string BundleName = string.Empty;
  public string ZipFileName = string.Empty;
}
